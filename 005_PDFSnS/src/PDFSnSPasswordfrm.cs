/*
 * A modal prompt for a document's password, with one masked box. OK or Enter copies the box's text
 * into Password and closes the dialog with DialogResult.OK. Cancel or Esc closes it without
 * setting Password.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Asks for the password that opens a document: a masked box, OK leaves its text in Password,
    /// Cancel gives up.
    /// </summary>
    public class PDFSnSPasswordfrm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private TextBox txtPassword;

        public PDFSnSPasswordfrm()
        {
            Text = PLM["SEALFRM_LBL_PASSWORD"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The chained assignment turns off maximize, minimize and the taskbar entry together.
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(324, 101);

            Label lblPassword = new Label { Text = PLM["SEALFRM_MSG_EMPTY_PASSWORD"], Location = new Point(12, 12), AutoSize = true };
            txtPassword = new TextBox { Location = new Point(12, 32), Width = 300, UseSystemPasswordChar = true };
            Button btnOk = new Button { Text = PLM["CSA_BTN_OK"], Location = new Point(156, 64), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            // The Click handler runs before the OK button's DialogResult closes the form, so
            // Password is already set when ShowDialog returns. After Cancel it keeps its last
            // value, which is null on a new form.
            btnOk.Click += delegate { Password = txtPassword.Text; };
            Button btnCancel = new Button { Text = PLM["CSA_BTN_CANCEL"], Location = new Point(237, 64), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblPassword, txtPassword, btnOk, btnCancel });
        }

        public string Password { get; set; }
    }
}
