using System;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// The window of a document shared through the collaboration server: it saves, saves as and
    /// rotates through the server, and reports back to the browser window it came from. Declared
    /// for its callers; issue 14 completes it.
    /// </summary>
    public class MDIMelvoraChildForm : MDIChildForm
    {
        public MelvoraBrowserForm MelvoraBrowserRef { get; set; }

        public MelvoraDocumentInformation MelvoraDocInfo { get; set; }

        public void SaveMelvoraPDF()
        {
            throw new NotImplementedException("issue 14");
        }

        public void SaveAsMelvoraPDF()
        {
            throw new NotImplementedException("issue 14");
        }

        public void RotateMelvoraPdf(int angle)
        {
            throw new NotImplementedException("issue 14");
        }
    }
}
