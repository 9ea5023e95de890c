/*
 * Holds one form field's name, type, page placement, value and appearance as plain properties.
 * Each property reads and writes its backing field with no checks. A new instance starts at type
 * defaults: null strings, page number 0, an empty size, location and border colour, and Requied,
 * ReadOnly and Visible all false. A field therefore stays not visible until Visible is set.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.Text;
namespace PDFSnSLib.FormFields.Internal
{
public class FormField
{
private string name;
private bool required;
private bool readOnly;
private int pageNo;
private Size size;
private Point location;
private string fieldValue;
private bool visible;
private string tooltip;
private Color borderColor;
private FildType type;
private string alignment;
public string Alignment { get { return alignment; } set { alignment = value; } }
public FildType Type { get { return type; } set { type = value; } }
public string Name { get { return name; } set { name = value; } }
public bool Requied { get { return required; } set { required = value; } }
public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
public int PageNo { get { return pageNo; } set { pageNo = value; } }
public Size Size { get { return size; } set { size = value; } }
public Point Location { get { return location; } set { location = value; } }
public Color BorderColor { get { return borderColor; } set { borderColor = value; } }
public bool Visible { get { return visible; } set { visible = value; } }
public string Tooltip { get { return tooltip; } set { tooltip = value; } }
public string Value { get { return fieldValue; } set { fieldValue = value; } }
}
}
