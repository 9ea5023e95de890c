/*
 * Loads the Office add-in's Connect class against Word, Excel and PowerPoint application objects
 * and calls its ribbon callbacks directly. The constructor moves the user's AscConverter.xml
 * aside. In its place it writes a minimal file that names the test printer and sets SignPDF to 0,
 * then reloads the shared settings instance. One test checks the PDF and .ini file written to the
 * printer's Output folder under AppData. Another checks that checkbox pairs stay in step, are
 * saved by Go and are read back by a new connection. A third checks that the settings button
 * starts a program found through the registry, or shows an error. Dispose reverses each of these
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using iTextSharp.text.pdf;
using Microsoft.Office.Core;
using Microsoft.Win32;
using PDFSnSBizRules;
using PSSOfficeAddin;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace PDFSnS.Tests
{
    /// <summary>
    /// The Office add-in as a stand-in Office host loads it. The user's AscConverter.xml is backed
    /// up and restored; the test printer's output folder and registry key are removed.
    /// </summary>
    public class OfficeAddinTests : IDisposable
    {
        private const string Printer = "OfficeAddinTests Printer";
        private static readonly string AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private static readonly string SettingsPath = AppData + "\\AscConverter\\AscConverter.xml";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "office-" + Guid.NewGuid().ToString("N"));
        private readonly string _backup = SettingsPath + ".test-backup";
        /// <summary>
        /// Every PDF the tests expect is looked for in this folder, which is named after the
        /// printer.
        /// </summary>
        private readonly string _output = Path.Combine(AppData, Printer, "Output");

        public OfficeAddinTests()
        {
            Directory.CreateDirectory(_folder);
            // The AscConverter folder may not exist yet, and WriteAllText needs it.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(SettingsPath)));
            if (File.Exists(SettingsPath))
                File.Move(SettingsPath, _backup);
            File.WriteAllText(SettingsPath, "<Options><entry key=\"PrinterName\">" + Printer + "</entry><entry key=\"SignPDF\">0</entry></Options>");
            // AscConverterSettings.Instance is shared, so it must reload to see the file just
            // written.
            AscConverterSettings.Instance.ReloadSettings();
        }

        public void Dispose()
        {
            File.Delete(SettingsPath);
            if (File.Exists(_backup))
                File.Move(_backup, SettingsPath);
            // The settings are reloaded only if a restored file exists again.
            if (File.Exists(SettingsPath))
                AscConverterSettings.Instance.ReloadSettings();
            // With false as the second argument, a missing key does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\" + Printer, false);
            if (Directory.Exists(Path.Combine(AppData, Printer)))
                Directory.Delete(Path.Combine(AppData, Printer), true);
            Directory.Delete(_folder, true);
        }

        private static Connect Connect(object application)
        {
            Connect addIn = new Connect();
            // OnConnection takes this array by ref, so it must be a variable.
            Array custom = new object[0];
            addIn.OnConnection(application, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            return addIn;
        }

        private static IRibbonControl Control(string id)
        {
            return new RibbonControl(id);
        }

        [Theory]
        [InlineData("Word")]
        [InlineData("Excel")]
        [InlineData("PowerPoint")]
        public void CreatePDF_PrintsTheActiveDocumentToThePrinterNamedInTheSettings(string host)
        {
            string file = Path.Combine(_folder, "Report.txt");
            File.WriteAllText(file, "First slide\nSecond slide\n");
            object application;
            // application is assigned inside the constructor argument, so all three branches leave
            // it set for Connect below.
            if (host == "Word")
                new Word.Document((Word.Application)(application = new Word.Application()), file);
            else if (host == "Excel")
                new Excel.Workbook((Excel.Application)(application = new Excel.Application()), file, "Sheet1");
            else
                new PowerPoint.Presentation((PowerPoint.Application)(application = new PowerPoint.Application()), file);

            Connect(application).BtnCreatePDF_Click(Control("BtnCreatePDF"));

            string pdf = Path.Combine(_output, "Report.pdf");
            PdfReader reader = new PdfReader(pdf);
            // The text has two lines, yet exactly one page is expected.
            Assert.Equal(1, reader.NumberOfPages);
            reader.Close();
            // The .ini file lists the PDF's full path as File0.
            Assert.Contains("File0=" + pdf, File.ReadAllLines(Path.Combine(_output, "Report.ini")));
        }

        [Fact]
        public void OptionCheckBoxes_KeepTheirTwinsInStep_AreSavedByGo_AndReadBackAtConnection()
        {
            string[] options = { "CreatePDF", "SignPDF", "SealPDF", "EmailPDF", "OpenPDF", "AddBlankFields" };
            Word.Application word = new Word.Application();
            new Word.Document(word, Path.Combine(_folder, "Letter.txt"));
            Connect addIn = Connect(word);
            RibbonUI ribbon = new RibbonUI();
            addIn.ribbonLoaded(ribbon);

            foreach (string option in options)
            {
                // Checking a Chk box must invalidate its TabHome twin and make that twin report
                // pressed.
                addIn.ChkPDFCreationOptions_Click(Control("Chk" + option), true);
                Assert.Equal("TabHomeChk" + option, ribbon.Invalidated.Last());
                Assert.True(addIn.GetCheckboxPressedState(Control("TabHomeChk" + option)));
            }
            // Go saves the options and creates Letter.pdf in the output folder.
            addIn.TabPSSBtnGo_Click(Control("TabPSSBtnGo"));
            Assert.True(File.Exists(Path.Combine(_output, "Letter.pdf")));
            foreach (string option in options)
                addIn.ChkPDFCreationOptions_Click(Control("TabHomeChk" + option), false);

            // A new Office process loads the saved file.
            AscConverterSettings.Instance.ReloadSettings();
            Connect again = Connect(word);
            foreach (string option in options)
                Assert.True(again.GetCheckboxPressedState(Control("Chk" + option)), option);
            // The saved file also holds an OpenInPSS entry set to 1.
            Assert.Contains("<entry key=\"OpenInPSS\">1</entry>", File.ReadAllText(SettingsPath));
        }

        [Fact]
        public void SettingsButtons_StartThePrintersSettingsProgramWithModel_OrSayItIsNotInstalled()
        {
            Connect addIn = Connect(new Word.Application());
            List<string> messages = new List<string>();
            // Each modal dialog's title is recorded and the dialog is closed, so the click that
            // showed it can return.
            EventHandler answer = (sender, e) =>
            {
                foreach (Form dialog in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    messages.Add(dialog.Text);
                    dialog.Close();
                }
            };
            System.Windows.Forms.Application.Idle += answer;
            try
            {
                addIn.BtnSettings_Click(Control("BtnSettings"));
                // With no registry key for the printer, one dialog titled Error is expected.
                Assert.Equal("Error", Assert.Single(messages));

                // The stand-in settings program records its arguments.
                string program = Path.Combine(_folder, "pssmui2.exe");
                string args = Path.Combine(_folder, "args.txt");
                File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > \"" + args + "\"\n");
                Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
                // The key names client.exe in _folder. The add-in is expected to start pssmui2.exe
                // from that same folder.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\" + Printer))
                    key.SetValue("Client application", Path.Combine(_folder, "client.exe"));

                addIn.BtnSettings_Click(Control("BtnSettings"));
                // The program is started without waiting, so args.txt is polled for up to 60 s.
                for (int i = 0; i < 600 && !File.Exists(args); i++)
                    Thread.Sleep(100);
                Assert.Equal("/MODEL", File.ReadAllText(args).Trim());
                // A successful start adds no dialog, so only the earlier Error remains.
                Assert.Single(messages);
            }
            finally
            {
                System.Windows.Forms.Application.Idle -= answer;
            }
        }
    }
}
