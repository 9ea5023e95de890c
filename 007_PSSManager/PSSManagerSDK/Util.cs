/*
 * Wraps three Windows calls: setting the default printer through winspool, showing a message box
 * with an owner window, and checking whether the PDF printer named by the PrinterName setting is
 * installed.
 */
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PDFSnSBizRules;

namespace PSSManagerSDK.Util
{
    public static class Win32
    {
        /// <summary>
        /// SetLastError lets a caller read the Win32 error code with Marshal.GetLastWin32Error when
        /// this returns false.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string Name);
    }

    public static class MsgBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    /// <summary>The virtual PDF printer named in AscConverter.xml.</summary>
    public static class CalneNexHelper
    {
        /// <summary>
        /// Compares names exactly and case-sensitively. A null or empty PrinterName gives false
        /// without listing printers.
        /// </summary>
        public static bool isOurPrinterInstalled()
        {
            string printerName = AscConverterSettings.Instance["PrinterName"];
            if (string.IsNullOrEmpty(printerName))
                return false;
            foreach (string installed in PrinterSettings.InstalledPrinters)
            {
                if (installed == printerName)
                    return true;
            }
            return false;
        }
    }
}
