using System;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// The absolute addresses of the collaboration server's pages and of its GoSign handler, from
    /// the collaboration preferences. Declared for its callers; issue 14 completes it.
    /// </summary>
    public static class MelvoraURLManager
    {
        public static string LoginURLAbsolute
        {
            get { throw new NotImplementedException("issue 14"); }
        }

        public static string InboxURLAbsolute
        {
            get { throw new NotImplementedException("issue 14"); }
        }

        public static string GosignHandlerURLAbsolute
        {
            get { throw new NotImplementedException("issue 14"); }
        }

        public static string ShareURLAbsolute(string documentId)
        {
            throw new NotImplementedException("issue 14");
        }
    }
}
