using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace PDFSnS
{
    /// <summary>
    /// The bar above a document that says what it holds (signatures, a certification, fillable
    /// form fields), with a button for each. Declared for its callers; issue 9 completes it.
    /// </summary>
    public class DocumentMessageBarControl : UserControl
    {
        public delegate void OnButton1Click(object sender, EventArgs e);

        public delegate void OnButton2Click(object sender, EventArgs e);

        public event OnButton1Click onButton1Click;

        public event OnButton2Click onButton2Click;

        private ButtonX _button1 = new ButtonX();
        private ButtonX _button2 = new ButtonX();

        public ButtonX Button1
        {
            get { return _button1; }
        }

        public ButtonX Button2
        {
            get { return _button2; }
        }

        public string Message { get; set; }

        public Image IconImage { get; set; }

        public Color PanelBackground { get; set; }

        public Color PanelBackground2 { get; set; }

        /// <summary>
        /// Whether a handler is attached to the first button's click already.
        /// </summary>
        public bool IsButton1Used()
        {
            throw new NotImplementedException("issue 9");
        }

        public bool IsButton2Used()
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
