/*
 * Shows one signature's details and lets the user save what it signed. The constructor only lays
 * out the controls and keeps the signature; the Load handler fills them from that signature and
 * from FileName, so FileName must be set before the form is shown. The Extract button is enabled
 * only when the signature's document has revision bytes. It writes those bytes to a folder the
 * user picks, unpacked as an archive when FileName ends in .zip.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnSBizRules.FileSignSeal;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Shows the signature of a signed or sealed file and the files it holds; Extract writes them
    /// (the signed, and for a sealed file decrypted, content) into a folder.
    /// </summary>
    public class SignedFileDetailForm : Form
    {
        /// <summary>
        /// Read on Load and on each Extract click; only the constructor assigns it.
        /// </summary>
        private SignatureFieldProperties _signature;

        private Label lblFile = new Label { Left = 12, Top = 12, Width = 476 };
        private Label lblSigner = new Label { Left = 12, Top = 36, Width = 476 };
        private Label lblTime = new Label { Left = 12, Top = 60, Width = 476 };
        private Label lblStatus = new Label { Left = 12, Top = 84, Width = 476 };
        private ListView lstFiles = new ListView { Left = 12, Top = 112, Width = 476, Height = 130, View = View.Details, FullRowSelect = true };
        private Button btnExtract = new Button { Text = "Extract...", Left = 332, Top = 252, Width = 75 };
        /// <summary>
        /// With DialogResult Cancel here and CancelButton set to this button, both the button and
        /// Esc close a modal showing without a Click handler.
        /// </summary>
        private Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Left = 413, Top = 252, Width = 75 };

        public SignedFileDetailForm(SignatureFieldProperties signature)
        {
            _signature = signature;

            Text = PDFSnSUtils.ApplicationName + " - Signed File";
            ClientSize = new Size(500, 287);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            lstFiles.Columns.Add("Name", 220);
            lstFiles.Columns.Add("Type", 150);
            lstFiles.Columns.Add("Size", 100);
            Controls.AddRange(new Control[] { lblFile, lblSigner, lblTime, lblStatus, lstFiles, btnExtract, btnClose });
            CancelButton = btnClose;
            btnExtract.Click += btnExtract_Click;
            Load += SignedFileDetailForm_Load;
        }

        /// <summary>
        /// Used for the file label, for choosing between unpacking and a plain write, and as the
        /// written file's name. The label and the write use only its last path part.
        /// </summary>
        public string FileName { get; set; }

        private void SignedFileDetailForm_Load(object sender, EventArgs e)
        {
            lblFile.Text = "File: " + Path.GetFileName(FileName);
            lblSigner.Text = "Signed by: " + (_signature.Signer != null ? _signature.Signer.Name : "");
            lblTime.Text = "Signed on: " + (_signature.DateTime != null ? _signature.DateTime.DateTime.ToString() : "");
            lblStatus.Text = "Signature: " + _signature.Status;
            // A null list leaves the file list empty instead of failing.
            if (_signature.SigndFiles != null)
            {
                foreach (FileEntry entry in _signature.SigndFiles)
                    lstFiles.Items.Add(new ListViewItem(new[] { entry.Name, entry.FileType, entry.Size }));
            }
            // Extract reads Document.Revision without checking it, so the button is offered only
            // when both are present.
            btnExtract.Enabled = _signature.Document != null && _signature.Document.Revision != null;
        }

        private void btnExtract_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            // Cancelling the folder dialog writes nothing.
            if (fbd.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                // A signed zip gives its files, any other signed file itself.
                if (Path.GetExtension(FileName).Equals(".zip"))
                {
                    using (MemoryStream ms = new MemoryStream(_signature.Document.Revision))
                        ZipManager.ExtractZip(ms, fbd.SelectedPath);
                }
                else
                {
                    // File.WriteAllBytes replaces any file of the same name already in the folder.
                    File.WriteAllBytes(Path.Combine(fbd.SelectedPath, Path.GetFileName(FileName)), _signature.Document.Revision);
                }
            }
            catch (Exception ex)
            {
                // Any exception from either branch is shown as an error message, and the form
                // stays open.
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
