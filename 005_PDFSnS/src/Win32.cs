using System;

namespace PDFSnS
{
    /// <summary>
    /// The icon calls that turn a bitmap into a cursor with a hot spot. Declared for its callers;
    /// issue 10 completes it.
    /// </summary>
    public static class Win32
    {
        public struct IconInfo
        {
            public bool fIcon;
            public int xHotspot;
            public int yHotspot;
            public IntPtr hbmMask;
            public IntPtr hbmColor;
        }

        public static bool GetIconInfo(IntPtr hIcon, ref IconInfo iconInfo)
        {
            throw new NotImplementedException("issue 10");
        }

        public static IntPtr CreateIconIndirect(ref IconInfo iconInfo)
        {
            throw new NotImplementedException("issue 10");
        }
    }
}
