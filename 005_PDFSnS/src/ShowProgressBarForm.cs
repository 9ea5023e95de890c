using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// The small window that shows what runs while an operation works in the background, with the
    /// text its callers set; the operation closes it when it ends.
    /// </summary>
    public class ShowProgressBarForm : Form
    {
        private Label lblText;

        public ShowProgressBarForm()
        {
            lblText = new Label();
            lblText.Dock = DockStyle.Fill;
            lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(lblText);
            ClientSize = new System.Drawing.Size(300, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = PDFSnSUtils.ApplicationName;
        }

        public string LabelText
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
    }
}
