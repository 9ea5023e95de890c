/*
 * Collects files, a signer certificate that has a private key and, for sealing, recipient
 * certificates. It then hands the file bytes to FileSnSManager with a FileSnSPolicy built from
 * those choices. The caller sets Files and SignOperation before showing the form, and Load reads
 * them once, fills the lists from the current user's certificate stores and preselects a signer.
 * Combo and list rows line up by index with _signers and _recipients, and btnSign_Click and
 * CheckSignerAsRecipient rely on that to map a choice back to its certificate. DialogResult
 * becomes OK only after Sign or SignSeal returns without an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using NLog;
using PDFSnSBizRules;
using PDFSnSBizRules.FileSignSeal;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Signs or seals files of any kind into a signed (.sgn) or sealed (.sec) file: one file gives
    /// FILE.sgn (or .sec) beside it; several files are zipped into NAME.zip.sgn (or .sec) beside the
    /// first, NAME being the first file's name. Sealing signs first, then encrypts for the checked
    /// recipients.
    /// </summary>
    public enum SigningOption { NormalSigning, SignAndEncrypt }

    public class FileSigningForm : Form
    {
        /// <summary>
        /// Read only in Load, where it picks which radio button starts checked; setting it after
        /// the form has loaded changes nothing.
        /// </summary>
        public SigningOption SignOperation { get; set; }

        /// <summary>
        /// Listed once when the form loads, and null leaves the list empty; later additions and
        /// removals go only to lstFiles, never back into this array.
        /// </summary>
        public string[] Files { get; set; }

        private Logger _logger;

        private ListBox lstFiles = new ListBox { Left = 12, Top = 30, Width = 380, Height = 110, HorizontalScrollbar = true };
        private Button btnAddFiles = new Button { Text = "Add files...", Left = 400, Top = 30, Width = 90 };
        private Button btnRemove = new Button { Text = "Remove", Left = 400, Top = 60, Width = 90 };
        private RadioButton rdoSign = new RadioButton { Text = "Sign", Left = 12, Top = 150, Width = 120 };
        private RadioButton rdoSignAndEncrypt = new RadioButton { Text = "Sign and encrypt", Left = 140, Top = 150, Width = 160 };
        private ComboBox cboSigner = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 180, Width = 390 };
        private CheckedListBox lstRecipients = new CheckedListBox { Left = 12, Top = 235, Width = 478, Height = 90, CheckOnClick = true };
        private Button btnSign = new Button { Text = "Sign", Left = 334, Top = 335, Width = 75 };
        private Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 415, Top = 335, Width = 75 };

        /// <summary>Signers (certificates with a private key in the current user's store) and recipients, as listed.</summary>
        private List<X509Certificate2> _signers = new List<X509Certificate2>();
        /// <summary>
        /// Both lists are filled in step with the controls, so row i of cboSigner is _signers[i]
        /// and row i of lstRecipients is _recipients[i]; adding a row without its certificate would
        /// make the index lookups pick the wrong certificate.
        /// </summary>
        private List<X509Certificate2> _recipients = new List<X509Certificate2>();

        public FileSigningForm(Logger logger)
        {
            _logger = logger;

            Text = PDFSnSUtils.ApplicationName + " - Sign or Seal Files";
            ClientSize = new Size(502, 370);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] {
                new Label { Text = "Files:", Left = 12, Top = 10, AutoSize = true }, lstFiles, btnAddFiles, btnRemove, rdoSign, rdoSignAndEncrypt,
                new Label { Text = "Signer:", Left = 12, Top = 183, AutoSize = true }, cboSigner,
                new Label { Text = "Recipients (sealed files):", Left = 12, Top = 215, AutoSize = true }, lstRecipients, btnSign, btnCancel });
            // Enter triggers btnSign, and Escape triggers btnCancel, whose DialogResult Cancel
            // closes the modal form without signing.
            AcceptButton = btnSign;
            CancelButton = btnCancel;

            btnAddFiles.Click += btnAddFiles_Click;
            // Removes only the one selected row; with nothing selected the click does nothing.
            btnRemove.Click += (s, e) => { if (lstFiles.SelectedIndex >= 0) lstFiles.Items.RemoveAt(lstFiles.SelectedIndex); };
            rdoSignAndEncrypt.CheckedChanged += (s, e) => lstRecipients.Enabled = rdoSignAndEncrypt.Checked;
            cboSigner.SelectedIndexChanged += (s, e) => CheckSignerAsRecipient();
            btnSign.Click += btnSign_Click;
            Load += FileSigningForm_Load;
        }

        private void FileSigningForm_Load(object sender, EventArgs e)
        {
            if (Files != null)
                lstFiles.Items.AddRange(Files);
            rdoSign.Checked = SignOperation == SigningOption.NormalSigning;
            rdoSignAndEncrypt.Checked = SignOperation == SigningOption.SignAndEncrypt;
            // Set directly because CheckedChanged fires only on a change: with NormalSigning,
            // rdoSignAndEncrypt stays unchecked, no event fires, and the list would otherwise stay
            // enabled.
            lstRecipients.Enabled = rdoSignAndEncrypt.Checked;

            // The signers of the personal store; the preferences' default signer comes first selected.
            string defaultSigner = null;
            try
            {
                // Any exception while reading this setting leaves defaultSigner null, so no
                // certificate matches and the first signer is chosen below.
                defaultSigner = PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias.Value;
            }
            catch (Exception ex)
            {
                _logger.DebugException("No default signer in the preferences", ex);
            }
            foreach (X509Certificate2 cert in Certificates(StoreName.My))
            {
                // Certificates without a private key cannot sign and are skipped here, but they
                // can still be recipients below.
                if (cert.HasPrivateKey)
                {
                    _signers.Add(cert);
                    cboSigner.Items.Add(cert.GetNameInfo(X509NameType.SimpleName, false));
                    // The first certificate whose thumbprint equals the setting (ignoring case),
                    // or whose subject contains it, is selected; the SelectedIndex < 0 test stops
                    // later matches from replacing it, so of two subjects containing the setting
                    // the one listed first stays selected.
                    if (cboSigner.SelectedIndex < 0 && !string.IsNullOrEmpty(defaultSigner)
                        && (cert.Thumbprint.Equals(defaultSigner, StringComparison.OrdinalIgnoreCase) || cert.Subject.Contains(defaultSigner)))
                        cboSigner.SelectedIndex = cboSigner.Items.Count - 1;
                }
            }
            // Recipients: the personal store and the other people's certificates.
            foreach (StoreName store in new[] { StoreName.My, StoreName.AddressBook })
            {
                // The My store is read again for recipients, so the user's own certificates, the
                // signer included, can be checked; a certificate held in both stores gets two
                // rows.
                foreach (X509Certificate2 cert in Certificates(store))
                {
                    _recipients.Add(cert);
                    lstRecipients.Items.Add(cert.GetNameInfo(X509NameType.SimpleName, false));
                }
            }
            // Without a default match the first signer is chosen; with no signer at all the combo
            // stays empty and btnSign_Click refuses to run.
            if (cboSigner.SelectedIndex < 0 && cboSigner.Items.Count > 0)
                cboSigner.SelectedIndex = 0;
            // Needed here because selecting the signer above fired CheckSignerAsRecipient while
            // _recipients was still empty, so that call found nothing to check.
            CheckSignerAsRecipient();
        }

        private static X509Certificate2Collection Certificates(StoreName name)
        {
            X509Store store = new X509Store(name, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // A copy: closing the store empties the collection it gave (Mono).
            X509Certificate2Collection certificates = new X509Certificate2Collection(store.Certificates);
            store.Close();
            return certificates;
        }

        /// <summary>A file sealed by its signer can be opened by its signer.</summary>
        private void CheckSignerAsRecipient()
        {
            if (cboSigner.SelectedIndex < 0)
                return;
            // FindIndex returns the first match, so a certificate listed from both stores is
            // checked at its My-store row. This only ever checks a row, so after a change of
            // signer the earlier signer stays checked.
            int index = _recipients.FindIndex(c => c.Thumbprint == _signers[cboSigner.SelectedIndex].Thumbprint);
            if (index >= 0)
                lstRecipients.SetItemChecked(index, true);
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = true;
            ofd.Filter = "All files (*.*)|*.*";
            // The preferences' source folder is used only when enabled; otherwise the dialog
            // chooses its own starting folder.
            if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Enabled)
            {
                ofd.InitialDirectory = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Value;
            }
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // Appended without removing duplicates of paths already listed.
                lstFiles.Items.AddRange(ofd.FileNames);
            }
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            // Sealing needs at least one checked recipient; plain signing ignores the recipient
            // list even when rows are checked.
            if (lstFiles.Items.Count == 0 || cboSigner.SelectedIndex < 0 || (rdoSignAndEncrypt.Checked && lstRecipients.CheckedIndices.Count == 0))
            {
                MessageBox.Show("Choose the files, the signer and, to seal, at least one recipient.", PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            List<string> files = new List<string>();
            // Read in list order, so files[0] is the top row and names the output.
            foreach (object item in lstFiles.Items)
                files.Add((string)item);
            // Declared outside the try so that finally can delete the temporary zip whether
            // signing succeeds or throws.
            string zip = null;
            try
            {
                FileSnSPolicy policy = new FileSnSPolicy();
                policy.Logger = _logger;
                policy.Signing = new SigningInfo();
                // The signer is passed by thumbprint, and exactly one signature using SHA-256 with
                // RSA is requested.
                policy.Signing.Signer = new WindowsSigner(_signers[cboSigner.SelectedIndex].Thumbprint);
                policy.Signing.Signatures = new List<SignatureField> { new FilledSignatureField { SigningAlgorithm = SignatureAlgorithms.SHA256withRSAEncryption } };

                // Several files are signed as one zip of them.
                string source = files[0];
                if (files.Count > 1)
                {
                    // The zip goes to a uniquely named temporary file, while source becomes only a
                    // name for the output: for C:\docs\report.pdf and C:\docs\notes.txt it is
                    // C:\docs\report.zip, a path this code never writes.
                    zip = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
                    ZipManager.CreateZip(files, zip);
                    source = Path.Combine(Path.GetDirectoryName(files[0]), Path.GetFileNameWithoutExtension(files[0]) + ".zip");
                }
                // Reads the temporary zip when several files were given and the single file
                // otherwise, holding the whole content in memory.
                byte[] data = File.ReadAllBytes(zip ?? source);

                string output;
                if (rdoSignAndEncrypt.Checked)
                {
                    List<Recipient> recipients = new List<Recipient>();
                    // CheckedIndices come back in ascending row order and map through _recipients,
                    // so the index alignment of the two must hold.
                    foreach (int index in lstRecipients.CheckedIndices)
                        recipients.Add(new Recipient(_recipients[index]));
                    policy.Sealing = new SealingInfo();
                    policy.Sealing.Sealer = new CertificateBasedSealer(EncryptionAlgorithm.AES_256, recipients.ToArray());
                    output = source + ".sec";
                    _logger.Info("Signing and encrypting " + files.Count + " file(s) into " + output);
                    FileSnSManager.SignSeal(data, output, policy);
                }
                else
                {
                    output = source + ".sgn";
                    _logger.Info("Signing " + files.Count + " file(s) into " + output);
                    FileSnSManager.Sign(data, output, policy);
                }

                MessageBox.Show(output, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult closes the modal form; after an exception it stays unset,
                // so the form remains open for another try.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                _logger.ErrorException("File signing failed", ex);
                MessageBox.Show(ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The File.Exists test covers a failure that happens before CreateZip has made the
                // file.
                if (zip != null && File.Exists(zip))
                    File.Delete(zip);
            }
        }
    }
}
