/*
 * A small modal dialog that asks for a contact's name and e-mail address. OK closes it with
 * DialogResult.OK only when both trimmed boxes hold text; otherwise it stays open and shows no
 * message. Cancel or Esc closes it with Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// Asks for a new collaboration contact's name and e-mail address; OK only with both given.
    /// </summary>
    public class MelvoraAddContactForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private TextBox txtName = new TextBox();
        private TextBox txtEmail = new TextBox();

        public MelvoraAddContactForm()
        {
            Text = PLM["MELVORA_ADD_CONTACT_TITLE"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(330, 110);
            Label lblName = new Label { Text = PLM["MELVORA_ADD_CONTACT_LBL_NAME"], Location = new Point(10, 13), AutoSize = true };
            Label lblEmail = new Label { Text = PLM["MELVORA_ADD_CONTACT_LBL_EMAIL"], Location = new Point(10, 43), AutoSize = true };
            txtName.SetBounds(110, 10, 210, 20);
            txtEmail.SetBounds(110, 40, 210, 20);
            Button btnOK = new Button { Text = PLM["CSA_BTN_OK"], Location = new Point(160, 75) };
            // Cancel needs no click handler, because its DialogResult closes the modal dialog by
            // itself.
            Button btnCancel = new Button { Text = PLM["SIGNING_BTN_CANCEL"], Location = new Point(245, 75), DialogResult = DialogResult.Cancel };
            // btnOK has no DialogResult of its own, so a click closes the dialog only through this
            // check. A name of only spaces trims to empty and keeps the dialog open.
            btnOK.Click += delegate
            {
                if (ContactName.Length > 0 && EmailAddress.Length > 0)
                    DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { lblName, txtName, lblEmail, txtEmail, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The getter trims and the setter stores the text as given, so setting " a " reads back as
        /// "a".
        /// </summary>
        public string ContactName
        {
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        public string EmailAddress
        {
            get { return txtEmail.Text.Trim(); }
            set { txtEmail.Text = value; }
        }
    }
}
