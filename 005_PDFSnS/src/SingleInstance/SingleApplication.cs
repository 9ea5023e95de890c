using System;
using System.IO;
using System.Windows.Forms;
using PDFSnS;

namespace SingleInstance
{
    /// <summary>
    /// One running instance of the program per user. The first start holds a lock on a file in the
    /// temp folder for as long as it runs, and writes its main window's handle into that file once
    /// the window exists; a later start finds the lock taken and reads the handle from the file.
    /// </summary>
    public static class SingleApplication
    {
        /// <summary>
        /// The handle is written after the first bytes, which the lock covers.
        /// </summary>
        private const int HandleOffset = 8;

        /// <summary>
        /// Kept open, and so locked, until the process ends.
        /// </summary>
        private static FileStream _lockFile;

        private static string LockFilePath
        {
            get { return Path.Combine(Path.GetTempPath(), CopyData.ChannelName + ".lock"); }
        }

        /// <summary>
        /// False when another instance of the program runs for this user.
        /// </summary>
        public static bool Run()
        {
            FileStream lockFile = new FileStream(LockFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                lockFile.Lock(0, HandleOffset);
            }
            catch (IOException)
            {
                lockFile.Close();
                return false;
            }
            _lockFile = lockFile;
            Application.Idle += PublishMainWindow;
            return true;
        }

        /// <summary>
        /// The main window handle of the instance that runs; zero while it has none yet.
        /// </summary>
        public static IntPtr GetCurrentInstanceWindowHandle()
        {
            using (FileStream lockFile = new FileStream(LockFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (lockFile.Length < HandleOffset + sizeof(long))
                    return IntPtr.Zero;
                lockFile.Position = HandleOffset;
                return new IntPtr(new BinaryReader(lockFile).ReadInt64());
            }
        }

        /// <summary>
        /// At the first idle moment after the main window is shown, its handle is written to the
        /// lock file, and the window starts taking the file names of later starts.
        /// </summary>
        private static void PublishMainWindow(object sender, EventArgs e)
        {
            // The first-launch dialogs open before the main window is shown: wait for the main window.
            Form mainWindow = null;
            foreach (Form form in Application.OpenForms)
                if (form is MainForm && form.Visible)
                    mainWindow = form;
            if (mainWindow == null)
                return;
            Application.Idle -= PublishMainWindow;

            _lockFile.Position = HandleOffset;
            BinaryWriter writer = new BinaryWriter(_lockFile);
            writer.Write(mainWindow.Handle.ToInt64());
            writer.Flush();

            CopyData.Listen(mainWindow);
        }
    }
}
