using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// The icon calls that turn a bitmap into a cursor with a hot spot. On Windows these were
    /// user32's GetIconInfo and CreateIconIndirect; this managed equivalent works on Mono too: the
    /// icon's bitmap is kept under a handle of its own, and the cursor is made from a cursor file
    /// written in memory with the hot spot.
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

        private static readonly Dictionary<IntPtr, Bitmap> _bitmaps = new Dictionary<IntPtr, Bitmap>();

        // The cursors made, kept so that their handles stay valid for the Cursors made from them.
        private static readonly List<Cursor> _cursors = new List<Cursor>();

        private static int _lastHandle;

        public static bool GetIconInfo(IntPtr hIcon, ref IconInfo iconInfo)
        {
            if (hIcon == IntPtr.Zero)
                return false;
            Bitmap bitmap;
            using (Icon icon = Icon.FromHandle(hIcon))
                bitmap = icon.ToBitmap();
            IntPtr handle = new IntPtr(++_lastHandle);
            _bitmaps[handle] = bitmap;
            iconInfo.fIcon = true;
            iconInfo.xHotspot = bitmap.Width / 2;
            iconInfo.yHotspot = bitmap.Height / 2;
            iconInfo.hbmColor = iconInfo.hbmMask = handle;
            return true;
        }

        public static IntPtr CreateIconIndirect(ref IconInfo iconInfo)
        {
            Bitmap bitmap;
            if (!_bitmaps.TryGetValue(iconInfo.hbmColor, out bitmap))
                return IntPtr.Zero;
            _bitmaps.Remove(iconInfo.hbmColor);
            Cursor cursor = new Cursor(new MemoryStream(ToCursorFile(bitmap, iconInfo.xHotspot, iconInfo.yHotspot)));
            bitmap.Dispose();
            _cursors.Add(cursor);
            return cursor.Handle;
        }

        /// <summary>
        /// A cursor file of one 32-bit image with its transparency mask.
        /// </summary>
        private static byte[] ToCursorFile(Bitmap bitmap, int xHotspot, int yHotspot)
        {
            int width = Math.Min(bitmap.Width, 256), height = Math.Min(bitmap.Height, 256);
            int maskRow = (width + 31) / 32 * 4;
            int imageSize = 40 + width * height * 4 + maskRow * height;
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write((short)0);
            writer.Write((short)2);
            writer.Write((short)1);
            writer.Write((byte)(width % 256));
            writer.Write((byte)(height % 256));
            writer.Write((short)0);
            writer.Write((short)xHotspot);
            writer.Write((short)yHotspot);
            writer.Write(imageSize);
            writer.Write(22);
            writer.Write(40);
            writer.Write(width);
            writer.Write(height * 2);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(0);
            writer.Write(imageSize - 40);
            writer.Write(0L);
            writer.Write(0L);
            for (int y = height - 1; y >= 0; y--)
                for (int x = 0; x < width; x++)
                    writer.Write(bitmap.GetPixel(x, y).ToArgb());
            for (int y = height - 1; y >= 0; y--)
            {
                byte[] row = new byte[maskRow];
                for (int x = 0; x < width; x++)
                    if (bitmap.GetPixel(x, y).A < 128)
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                writer.Write(row);
            }
            return stream.ToArray();
        }
    }
}
