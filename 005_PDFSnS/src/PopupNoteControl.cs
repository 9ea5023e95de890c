using System.Windows.Forms;

namespace PDFSnS
{
    public partial class PopupNoteControl : UserControl
    {
        
    }
}
