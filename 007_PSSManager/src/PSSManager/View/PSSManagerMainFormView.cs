/*
 * Shows a modal progress dialog that lists the documents of a DocumentStore and refreshes each row
 * from its DocumentItem when asked. The constructor builds the columns and adds one row per
 * original file, and each row's Tag holds its DocumentItem. update() reads those tags back to set
 * the state icon, the marquee bar, the file name, the description and the title percentage.
 * changeDecorationFor swaps the banner image, labels and caption for each Occasion and then
 * refreshes the rows. Public methods that may be called from worker threads re-run themselves on
 * the UI thread through Invoke, and closing the form by any route ends the application.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using PSSManager.Model;

using EXControls;

using PSSManagerSDK.Util;

namespace PSSManager.View
{
    public partial class PSSManagerMainFormView : Form, IDocumentStoreView
    {
        /// <summary>
        /// Read in closeIfNotNeeded to count the files and to check the state of a single one; the
        /// rows themselves are built from it once, in fillRows.
        /// </summary>
        private DocumentStore _documentStore;
        /// <summary>
        /// Chooses which path the File column shows and whether the caption gets a percentage;
        /// changeDecorationFor is the only method here that changes it.
        /// </summary>
        private Occasion _currentOccasion;
        /// <summary>
        /// Base caption set by changeDecorationFor; update() shows it, adding a percentage while in
        /// PDFConversion.
        /// </summary>
        private string _title;

        /// <summary>
        /// Never assigned in this class, so it keeps its default of false, which hides the form in
        /// the three signing and sealing occasions.
        /// </summary>
        private bool bShowViewForPSSOperations;

        public bool AutoCloseDialog { get; set; }

        public PSSManagerMainFormView(DocumentStore docStore)
        {
            // Must run first so that the designer controls exist before the banner, columns and
            // rows are set up below.
            InitializeComponent();

            Icon = PSSManager.Properties.Resources.appicon;
            Text = "Processing...";

            // The occasion must be set before fillRows, which reads it to choose the path shown in
            // the File column. At this point the form is not yet visible, so the update() call
            // inside changeDecorationFor returns at once.
            _currentOccasion = Occasion.PDFConversion;
            changeDecorationFor(_currentOccasion);

            _documentStore = docStore;
            createListView();
            fillRows();

            btnDone.Enabled = false;

            AutoCloseDialog = false;

            // The click handler is attached in code rather than in the designer; it only reads row
            // tags, so the order relative to fillRows does not matter.
            exListView1.MouseClick += new MouseEventHandler(exListView1_MouseClick);
        }

        /// <summary>
        /// Shows the clicked row's original path, and its PDF path when that is set, in the
        /// multiline path box, so a finished or failed row can be inspected.
        /// </summary>
        private void exListView1_MouseClick(object sender, MouseEventArgs e)
        {
            var o = exListView1.GetItemAt(e.X, e.Y);
            var hti = exListView1.HitTest(e.X, e.Y);

            // Clicks on empty space return null from GetItemAt, and rows without a DocumentItem
            // tag are ignored.
            if (o != null && o.Tag != null && o.Tag is DocumentItem)
            {
                DocumentItem item = o.Tag as DocumentItem;

                string text = "Original file: " + item.OriginalPath;
                if (!string.IsNullOrEmpty(item.PdfFilePath)) text += Environment.NewLine + "Pdf file: " + item.PdfFilePath;

                txtWorkingFilePath.Text = text;
            }
        }

        /// <summary>
        /// Column order fixes the sub-item indices that fillRows and update() rely on: 0 is the row
        /// number, 1 the state icon, 2 the progress bar, 3 the file name, 4 the description.
        /// </summary>
        private void createListView()
        {
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.Image = PSSManager.Properties.Resources.PdfConversion;

            this.Width = 525;
            this.Height = 380;

            exListView1.Columns.Add(new EXColumnHeader("#", 20));

            // The state column draws one of four images depending on the sub-item's DocumentStates
            // value, and the user cannot edit it.
            EXDocumentStateColumnHeader col2 = new EXDocumentStateColumnHeader("", 20);
            col2.Editable = false;
            col2.WaitingImage = PSSManager.Properties.Resources.waiting.ToBitmap();
            col2.WorkingImage = PSSManager.Properties.Resources.progress.ToBitmap();
            col2.SuccessImage = PSSManager.Properties.Resources.tick_16x16;
            col2.ErrorImage = PSSManager.Properties.Resources.cross_16x16;
            exListView1.Columns.Add(col2);
            
            exListView1.Columns.Add(new EXColumnHeader("Progress", 60));
            exListView1.Columns.Add(new EXColumnHeader("File", 250));
            exListView1.Columns.Add(new EXColumnHeader("Description", 250));
        }

        /// <summary>
        /// Adds one row per original file, numbered from 1, with all rows starting in the Waiting
        /// state. BeginUpdate and EndUpdate stop the list from repainting while rows are added.
        /// </summary>
        private void fillRows()
        {
            exListView1.BeginUpdate();

            int index = 1;
            DocumentStoreOriginalFilesIterator it = _documentStore.GetOriginalFilesEnumerator() as DocumentStoreOriginalFilesIterator;
            while (it.MoveNext())
            {
                DocumentItem item = it.Current as DocumentItem;
                
                EXListViewItem listViewItem = new EXListViewItem(index.ToString());
                // update() and the mouse handler both find the row's DocumentItem through this
                // tag.
                listViewItem.Tag = item;

                EXDocumentStateListViewSubItem subItem1 = new EXDocumentStateListViewSubItem(DocumentStates.Waiting);
                listViewItem.SubItems.Add(subItem1);

                EXControlListViewSubItem subItem2 = new EXControlListViewSubItem();
                ProgressBar pbar = new ProgressBar();
                // The bar keeps a link back to its row. Its 0 to 100 range is never filled,
                // because update() only switches it between marquee and blocks.
                pbar.Tag = listViewItem;
                pbar.Minimum = 0;
                pbar.Maximum = 100;
                listViewItem.SubItems.Add(subItem2);

                // The list view hosts the ProgressBar inside the sub-item, and update() reads it
                // back through MyControl.
                exListView1.AddControlToSubItem(pbar, subItem2);

                EXListViewSubItem subItem3 = null;
                if (_currentOccasion == Occasion.PDFConversion)
                {
                    subItem3 = new EXListViewSubItem(Path.GetFileName(item.OriginalPath));
                }
                else
                {
                    subItem3 = new EXListViewSubItem(Path.GetFileName(item.PdfFilePath));
                }
                listViewItem.SubItems.Add(subItem3);

                EXListViewSubItem subItem4 = new EXListViewSubItem("");
                listViewItem.SubItems.Add(subItem4);

                exListView1.Items.Add(listViewItem);

                ++index;
            }

            exListView1.EndUpdate();
        }

        /// <summary>
        /// Does nothing while the form is hidden, which also covers the call made during
        /// construction. A call from a non-UI thread re-enters through Invoke, which blocks the
        /// caller until the refresh has finished.
        /// </summary>
        public void update()
        {
            if (!this.Visible) { return; }
            
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { update(); };
                this.Invoke(consumeEvent);
            }
            else
            {
                int countWaiting = 0;

                this.exListView1.BeginUpdate();
                foreach (var item in this.exListView1.Items)
                {
                    var listViewitem = item as EXListViewItem;
                    int subItemIndex = 1;

                    var docItem = listViewitem.Tag as DocumentItem;
                    // Waiting rows are counted here to work out the percentage in the title below.
                    countWaiting += docItem.State == DocumentStates.Waiting ? 1 : 0;

                    // The index walks through columns 1 to 4 in the same order that fillRows added
                    // the sub-items; inserting a column means changing both methods.
                    var docstateSubitem = listViewitem.SubItems[subItemIndex++] as EXDocumentStateListViewSubItem;
                    docstateSubitem.Value = docItem.State;

                    var pbarSubItem = listViewitem.SubItems[subItemIndex++] as EXControlListViewSubItem;
                    ProgressBar pbar = pbarSubItem.MyControl as ProgressBar;
                    if (docItem.State == DocumentStates.InProgress) updatePbar(pbar, true);
                    else updatePbar(pbar, false);

                    var originalFileSubitem = listViewitem.SubItems[subItemIndex++] as EXListViewSubItem;
                    string pathstring = null;
                    // In PDFConversion the original path is shown; in other occasions the PDF path
                    // is shown once it exists, and the original path until then.
                    if (_currentOccasion == Occasion.PDFConversion)
                    {
                        pathstring = docItem.OriginalPath;
                    }
                    else if (string.IsNullOrEmpty(docItem.PdfFilePath))
                    {
                        pathstring = docItem.OriginalPath;
                    }
                    else
                    {
                        pathstring = docItem.PdfFilePath;
                    }

                    originalFileSubitem.Text = Path.GetFileName(pathstring);
                    // The path box follows whichever document is currently in progress; if several
                    // are in progress, the last one in list order wins.
                    if (docItem.State == DocumentStates.InProgress) setWorkingText(pathstring);

                    var descriptionSubitem = listViewitem.SubItems[subItemIndex++] as EXListViewSubItem;
                    descriptionSubitem.Text = docItem.Description;
                }
                this.exListView1.EndUpdate();

                // Every row that is no longer Waiting counts as done. For example, 5 rows with 2
                // still waiting give (5 - 2) * 100 / 5 = 60, so the caption reads "Converting to
                // PDF (60 %)".
                int progresspercent = (exListView1.Items.Count - countWaiting) * 100 / exListView1.Items.Count;

                string tt = _title;
                if (_currentOccasion == Occasion.PDFConversion)
                {
                    tt = _title + " (" + progresspercent + " %)";
                }
                
                this.Text = tt;
                // Forces an immediate repaint, so progress shows even when the UI thread is kept
                // busy by Invoke calls.
                this.Refresh();
            }
        }

        private void setWorkingText(string text)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { setWorkingText(text); };
                this.Invoke(consumeEvent);
            }
            else
            {
                this.txtWorkingFilePath.Text = text;
            }
        }

        public void close()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { close(); };
                this.Invoke(consumeEvent);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Closes the form without user action when it is hidden, or when the store holds at most
        /// one file and that file did not end in Error. In every other case the form stays open for
        /// the user. Done is enabled last, in all cases, so the user can dismiss the form.
        /// </summary>
        public void closeIfNotNeeded()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { closeIfNotNeeded(); };
                this.Invoke(consumeEvent);
            }
            else
            {
                DocumentStoreOriginalFilesIterator it = _documentStore.GetOriginalFilesEnumerator() as DocumentStoreOriginalFilesIterator;

                if (!this.Visible)
                {
                    Close();
                }
                else if (it.Count <= 1)
                {
                    // With zero files MoveNext returns false and the form stays open; with exactly
                    // one file, only an Error state keeps the form open.
                    if (it.MoveNext())
                    {
                        if ((it.Current as DocumentItem).State != DocumentStates.Error)
                        {
                            Close();
                        }
                    }
                }

                this.btnDone.Enabled = true;
            }
        }

        public void show()
        {
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { show(); };
                this.Invoke(consumeEvent);
            }
            else
            {
                ShowDialog();
            }
        }

        /// <summary>
        /// Chooses the Hand icon when the message contains "Error", "Exception" or "cancelled" in
        /// any letter case; for example, "Operation Cancelled" gets Hand. Any other message gets
        /// Asterisk.
        /// </summary>
        public void ShowMessageBox(string msg)
        {
            var icon = MessageBoxIcon.Asterisk;
            if (msg.IndexOf("Error", StringComparison.InvariantCultureIgnoreCase) >= 0
                || msg.IndexOf("Exception", StringComparison.InvariantCultureIgnoreCase) >= 0
                || msg.IndexOf("cancelled", StringComparison.InvariantCultureIgnoreCase) >= 0) icon = MessageBoxIcon.Hand;

            ShowMessageBox(msg, icon);
        }

        public void ShowMessageBox(string msg, MessageBoxIcon icon)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { ShowMessageBox(msg, icon); };
                this.Invoke(consumeEvent);
            }
            else
            {
                MsgBox.Show(this, msg, "PDF Sign&Seal", MessageBoxButtons.OK, icon);
            }
        }

        /// <summary>
        /// Sets the banner, the label text, the caption base and the visibility for the given
        /// stage, then calls update() so the rows and title match the new occasion.
        /// </summary>
        public void changeDecorationFor(Occasion occasion)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { changeDecorationFor(occasion); };
                this.Invoke(consumeEvent);
            }
            else
            {
                _currentOccasion = occasion;

                switch (_currentOccasion)
                {
                    case Occasion.Default:
                        pictureBox1.Image = PSSManager.Properties.Resources.plain;
                        lblWorkingFilePath.Visible = false;
                        txtWorkingFilePath.Visible = false;

                        _title = "Creating PDF";
                        break;
                    case Occasion.FinishedSuccessfully:
                        pictureBox1.Image = PSSManager.Properties.Resources.plain;
                        lblWorkingFilePath.Text = "Processing finished";
                        txtWorkingFilePath.Text = "";

                        _title = "Finished";
                        lblWorkingFilePath.Visible = true;
                        txtWorkingFilePath.Visible = true;
                        btnDone.Enabled = true;
                        break;
                    case Occasion.PDFConversion:
                        pictureBox1.Image = PSSManager.Properties.Resources.PdfConversion;
                        lblWorkingFilePath.Text = "File Path:";
                        txtWorkingFilePath.Text = string.Empty;

                        _title = "Converting to PDF";
                        lblWorkingFilePath.Visible = true;
                        txtWorkingFilePath.Visible = true;
                        break;
                    case Occasion.Signing:
                        pictureBox1.Image = PSSManager.Properties.Resources.SignPDF;
                        lblWorkingFilePath.Text = "Signing file:";
                        txtWorkingFilePath.Text = string.Empty;

                        _title = "Signing PDF";
                        // The form is shown during signing only if the flag is set.
                        Visible = bShowViewForPSSOperations;
                        break;
                    case Occasion.Sealing:
                        pictureBox1.Image = PSSManager.Properties.Resources.SealPDF;
                        lblWorkingFilePath.Text = "Sealing file:";
                        txtWorkingFilePath.Text = string.Empty;

                        _title = "Sealing PDF";
                        Visible = bShowViewForPSSOperations;
                        break;
                    case Occasion.SignSealing:
                        pictureBox1.Image = PSSManager.Properties.Resources.SignSealPDF;
                        lblWorkingFilePath.Text = "Sign&Sealing file:";
                        txtWorkingFilePath.Text = string.Empty;

                        _title = "Sign & Sealing PDF";
                        Visible = bShowViewForPSSOperations;
                        break;
                    // Any occasion not listed above hides the form, which also makes the update()
                    // call below return at once.
                    default:
                        Visible = false;
                        break;
                }

                update();
            }
        }

        /// <summary>
        /// A null bar returns before any thread check. Starting the bar gives a marquee that moves
        /// every 30 ms; stopping it sets the speed to zero and goes back to the blocks style.
        /// </summary>
        public void updatePbar(ProgressBar pbar, bool start)
        {
            if (pbar == null) return;

            if (this.InvokeRequired)
            {
                MethodInvoker consumeEvent = delegate { updatePbar(pbar, start); };
                this.Invoke(consumeEvent);
            }
            else
            {
                if (start)
                {
                    pbar.MarqueeAnimationSpeed = 30;
                    pbar.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    pbar.MarqueeAnimationSpeed = 0;
                    pbar.Style = ProgressBarStyle.Blocks;
                }
            }
        }

        public void OnProcessStart()
        {
        }

        public void OnProcessEnd()
        {
        }

        public DoWorkEventHandler _backgroundWorker_DoWork { get; set; }

        public RunWorkerCompletedEventHandler _backgroundWorker_RunWorkerCompleted { get; set; }

        /// <summary>
        /// Done closes the whole application, not just this dialog.
        /// </summary>
        private void btnDone_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void PSSManagerMainFormView_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close, including Cancel, the window's close button or a close from
            // closeIfNotNeeded, runs the Done handler and so exits the application.
            btnDone_Click(null, null);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Goes through close() so the same path works from any thread; FormClosed then exits
            // the application.
            this.close();
        }

    }
}
