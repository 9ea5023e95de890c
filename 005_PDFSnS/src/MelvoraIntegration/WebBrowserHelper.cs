using System;
using System.Runtime.InteropServices;

namespace PDFSnS.MelvoraIntegration
{
    /// <summary>
    /// Browser cache helpers of the collaboration browser.
    /// </summary>
    public static class WebBrowserHelper
    {
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool DeleteUrlCacheEntryW(string lpszUrlName);

        /// <summary>
        /// Drops the cached copy of a page, so that the next visit loads it from the server. Where
        /// there is no browser cache (no wininet, as under Mono) there is nothing to drop.
        /// </summary>
        public static void DeleteUrlCacheEntry(string url)
        {
            try
            {
                DeleteUrlCacheEntryW(url);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }
        }
    }
}
