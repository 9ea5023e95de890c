/*
 * Dialog that builds one EmptySignatureField from a name, a preset position and a choice of pages.
 * The constructor reads the PDF once for its page count and its signature fields, lays out three
 * labelled rows, and preselects BottomRight and First. Only OK builds the field. Cancel closes the
 * dialog through CancelButton and leaves EmptySignatureField null, so callers should check the
 * dialog result before reading it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PDFSnSBizRules;
using PDFSnSLib;

namespace PSSManager.View
{
    /// <summary>
    /// Asks once for the blank signature field that is added to every document: its name, its
    /// place on the page and the pages it stands on.
    /// </summary>
    public class EmptySignatureFieldInputForm : Form
    {
        private TextBox txtName = new TextBox();
        private ComboBox cmbPosition = new ComboBox();
        private ComboBox cmbPages = new ComboBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        /// <summary>
        /// Read once in the constructor and used only when OK is clicked to fill the page list.
        /// Later changes to the file are not seen.
        /// </summary>
        private int _pageCount;

        /// <summary>The field as entered; set when the form closes with OK.</summary>
        public EmptySignatureField EmptySignatureField { get; private set; }

        /// <summary>Proposes the name that follows the document's existing signature fields.</summary>
        public EmptySignatureFieldInputForm(string pdf)
        {
            Text = "Add blank signature field";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, 130);

            _pageCount = PDFUtils.GetPageCount(pdf);
            // Example: a document with two signature fields proposes "Signature - 3". The user can
            // overwrite it, and nothing checks the name for duplicates.
            txtName.Text = "Signature - " + (PDFUtils.EnumerateSignatureFields(pdf).Count + 1);
            cmbPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            // Custom is left out because the form has no inputs for coordinates, only the preset
            // places.
            foreach (SignaturePosition.DefaultSignaturePosition p in Enum.GetValues(typeof(SignaturePosition.DefaultSignaturePosition)))
                if (p != SignaturePosition.DefaultSignaturePosition.Custom) cmbPosition.Items.Add(p);
            cmbPosition.SelectedItem = SignaturePosition.DefaultSignaturePosition.BottomRight;
            cmbPages.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPages.Items.AddRange(new object[] { SignaturePosition.PageType.First, SignaturePosition.PageType.Last, SignaturePosition.PageType.All });
            cmbPages.SelectedIndex = 0;

            AddRow("Name:", txtName, 10);
            AddRow("Position:", cmbPosition, 40);
            AddRow("Pages:", cmbPages, 70);
            btnOK.Text = "OK";
            btnOK.SetBounds(130, 100, 75, 23);
            btnOK.Click += btnOK_Click;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(215, 100, 75, 23);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void AddRow(string label, Control control, int top)
        {
            // The label sits 3 pixels lower than its control so that both texts line up. Controls
            // start at x=90 and are 200 wide, so they end at 290, inside the 300-pixel client
            // area.
            Controls.Add(new Label { Text = label, Left = 10, Top = top + 3, Width = 70 });
            control.SetBounds(90, top, 200, 21);
            Controls.Add(control);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            EmptySignatureField field = new EmptySignatureField();
            field.Name = txtName.Text;
            // A field of 150 x 50 points at the chosen place, on the chosen pages of this document.
            field.Position = new SignaturePosition((SignaturePosition.DefaultSignaturePosition)cmbPosition.SelectedItem, new System.Drawing.RectangleF(0, 0, 150, 50));
            // Page numbers are 1-based. Example with _pageCount 5: First gives {1}, Last gives
            // {5}, and All gives {1, 2, 3, 4, 5}.
            field.Position.Page = (SignaturePosition.PageType)cmbPages.SelectedItem;
            if (field.Position.Page == SignaturePosition.PageType.First)
                field.Position.Pages = new int[] { 1 };
            else if (field.Position.Page == SignaturePosition.PageType.Last)
                field.Position.Pages = new int[] { _pageCount };
            else
                field.Position.Pages = Enumerable.Range(1, _pageCount).ToArray();
            EmptySignatureField = field;
            // On a modal form this closes the dialog and makes ShowDialog return OK. btnOK has no
            // DialogResult of its own, so the dialog closes only here, after the field is stored.
            DialogResult = DialogResult.OK;
        }
    }
}
