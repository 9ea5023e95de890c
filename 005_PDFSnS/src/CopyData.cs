using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace PDFSnS
{
    /// <summary>
    /// Passes file names to another window through WM_COPYDATA, using a length-prefixed binary
    /// format that both ends share. Where WM_COPYDATA does not pass between processes (Mono on
    /// Unix), the same bytes go through a named pipe that the receiving window listens on, and
    /// reach its WndProc as a WM_COPYDATA message of its own process.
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

        /// <summary>
        /// The pipe of the instance that runs for this user.
        /// </summary>
        internal static string ChannelName
        {
            get { return PDFSnSUtils.ApplicationName + "." + Environment.UserName; }
        }

        private static bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix; }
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
                if (IsUnix)
                {
                    using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", ChannelName, PipeDirection.Out))
                    {
                        pipe.Connect(5000);
                        pipe.Write(bytes, 0, mySize);
                    }
                }
                else
                {
                    SendMessage(windowHandle, WM_COPYDATA, 0, ref cds);
                }
                Marshal.FreeCoTaskMem(pnt);
            }

            stream.Close();

            // Always returns false; the outcome of the send is not reported.
            return result;
        }
        /// <summary>
        /// Where the names come through the pipe, the window takes them on its own thread, one
        /// sender after the other, for as long as the program runs.
        /// </summary>
        internal static void Listen(Form window)
        {
            if (!IsUnix)
            {
                return;
            }
            Thread listener = new Thread(delegate()
            {
                while (true)
                {
                    using (NamedPipeServerStream pipe = new NamedPipeServerStream(ChannelName, PipeDirection.In))
                    {
                        pipe.WaitForConnection();
                        MemoryStream received = new MemoryStream();
                        pipe.CopyTo(received);
                        byte[] bytes = received.ToArray();
                        window.BeginInvoke((MethodInvoker)delegate { Deliver(window, bytes); });
                    }
                }
            });
            listener.IsBackground = true;
            listener.Start();
        }

        /// <summary>
        /// Hands the bytes to the window's WndProc as the WM_COPYDATA message that SendMessage
        /// would have delivered.
        /// </summary>
        private static void Deliver(Form window, byte[] bytes)
        {
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.cbData = bytes.Length;
            cds.lpData = Marshal.AllocCoTaskMem(bytes.Length);
            Marshal.Copy(bytes, 0, cds.lpData, bytes.Length);
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            Marshal.StructureToPtr(cds, lParam, false);

            Message m = Message.Create(window.Handle, WM_COPYDATA, IntPtr.Zero, lParam);
            window.WindowTarget.OnMessage(ref m);

            Marshal.FreeCoTaskMem(lParam);
            Marshal.FreeCoTaskMem(cds.lpData);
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
