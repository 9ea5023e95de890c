/*
 * Runs the handler program's entry point in-process on print-job .ini files in a temporary folder,
 * and checks what it reports to a manager waiting on the named pipe or, when none is listening,
 * which manager executable it starts and with what. ConverterSettingsFile writes the converter
 * settings file and reloads the settings singleton before a run; on Dispose it puts back the
 * earlier file and clears the NLog configuration. CompileRecorder builds the executable that the
 * handler starts, and that executable only records its arguments.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.CSharp;
using PDFSnSBizRules;
using PSSManagerSDK.ColorpilotHandler;
using Xunit;

namespace PDFSnS.Tests
{
    /// <summary>
    /// AscConverter.xml as the programs read it: written before the settings are first read (they
    /// keep the path they found then), the earlier file put back afterwards; and the logging that
    /// the programs set up in code is switched off again, so that it writes no more files.
    /// </summary>
    internal sealed class ConverterSettingsFile : IDisposable
    {
        private readonly string _path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/AscConverter/AscConverter.xml";
        private readonly string _saved;

        /// <param name="entries">key, value, key, value, ...</param>
        public ConverterSettingsFile(params string[] entries)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            // A null _saved means that no file existed, so Dispose deletes the file instead of
            // restoring it.
            _saved = File.Exists(_path) ? File.ReadAllText(_path) : null;
            XElement options = new XElement("Options");
            // Entries are read in pairs, and an odd count throws at entries[i + 1]; ("SignPDF",
            // "1") writes an entry with key SignPDF and content 1.
            for (int i = 0; i < entries.Length; i += 2)
                options.Add(new XElement("entry", new XAttribute("key", entries[i]), entries[i + 1]));
            options.Save(_path);
            // Reloads the settings so that the singleton reads the file that was just written.
            AscConverterSettings.Instance.ReloadSettings();
        }

        /// <summary>A program that writes its arguments, one a line, into a new file beside itself.</summary>
        public static void CompileRecorder(string exe)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            // The compiled program writes its arguments, one per line, to a .args file with a GUID
            // name in its own directory, which the tests poll for; any compile error fails the
            // test.
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = exe },
                "class P { static void Main(string[] a) { System.IO.File.WriteAllLines(System.AppDomain.CurrentDomain.BaseDirectory + System.Guid.NewGuid() + \".args\", a); } }");
            Assert.False(built.Errors.HasErrors);
        }

        public void Dispose()
        {
            if (_saved == null) File.Delete(_path); else File.WriteAllText(_path, _saved);
            NLog.LogManager.Configuration = null;
        }
    }

    public class ColorpilotHandlerTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
        /// deletes it recursively.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "cph-" + Guid.NewGuid().ToString("N"));

        public ColorpilotHandlerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            NLog.LogManager.Configuration = null;
            Directory.Delete(_folder, true);
        }

        private static void RunMain(params string[] args)
        {
            // Calls the handler assembly's Main with the arguments array; PathManager is used only
            // to find that assembly.
            typeof(ColorpilotHandler.PathManager).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>A print job's .ini as the printer writes it, with its PDF.</summary>
        private string MakeJob(string documentName)
        {
            string pdf = TestPki.MakePdf(_folder);
            string ini = Path.Combine(_folder, "job.ini");
            // File0 points to the job's PDF, and Name is the document name from which the handler
            // derives the new file name.
            File.WriteAllLines(ini, new[] { "[PDF]", "Count=1", "File0=" + pdf, "[Document]", "Name=" + documentName, "UserName=tester", "Pages=1" });
            return ini;
        }

        [Fact]
        public void Main_RenamesThePdfAfterItsDocumentAndReportsItToTheWaitingManager()
        {
            string ini = MakeJob("Microsoft Word - Report.docx");
            PrintJobInfo received = null;
            Thread manager = new Thread(() => received = new NamedPipeWrapper().WaitForPrintingToFinish());
            manager.IsBackground = true;
            manager.Start();
            // The pause gives the listening thread time to open the pipe before Main runs and
            // looks for it.
            Thread.Sleep(500);

            RunMain(ini);

            Assert.True(manager.Join(10000));
            Assert.True(received.ConversionStatus);
            // "Microsoft Word - Report.docx" is expected to become Report.pdf in the same folder,
            // and the .ini is deleted once the job succeeds.
            Assert.Equal(Path.Combine(_folder, "Report.pdf"), received.PdfFilePath);
            Assert.True(File.Exists(received.PdfFilePath));
            Assert.False(File.Exists(ini));
        }

        [Fact]
        public void Main_FailedConversion_IsReportedToTheWaitingManager()
        {
            string ini = Path.Combine(_folder, "job.ini");
            // Count=0 lists no PDF, so the conversion must be reported as failed and the .ini
            // kept.
            File.WriteAllLines(ini, new[] { "[PDF]", "Count=0", "[Document]", "Name=Report.docx", "UserName=tester", "Pages=1" });
            PrintJobInfo received = null;
            Thread manager = new Thread(() => received = new NamedPipeWrapper().WaitForPrintingToFinish());
            manager.IsBackground = true;
            manager.Start();
            Thread.Sleep(500);

            RunMain(ini);

            bool reported = manager.Join(10000);
            if (!reported)
                new NamedPipeWrapper().SendConversionStateToManager(new PrintJobInfo());   // frees the pipe for the tests after this one
            Assert.True(reported);
            Assert.False(received.ConversionStatus);
            Assert.True(File.Exists(ini));
        }

        [Fact]
        public void Main_NoManagerListening_WritesTheFileStoreAndStartsTheManagerWithTheConfiguredCode()
        {
            RunMain(Path.Combine(_folder, "none.ini"));   // a job .ini that doesn't exist: nothing happens

            // A stand-in manager where the handler looks for it: it writes down its arguments.
            string bin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bin");
            ConverterSettingsFile.CompileRecorder(Path.Combine(bin, "PDFSnSManager.exe"));
            if (Directory.Exists(PDFUtils.PDFSnSAppDataPath + "Temp")) Directory.Delete(PDFUtils.PDFSnSAppDataPath + "Temp", true);   // as in a new user's data folder
            string name = "Printed-" + Guid.NewGuid().ToString("N");
            string expected = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), name + ".pdf");
            // The settings file wraps the whole try, so it is put back only after the finally
            // block has cleaned up.
            using (new ConverterSettingsFile("SignPDF", "1"))
            try
            {
                RunMain(MakeJob(name + ".docx"));

                // Polls for up to 600 × 100 ms, that is 60 s, for the .args file; the extra 200 ms
                // lets the recorder finish writing before the file is read.
                for (int i = 0; i < 600 && Directory.GetFiles(bin, "*.args").Length == 0; i++)
                    Thread.Sleep(100);
                Thread.Sleep(200);
                Assert.Equal(new[] { PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat", "2" }, File.ReadAllLines(Directory.GetFiles(bin, "*.args").Single()));
                // The file store is expected to hold "1" and the path of the PDF moved to My
                // Documents under the document's name.
                Assert.Equal(new[] { "1", expected }, File.ReadAllLines(PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat"));
                Assert.True(File.Exists(expected));
            }
            finally
            {
                // Removes the moved PDF, the file store and the Bin folder with the recorder, even
                // when an assertion fails.
                File.Delete(expected);
                File.Delete(PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat");
                Directory.Delete(bin, true);
            }
        }
    }
}
