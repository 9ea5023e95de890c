using System.Drawing;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// The window state that fullscreen mode replaces: Maximize keeps it and fills the screen with a
    /// borderless window, Restore puts it back.
    /// </summary>
    public struct FormState
    {
        private FormWindowState windowState;
        private FormBorderStyle borderStyle;
        private Rectangle bounds;

        public void Maximize(Form form)
        {
            windowState = form.WindowState;
            borderStyle = form.FormBorderStyle;
            bounds = form.Bounds;
            form.WindowState = FormWindowState.Normal;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Bounds = Screen.FromControl(form).Bounds;
        }

        public void Restore(Form form)
        {
            form.FormBorderStyle = borderStyle;
            form.Bounds = bounds;
            form.WindowState = windowState;
        }
    }
}
