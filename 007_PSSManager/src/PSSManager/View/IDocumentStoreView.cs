/*
 * Window contract: show, refresh, close always or only when no longer needed, show messages, and
 * switch decoration by occasion.
 */
namespace PSSManager.View
{
    public interface IDocumentStoreView
    {

        void close();
        void closeIfNotNeeded();
        void show();
        void ShowMessageBox(string msg);
        void update();
        void changeDecorationFor(Occasion decorations);

        bool AutoCloseDialog { set; get; }
    }

    /// <summary>
    /// Operation phase that selects which decoration the view shows.
    /// </summary>
    public enum Occasion
    {
        PDFConversion,
        Signing,
        Sealing,
        SignSealing,
        PostOperations,
        Default,
        FinishedSuccessfully
    }

}
