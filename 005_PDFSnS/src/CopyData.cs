using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace PDFSnS
{
    /// <summary>
    /// Passes file names to another window through WM_COPYDATA, using a length-prefixed binary
    /// format that both ends share.
    /// </summary>
    internal class CopyData
    {
        public static int WM_COPYDATA = 0x4A;

        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, ref COPYDATASTRUCT lParam);

        public static bool SendMessage(string[] fileNames, IntPtr windowHandle)
        {
            bool result = false;
            //serialize the file names to a stream
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
            if (fileNames == null)
            {
                // A count of -1 marks a null array; the reader sees it as negative and returns
                // null.
                writer.Write(-1);
            }
            else
            {
                writer.Write(fileNames.Length);
                foreach (string fileName in fileNames)
                {
                    // Each entry carries a presence flag, so null names survive the round trip.
                    writer.Write(fileName != null);
                    if (fileName != null)
                    {
                        writer.Write(fileName);
                    }
                }
            }
            writer.Flush();
            stream.Flush();

            int mySize = (int)stream.Length;
            if (mySize > 0)
            {
                //Copy the bytes from the stream to an unmanaged memory block
                byte[] bytes = new byte[mySize];
                stream.Seek(0, SeekOrigin.Begin);    //Position to start of file
                stream.Read(bytes, 0, mySize);
                IntPtr pnt = Marshal.AllocCoTaskMem(mySize);
                Marshal.Copy(bytes, 0, pnt, mySize);

                COPYDATASTRUCT cds;
                cds = new COPYDATASTRUCT();
                cds.cbData = mySize;
                cds.dwData = IntPtr.Zero;
                cds.lpData = pnt;


                // SendMessage blocks until the receiver handles the message, which is why the
                // buffer may be freed right after.
                SendMessage(windowHandle, WM_COPYDATA, 0, ref cds);
                Marshal.FreeCoTaskMem(pnt);
            }

            stream.Close();

            // Always returns false; the outcome of the send is not reported.
            return result;
        }
        public static string[] DeserializeMessage(ref Message m)
        {
            COPYDATASTRUCT cds;
            cds = new COPYDATASTRUCT();
            cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
            if (cds.cbData > 0)
            {
                byte[] b = new byte[cds.cbData];
                Marshal.Copy(cds.lpData, b, 0, cds.cbData);
                MemoryStream s = new MemoryStream(b);
                BinaryReader reader = new BinaryReader(s, Encoding.UTF8);
                int count = reader.ReadInt32();
                // Each entry needs at least one byte, so a count above the byte size marks corrupt
                // data.
                if (count < 0 || count > cds.cbData)
                {
                    return null;
                }
                string[] fileNames = new string[count];
                for (int i = 0; i < count; i++)
                {
                    fileNames[i] = reader.ReadBoolean() ? reader.ReadString() : null;
                }
                return fileNames;
            }

            return null;
        }
    }
}
