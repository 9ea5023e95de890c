using System;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// Browser cache helpers of the collaboration browser. Declared for its callers; issue 14
    /// completes it.
    /// </summary>
    public static class WebBrowserHelper
    {
        /// <summary>
        /// Drops the cached copy of a page, so that the next visit loads it from the server.
        /// </summary>
        public static void DeleteUrlCacheEntry(string url)
        {
            throw new NotImplementedException("issue 14");
        }
    }
}
