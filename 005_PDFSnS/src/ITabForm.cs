/*
 * Contract for a form that seals, signs or does both, returning success and giving back input
 * path, output path and history entry.
 */
using PDFSnSBizRules;

namespace PDFSnS
{
    internal interface ITabForm
    {
        bool Seal(out string InputPath, out string OutputPath, out HistoryItem historyItem);
        bool Sign(out string InputPath, out string OutputPath, out HistoryItem historyItem, bool IsTrial);
        bool SigNSeal(out string InputPath, out string OutputPath, out HistoryItem historyItem, bool IsTrial);
    }
}
