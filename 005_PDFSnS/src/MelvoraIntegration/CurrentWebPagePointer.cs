/*
 * Three-state marker whose default value, zero, is None.
 */
using System.Windows.Forms.Design;
using PDFSnSBizRules;

namespace PDFSnS.MelvoraIntegration
{
    public enum CurrentWebPagePointer
    {
        None,
        Inbox,
        Share
    }
}
