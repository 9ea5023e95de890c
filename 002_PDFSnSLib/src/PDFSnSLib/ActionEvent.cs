/*
 * Lists mouse and focus events, numbered 0 through 5 in order.
 */
namespace PDFSnSLib
{
    public enum ActionEvent
    {
        MouseUp = 0,
        MouseDown = 1,
        MouseEnter = 2,
        MouseExit = 3,
        OnFocus = 4,
        OnBlur =5
    }
}
