// Stand-in for PDFSnSPluginNet, the .NET interop of the shell context-menu extension (not in the repo).
// Only the operation bit flags that PDFSnS.XML.ContextMenuSettings tests; the values are those the
// program stores in ContextMenuItem.OperationFlags (create 1, sign 2, seal 4, open 8, email 16).
namespace PDFSnSPluginNet
{
    public enum LibContextMenuOperations
    {
        eLCMCreatePDFOperation = 1,
        eLCMSignPDFOperation = 2,
        eLCMSealPDFOperation = 4,
        eLCMOpenPDFOperation = 8,
        eLCMEmailPDFOperation = 16
    }
}
