using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// The small window that shows what runs while an operation works in the background. Declared
    /// for its callers, with the text they set; issue 9 completes it.
    /// </summary>
    public class ShowProgressBarForm : Form
    {
        private Label lblText;

        public ShowProgressBarForm()
        {
            lblText = new Label();
            lblText.Dock = DockStyle.Fill;
            Controls.Add(lblText);
        }

        public string LabelText
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }
    }
}
