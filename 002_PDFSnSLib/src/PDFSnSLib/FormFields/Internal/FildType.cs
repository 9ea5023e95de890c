/*
 * Lists seven form field kinds, numbered 0 to 6 in order.
 */
namespace PDFSnSLib.FormFields.Internal
{
    public enum FildType
    {
        CheckBox = 0,
        RadioBox = 1,
        TextBox = 2,
        ListBox = 3, 
        ComboBox = 4,
        Button = 5,
        SigField = 6,
    }
}
