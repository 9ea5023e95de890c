/*
 * Shows a dialog where the user picks which pages of a PDF document to stamp, and returns the
 * chosen 1-based page numbers through PageNos. There are two modes: All/First/Last checkboxes, or
 * a typed list of page numbers and ranges. The caller must set PdfDocument before OK is clicked,
 * because btnOK_Click reads its NumberOfPages. Every radio, checkbox and text change goes through
 * ValidateControls, which enables OK only when the active mode has some input. On OK, custom text
 * is parsed, expanded, sorted and de-duplicated; a parse or bounds failure shows an error and sets
 * DialogResult to None, so the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    public class StampMultiplePagesForm : Form
    {
        #region Declarations

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button btnCancel;
        private Button btnOK;
        private RadioButton rdSelectedPages;
        private TableLayoutPanel tableLayoutPanel3;
        private CheckBox chkAll;
        private CheckBox chkFirst;
        private CheckBox chkLast;
        private RadioButton rdCustomPages;
        private TextBox txtCustomPages;
        private TableLayoutPanel tableLayoutPanel4;
        private Label lblNote;
        private Label lblNote1;
        private Label lblNote2;
        private PdfDocument pdfDocument;
        /// <summary>
        /// Filled only by a successful OK click; after Cancel or a failed validation it keeps
        /// whatever value it had before.
        /// </summary>
        private int[] pageNos;

        #endregion

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Initialize Component
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            tableLayoutPanel2 = new TableLayoutPanel();
            btnCancel = new Button();
            btnOK = new Button();
            rdSelectedPages = new RadioButton();
            tableLayoutPanel3 = new TableLayoutPanel();
            chkAll = new CheckBox();
            chkFirst = new CheckBox();
            chkLast = new CheckBox();
            rdCustomPages = new RadioButton();
            txtCustomPages = new TextBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            lblNote = new Label();
            lblNote1 = new Label();
            lblNote2 = new Label();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 0, 5);
            tableLayoutPanel1.Controls.Add(rdSelectedPages, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 1);
            tableLayoutPanel1.Controls.Add(rdCustomPages, 0, 2);
            tableLayoutPanel1.Controls.Add(txtCustomPages, 0, 3);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel4, 0, 4);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(333, 181);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.AutoSize = true;
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.Controls.Add(btnCancel, 2, 0);
            tableLayoutPanel2.Controls.Add(btnOK, 1, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 149);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(327, 29);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(249, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 0;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Right;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Enabled = false;
            btnOK.Location = new System.Drawing.Point(168, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // rdSelectedPages
            // 
            rdSelectedPages.Anchor = AnchorStyles.Left;
            rdSelectedPages.AutoSize = true;
            rdSelectedPages.Checked = true;
            rdSelectedPages.Location = new System.Drawing.Point(3, 3);
            rdSelectedPages.Name = "rdSelectedPages";
            rdSelectedPages.Padding = new Padding(6, 0, 0, 0);
            rdSelectedPages.Size = new System.Drawing.Size(106, 17);
            rdSelectedPages.TabIndex = 1;
            rdSelectedPages.TabStop = true;
            rdSelectedPages.Text = "Selected Pages";
            rdSelectedPages.UseVisualStyleBackColor = true;
            rdSelectedPages.CheckedChanged += rdSelectedPages_CheckedChanged;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.ColumnCount = 3;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.Controls.Add(chkAll, 0, 0);
            tableLayoutPanel3.Controls.Add(chkFirst, 1, 0);
            tableLayoutPanel3.Controls.Add(chkLast, 2, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(3, 26);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.Size = new System.Drawing.Size(327, 23);
            tableLayoutPanel3.TabIndex = 2;
            // 
            // chkAll
            // 
            chkAll.Anchor = AnchorStyles.Left;
            chkAll.AutoSize = true;
            chkAll.Enabled = false;
            chkAll.Location = new System.Drawing.Point(28, 3);
            chkAll.Margin = new Padding(28, 3, 3, 3);
            chkAll.Name = "chkAll";
            chkAll.Size = new System.Drawing.Size(37, 17);
            chkAll.TabIndex = 0;
            chkAll.Text = "All";
            chkAll.UseVisualStyleBackColor = true;
            chkAll.CheckedChanged += chkAll_CheckedChanged;
            // 
            // chkFirst
            // 
            chkFirst.Anchor = AnchorStyles.Left;
            chkFirst.AutoSize = true;
            chkFirst.Enabled = false;
            chkFirst.Location = new System.Drawing.Point(96, 3);
            chkFirst.Margin = new Padding(28, 3, 3, 3);
            chkFirst.Name = "chkFirst";
            chkFirst.Size = new System.Drawing.Size(45, 17);
            chkFirst.TabIndex = 1;
            chkFirst.Text = "First";
            chkFirst.UseVisualStyleBackColor = true;
            chkFirst.CheckedChanged += chkFirst_CheckedChanged;
            // 
            // chkLast
            // 
            chkLast.Anchor = AnchorStyles.Left;
            chkLast.AutoSize = true;
            chkLast.Enabled = false;
            chkLast.Location = new System.Drawing.Point(172, 3);
            chkLast.Margin = new Padding(28, 3, 3, 3);
            chkLast.Name = "chkLast";
            chkLast.Size = new System.Drawing.Size(46, 17);
            chkLast.TabIndex = 2;
            chkLast.Text = "Last";
            chkLast.UseVisualStyleBackColor = true;
            chkLast.CheckedChanged += chkLast_CheckedChanged;
            // 
            // rdCustomPages
            // 
            rdCustomPages.Anchor = AnchorStyles.Left;
            rdCustomPages.AutoSize = true;
            rdCustomPages.Location = new System.Drawing.Point(3, 55);
            rdCustomPages.Name = "rdCustomPages";
            rdCustomPages.Padding = new Padding(6, 0, 0, 0);
            rdCustomPages.Size = new System.Drawing.Size(99, 17);
            rdCustomPages.TabIndex = 3;
            rdCustomPages.Text = "Custom Pages";
            rdCustomPages.UseVisualStyleBackColor = true;
            rdCustomPages.CheckedChanged += rdCustomPages_CheckedChanged;
            // 
            // txtCustomPages
            // 
            txtCustomPages.Anchor = AnchorStyles.Left;
            txtCustomPages.Enabled = false;
            txtCustomPages.Location = new System.Drawing.Point(28, 78);
            txtCustomPages.Margin = new Padding(28, 3, 3, 3);
            txtCustomPages.Name = "txtCustomPages";
            txtCustomPages.Size = new System.Drawing.Size(229, 20);
            txtCustomPages.TabIndex = 4;
            txtCustomPages.TextChanged += txtCustomPages_TextChanged;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.AutoSize = true;
            tableLayoutPanel4.ColumnCount = 1;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.Controls.Add(lblNote, 0, 0);
            tableLayoutPanel4.Controls.Add(lblNote1, 0, 1);
            tableLayoutPanel4.Controls.Add(lblNote2, 0, 2);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(3, 104);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 3;
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.RowStyles.Add(new RowStyle());
            tableLayoutPanel4.Size = new System.Drawing.Size(327, 39);
            tableLayoutPanel4.TabIndex = 5;
            // 
            // lblNote
            // 
            lblNote.Anchor = AnchorStyles.Left;
            lblNote.AutoSize = true;
            lblNote.Enabled = false;
            lblNote.Location = new System.Drawing.Point(40, 0);
            lblNote.Margin = new Padding(40, 0, 3, 0);
            lblNote.Name = "lblNote";
            lblNote.Size = new System.Drawing.Size(159, 13);
            lblNote.TabIndex = 0;
            lblNote.Text = "Note: Here you can either enter;";
            // 
            // lblNote1
            // 
            lblNote1.Anchor = AnchorStyles.Left;
            lblNote1.AutoSize = true;
            lblNote1.Enabled = false;
            lblNote1.Location = new System.Drawing.Point(60, 13);
            lblNote1.Margin = new Padding(60, 0, 3, 0);
            lblNote1.Name = "lblNote1";
            lblNote1.Size = new System.Drawing.Size(226, 13);
            lblNote1.TabIndex = 1;
            lblNote1.Text = "1) comma separated pages numbers e.g. 1,3,4";
            // 
            // lblNote2
            // 
            lblNote2.Anchor = AnchorStyles.Left;
            lblNote2.AutoSize = true;
            lblNote2.Enabled = false;
            lblNote2.Location = new System.Drawing.Point(60, 26);
            lblNote2.Margin = new Padding(60, 0, 3, 0);
            lblNote2.Name = "lblNote2";
            lblNote2.Size = new System.Drawing.Size(148, 13);
            lblNote2.TabIndex = 2;
            lblNote2.Text = "2) Page ranges e.g. 1-10,5-20";
            // 
            // StampMultiplePagesForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(339, 187);
            Controls.Add(tableLayoutPanel1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StampMultiplePagesForm";
            Padding = new Padding(3);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Stamp Multiple Pages";
            Load += StampMultiplePagesForm_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        } 
        #endregion

        #region Private Data Members
        /// <summary>
        /// Looks up display text by resource key; SetText and the validation messages both read
        /// from it.
        /// </summary>
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        #endregion

        #region Public Properties
        /// <summary>
        /// btnOK_Click dereferences this in every branch that builds pages, so it must be non-null
        /// by then; ParsePageRange skips its upper-bound check when it is null.
        /// </summary>
        public PdfDocument PdfDocument
        {
            get { return pdfDocument; }
            set { pdfDocument = value; }
        }

        public int[] PageNos
        {
            get { return pageNos; }
            set { pageNos = value; }
        }
        #endregion

        #region Constructor
        public StampMultiplePagesForm()
        {
            InitializeComponent();    
        }
        #endregion

        #region Events
        private void rdSelectedPages_CheckedChanged(object sender, EventArgs e)
        {
            if (rdSelectedPages.Checked)
            {
                rdCustomPages.Checked = false;
            }
            // ValidateControls reads only the Checked states, not Enabled, so running it before
            // toggling the checkboxes gives the same result.
            ValidateControls();
            chkAll.Enabled = chkFirst.Enabled = chkLast.Enabled = rdSelectedPages.Checked;
        }

        private void rdCustomPages_CheckedChanged(object sender, EventArgs e)
        {
            if (rdCustomPages.Checked)
            {
                rdSelectedPages.Checked = false;
            }
            ValidateControls();
            // The note labels are enabled together with the text box, so the format hints look
            // greyed out whenever custom mode is off.
            txtCustomPages.Enabled = lblNote.Enabled = lblNote1.Enabled = lblNote2.Enabled = rdCustomPages.Checked;
        } 
        #endregion

        #region Private Methods
        private void SetText()
        {
            Text = PLM["FRM_STAMP_MULTIPLE_PAGES_TITLE"];
            rdSelectedPages.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_RD_SELECTED_PAGES"];
            rdCustomPages.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_RD_CUSTOM_PAGES"];
            chkAll.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_CHK_ALL"];
            chkFirst.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_CHK_FIRST"];
            chkLast.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_CHK_LAST"];
            lblNote.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_LBL_NOTE"];
            lblNote1.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_LBL_NOTE1"];
            lblNote2.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_LBL_NOTE2"];
            btnOK.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_BTN_OK"];
            btnCancel.Text = PLM["FRM_STAMP_MULTIPLE_PAGES_BTN_CANCEL"];
        } 
        #endregion

        #region Event Handler
        private void StampMultiplePagesForm_Load(object sender, EventArgs e)
        {
            SetText();
            // The designer sets rdSelectedPages.Checked before it attaches this handler, so it
            // never ran for the initial state; calling it here enables the three checkboxes on
            // first display.
            rdSelectedPages_CheckedChanged(null, null);
        }

        /// <summary>
        /// If neither radio is checked, OK keeps its current enabled state.
        /// </summary>
        private void ValidateControls()
        {
            if (rdSelectedPages.Checked)
            {
                btnOK.Enabled = (chkAll.Checked || chkFirst.Checked || chkLast.Checked);
            }
            else if (rdCustomPages.Checked)
            {
                // Only emptiness is checked here; text such as "abc" still enables OK, and real
                // parsing is deferred to the click.
                btnOK.Enabled = !string.IsNullOrEmpty(txtCustomPages.Text);
            }
        }
        private void txtCustomPages_TextChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }

        private void chkFirst_CheckedChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }

        private void chkLast_CheckedChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }
        #region RemoveDuplicates
        /// <summary>
        /// The dictionary serves only as a set of values already seen; the first occurrence is kept
        /// in input order, e.g. [1,3,3,5] gives [1,3,5].
        /// </summary>
        static List<int> RemoveDuplicates(List<int> inputList)
        {
            // Dictionary to remove duplicates  
            Dictionary<int, int> uniqueStore = new Dictionary<int, int>();
            // List to store unique value  
            List<int> resultList = new List<int>();
            foreach (int value in inputList)
            {
                if (!uniqueStore.ContainsKey(value))
                {
                    uniqueStore.Add(value, 0);
                    resultList.Add(value);
                }
            }
            return resultList;
        }
        #endregion

        /// <summary>
        /// Worked example: "5,1-3,2" splits into "5", "1-3" and "2", builds [5,1,2,3,2], sorts to
        /// [1,2,2,3,5] and returns [1,2,3,5]. An empty segment such as in "1,,2" fails to parse and
        /// throws. A leading minus such as "-3" is treated as a range whose first part is empty, so
        /// it throws as well.
        /// </summary>
        public List<int> ParsePageNumbers(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new InvalidOperationException(PLM["FRM_STAMP_MULTIPLE_PAGES_VALIDATION_ERR_EMPTY"]);
            }
            string[] strArr = input.Split(',');
            List<int> lstPageNumbers = new List<int>();
            foreach (string s in strArr)
            {
                if (s.Contains("-"))
                    ParsePageRange(lstPageNumbers, s);
                else
                    lstPageNumbers.Add(ParsePageNumber(s));
            }
            lstPageNumbers.Sort();
            return RemoveDuplicates(lstPageNumbers);
        }

        private int ParsePageNumber(string pageString)
        {
            int pageNo;
            // int.TryParse with default styles allows surrounding whitespace, so "1, 3" parses; it
            // rejects empty strings and values beyond int range.
            if (!int.TryParse(pageString, out pageNo))
            {
                throw new InvalidOperationException(string.Format("Page number '{0}' is not valid.", pageString));
            }
            return pageNo;
        }

        /// <summary>
        /// Exactly one dash is required, so "1-2-3" throws, and "3-1" throws because start exceeds
        /// end. Only the upper end is checked against the page count here; a low start such as
        /// "0-2" passes and is rejected later by the bounds loop in btnOK_Click.
        /// </summary>
        private void ParsePageRange(List<int> pageNumbers, string pageNo)
        {
            string[] pages = pageNo.Split('-');
            if (pages.Length != 2)
            {
                throw new InvalidOperationException(string.Format("Page range '{0}' is not valid.", pageNo));
            }
            int start = ParsePageNumber(pages[0]);
            int end = ParsePageNumber(pages[1]);
            if (start > end)
            {
                throw new InvalidOperationException(string.Format("Page number {0} is greater than page number {1} in page range '{2}'", start, end, pageNo));
            }
            if (pdfDocument != null && end > pdfDocument.NumberOfPages)
            {
                throw new InvalidOperationException(string.Format("Page number {0} is greater than the number of pages ({1}) in page range '{2}'", end, pdfDocument.NumberOfPages, pageNo));
            }
            // Count is inclusive: "4-6" gives start 4, count 3, and adds {4,5,6}.
            pageNumbers.AddRange(GetRange(start, end - start + 1));
        }

        private static int[] GetRange(int start, int count)
        {
            int[] arr = new int[count];
            for (int i = 0; i < count; i++)
            {
                arr[i] = start + i;
            }
            return arr;
        }

        /// <summary>
        /// btnOK has DialogResult.OK, so the form closes after this handler returns unless a branch
        /// resets DialogResult to None.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rdSelectedPages.Checked)
            {
                if (chkAll.Checked)
                {
                    // All takes precedence over First and Last and yields 1 through NumberOfPages.
                    pageNos = new int[PdfDocument.NumberOfPages];
                    for (int i = 0; i < PdfDocument.NumberOfPages; i++)
                    {
                        pageNos[i] = i + 1;
                    }
                    return;
                }
                if (chkFirst.Checked)
                {
                    if (chkLast.Checked)
                    {
                        // First and Last together yield two entries, page 1 and the last page.
                        pageNos = new int[] { 1, PdfDocument.NumberOfPages };
                        return;
                    }
                    pageNos = new int[] { 1 };
                    return;
                }
                if (chkLast.Checked)
                {
                    if (chkFirst.Checked)
                    {
                        pageNos = new int[] { 1, PdfDocument.NumberOfPages };
                        return;
                    }
                    pageNos = new int[] { PdfDocument.NumberOfPages };
                    return;
                }
            }
            else if (rdCustomPages.Checked)
            {
                List<int> lstPageNos = null;
                try
                {
                    lstPageNos = ParsePageNumbers(txtCustomPages.Text);
                }
                catch (InvalidOperationException ex)
                {
                    MessageBox.Show(PLM["FRM_STAMP_MULTIPLE_PAGES_VALIDATION_ERR"] + " " + ex.Message , PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Resetting to None cancels the close that btnOK's DialogResult would trigger,
                    // so the user can correct the text.
                    DialogResult = DialogResult.None;
                    return;
                }
                // Single numbers were not range-checked during parsing, so every entry is checked
                // here against 1 through NumberOfPages; this message carries no detail, unlike the
                // parse errors.
                foreach (int pageNo in lstPageNos)
                {
                    if (pageNo < 1 || pageNo > PdfDocument.NumberOfPages)
                    {
                        MessageBox.Show(PLM["FRM_STAMP_MULTIPLE_PAGES_VALIDATION_ERR"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                // Reached only when every number is in bounds; the array is already sorted and
                // free of duplicates.
                pageNos = lstPageNos.ToArray();
            }
        } 
        #endregion
    }
}
