// Stand-in for the enumerations of DevComponents DotNetBar (a commercial UI library): the members the callers name.
namespace DevComponents.DotNetBar
{
    public enum eStyle { Office2007, Office2007Blue, Office2007Black, Office2007Silver, Office2007VistaGlass, Office2010Blue, Office2010Black, Office2010Silver, Windows7Blue }
    public enum eTabStripStyle { SimulatedTheme, OneNote, RoundHeader, Office2007Document, Office2007Dock, VS2005 }
    public enum eDotNetBarStyle { Office2007 }
    public enum eShortcut { F1, CtrlA, CtrlC, CtrlV, CtrlX, CtrlY, CtrlZ, Del, Ins }
    public enum eOrientation { Horizontal, Vertical }
    public enum eBarType { DockWindow }
    public enum eLayoutType { DockContainer }
    public enum eGrabHandleStyle { Caption }
    public enum eColorSchemePart { PanelBorder, PanelText, PanelBackground, PanelBackground2, ItemText, ItemPressedBackground, ItemPressedBackground2, ItemPressedBorder, PanelItemHotBackground, PanelItemHotBackground2 }
    public enum eBorderType { SingleLine }
    public enum eCornerType { Square }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    /// <summary>The callers give a colour table by number only.</summary>
    public enum eButtonColor { }
    public enum eButtonTextAlignment { Center, Left }
    public enum eTabStripAlignment { Top }
}
