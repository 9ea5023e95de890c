/*
 * Extends FormField with a font, a text colour, a list of choices, a maximum length and a password
 * flag. Each one is a plain get/set property with no checks.
 */
using System.Drawing;
using PDFSnSLib.FormFields.Internal;
namespace Licensing.ExtendedFields
{
internal class ExtendedFormField : FormField
{
private Font _font;
private Color _forecolor;
private string[] _choices;
private int _maxlen;
private bool _pwd;
public Color ForeColor { get { return _forecolor; } set { _forecolor = value; } }
public Font Font { get { return _font; } set { _font = value; } }
public string[] Choices { get { return _choices; } set { _choices = value; } }
public bool IsPassword { get { return _pwd; } set { _pwd = value; } }
public int MaxLength { get { return _maxlen; } set { _maxlen = value; } }
}
}
