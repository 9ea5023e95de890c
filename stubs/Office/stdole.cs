// Stand-in for stdole.dll (OLE Automation types): IPictureDisp, which 010's ribbon image callback
// returns. It keeps the real interface's id, so that a picture object made by
// AxHost.GetIPictureDispFromPicture on Windows casts to it.
using System.Runtime.InteropServices;

namespace stdole
{
    [ComImport, Guid("7BF80981-BF32-101A-8BBB-00AA00300CBB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPictureDisp
    {
    }
}
