using PDFSnSBizRules;
using PDFSnS.XML;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// The absolute addresses of the collaboration server's pages and of its GoSign handler, from
    /// the collaboration preferences (BaseUrl followed by the relative address).
    /// </summary>
    public static class MelvoraURLManager
    {
        private static MelvoRaUrls Urls
        {
            get { return PreferencesSingleton.Instance.Preferences.Collaboration.MelvoRaUrls; }
        }

        /// <summary>The login page has no preference of its own: it is /WebPages/Login.aspx under BaseUrl.</summary>
        public static string LoginURLAbsolute
        {
            get { return Urls.BaseUrl + "/WebPages/Login.aspx"; }
        }

        public static string InboxURLAbsolute
        {
            get { return Urls.BaseUrl + Urls.RelativeInboxUrl; }
        }

        public static string GosignHandlerURLAbsolute
        {
            get { return Urls.BaseUrl + Urls.RelativeGosignHandlerUrl; }
        }

        public static string ShareURLAbsolute(string documentId)
        {
            return Urls.BaseUrl + Urls.RelativeShareUrl + "?DocId=" + documentId;
        }
    }
}
