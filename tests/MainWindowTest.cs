using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PDFSnSBizRules;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The main program's window in the test process, on the data folder of the test class (the user's own
    /// is put aside meanwhile): its modal dialogs are answered from Application.Idle by the class's Answer,
    /// and the test waits by pumping Application.DoEvents.
    /// </summary>
    public abstract class MainWindowTest : IDisposable
    {
        protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        protected readonly string _data = PDFUtils.PDFSnSAppDataPath.Replace('\\', '/').TrimEnd('/');
        /// <summary>The test's files: a folder of the data folder (out of the temp folder, which the program
        /// takes for never-saved documents), or a full path.</summary>
        protected readonly string _dir;
        protected MainForm _window;
        protected readonly List<string> _dialogs = new List<string>();

        /// <summary>Makes the test's folder and starts the window, unless the test starts it itself.</summary>
        protected MainWindowTest(string dir, bool start = true)
        {
            _dir = Path.Combine(_data, dir);
            Directory.CreateDirectory(_dir);
            Application.Idle += Answer;
            if (start)
                Start(false);
        }

        public virtual void Dispose()
        {
            if (_window != null)
                _window.Close();
            Application.Idle -= Answer;
            Directory.Delete(_dir, true);
        }

        /// <summary>Answers the modal dialogs shown, as a user would.</summary>
        protected abstract void Answer(object sender, EventArgs e);

        /// <summary>Starts the program's window and waits until its start is done.</summary>
        protected void Start(bool firstLaunch)
        {
            Directory.CreateDirectory(Path.Combine(_data, "Configurations"));
            File.WriteAllText(Path.Combine(_data, "Configurations", "AppSettings.xml"),
                "<AppSettings><ShowAddTestCert>false</ShowAddTestCert><FirstLaunch>" + (firstLaunch ? "true" : "false") + "</FirstLaunch></AppSettings>");
            Prepare();
            _window = new MainForm(new StringBuilder());
            _window.PdfFiles = new string[0];
            _window.Show();
            WaitFor(() => _window.Visible && Started());
        }

        /// <summary>Readies the preferences before the start: as their first load in this process copied them
        /// (an earlier test may have removed them).</summary>
        protected virtual void Prepare()
        {
            string preferences = Path.Combine(_data, "Configurations", "PSSPreferences.xml");
            if (!File.Exists(preferences))
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSSPreferences.xml"), preferences);
        }

        /// <summary>Whether the window's start is done.</summary>
        protected virtual bool Started()
        {
            return MDIChildForm.LicenseValidated;
        }

        /// <summary>Waits up to a minute (a loaded machine is slow), pumping the window's messages.</summary>
        protected void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 1200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(condition(), string.Join("\n", _dialogs));
        }

        protected static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        /// <summary>Runs the window's event handler as its control does.</summary>
        protected void Call(string handler, object sender = null, EventArgs e = null)
        {
            Call(_window, handler, sender, e);
        }

        protected static void Call(object target, string handler, object sender = null, EventArgs e = null)
        {
            target.GetType().GetMethod(handler, Any).Invoke(target, new object[] { sender, e ?? EventArgs.Empty });
        }
    }
}
