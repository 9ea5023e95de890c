/*
 * Office add-in for Word, Excel or PowerPoint that adds ribbon controls for producing a PDF
 * through a configured printer. OnConnection records which host it runs in and copies option flags
 * from the shared AscConverterSettings into static fields, which the ribbon checkbox callbacks
 * then read and flip. The Go button writes those flags back to the settings file and prints the
 * active document, sheet or presentation to the printer named in the settings; the create button
 * prints without saving first. The settings buttons launch an external properties program found
 * through PathManager, and PictureConverter turns embedded images into the picture type the ribbon
 * expects.
 */
using Extensibility;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using NLog;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using PDFSnSBizRules;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using NLog.Targets;
using NLog.Config;

namespace PSSOfficeAddin
{
    [ComVisible(true)]
    [GuidAttribute("F050C7AA-67B2-455C-BB6A-5DEC51E53E92"), ProgId("PSSOfficeAddin.Connect")]
    public class Connect : Extensibility.IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// Set by ribbonLoaded; ChkPDFCreationOptions_Click needs it to refresh the twin checkbox,
        /// so the ribbon's load callback must run before any checkbox click.
        /// </summary>
        private Microsoft.Office.Core.IRibbonUI myRibbon = null;
        /// <summary>
        /// Static option flags shared by every Connect instance; each backs a pair of ribbon
        /// checkboxes and maps to a settings key stored as "1" or "0".
        /// </summary>
        private static bool _createPdf = false;
        private static bool _signPdf = false;
        private static bool _sealPdf = false;
        private static bool _emailPdf = false;
        private static bool _openPdf = false;
        private static bool _addBlankFields = false;
        /// <summary>
        /// Printer name read from the PrinterName setting; all three print paths send their output
        /// to it.
        /// </summary>
        private static string _ourPrinterName = null;

        /// <summary>
        /// At most one of the three host fields is non-null after OnConnection, and
        /// PrintActiveDocument picks its branch by that.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application wordApp;
        private Microsoft.Office.Interop.Excel.Application excelApp;
        private Microsoft.Office.Interop.PowerPoint.Application pptApp;
        private object addInInstance;

        private Logger _logger;

        #region constructor
        public Connect()
        {
            // Runs before any other member so _logger exists for OnConnection and the ribbon
            // callbacks.
            InitNLoger();
        }

        private void InitNLoger()
        {
            LoggingConfiguration _config = new LoggingConfiguration();
            // file target
            FileTarget fileTarget = new FileTarget();
            _config.AddTarget("file", fileTarget);

            fileTarget.FileName = "${specialfolder:ApplicationData}/Dallanix/PDF Sign&Seal/Logs/OfficeAddin.log";
            fileTarget.Layout = "${longdate}> ${logger}> ${level} >>>>> ${message}";
            // Archives roll over daily, numbered by date and sequence, with three archived files
            // kept.
            fileTarget.ArchiveFileName = "${specialfolder:ApplicationData}/Dallanix/PDF Sign&Seal/Logs/OfficeAddin{#}.log";
            fileTarget.ArchiveEvery = NLog.Targets.FileArchivePeriod.Day;
            fileTarget.ArchiveNumbering = NLog.Targets.ArchiveNumberingMode.DateAndSequence;
            fileTarget.MaxArchiveFiles = 3;
            LoggingRule rule2 = new LoggingRule("*", LogLevel.Debug, fileTarget);
            _config.LoggingRules.Add(rule2);
            // Replaces the process-wide NLog configuration; creating AscConverterSettings later
            // assigns its own configuration over this one.
            NLog.LogManager.Configuration = _config;
            _logger = LogManager.GetLogger("AscOfficeAddin");
        } 
        #endregion

        private void LoadAscConverterSettings()
        {
            _logger.Info("LoadAscConverterSettings()");
            // Any failure, including one from reading the XML, is logged and leaves the flags at
            // their earlier values.
            try
            {
                _logger.Info("creating configs objects");
                AscConverterSettings settings = AscConverterSettings.Instance;
                // Each flag is true only when its stored value parses to a number above zero, such
                // as "1".
                _createPdf = settings.GetBooleanValue("CreatePDF");
                _signPdf = settings.GetBooleanValue("SignPDF");
                _sealPdf = settings.GetBooleanValue("SealPDF");
                _emailPdf = settings.GetBooleanValue("EmailPDF");
                _openPdf = settings.GetBooleanValue("OpenInPSS");
                _addBlankFields = settings.GetBooleanValue("AddBlankFields");
                // Unlike the flags, the printer name is taken as-is; a missing key gives an empty
                // string.
                _ourPrinterName = settings["PrinterName"];
             
            }
            catch (Exception ex)
            {
                _logger.ErrorException("Cannot Load AscConverter settings.", ex);
            }
        }

        public void SaveAscConverterSettings()
        {
            _logger.Debug("SaveAscConverterSettings called");
            AscConverterSettings settings = AscConverterSettings.Instance;
            // Reloading first picks up the file's current contents, so keys other than the six
            // flags, such as PrinterName, are written back as read.
            settings.ReloadSettings();
            settings["CreatePDF"] = _createPdf ? "1" : "0";
            settings["SignPDF"] = _signPdf ? "1" : "0";
            settings["SealPDF"] = _sealPdf ? "1" : "0";
            settings["EmailPDF"] = _emailPdf ? "1" : "0";
            settings["OpenInPSS"] = _openPdf ? "1" : "0";
            settings["AddBlankFields"] = _addBlankFields ? "1" : "0";
            // Errors from reloading or saving are not caught here and reach the calling ribbon
            // handler.
            settings.SaveSettings();
        }

        #region IDTExtensibility2 Members

        public void OnConnection(object application,
            ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // If the host is none of the three types, the host fields keep their earlier values;
            // on a fresh instance all stay null and printing does nothing.
            if (application is Microsoft.Office.Interop.Word.Application)
            {
                wordApp = (Microsoft.Office.Interop.Word.Application)application;
                excelApp = null;
                pptApp = null;
                _logger.Debug("Connect() - Application is Word.");
            }
            else if (application is Microsoft.Office.Interop.Excel.Application)
            {
                excelApp = (Microsoft.Office.Interop.Excel.Application)application;
                wordApp = null;
                pptApp = null;
                _logger.Debug("Connect() - Application is Excel.");
            }
            else if (application is Microsoft.Office.Interop.PowerPoint.Application)
            {
                pptApp = (Microsoft.Office.Interop.PowerPoint.Application)application;
                wordApp = null;
                excelApp = null;
                _logger.Debug("Connect() - Application is PPT.");
            }
            addInInstance = addInInst;
            // Loading happens before the override on the next line, so the stored CreatePDF value
            // is always replaced by true at connection.
            LoadAscConverterSettings();
            _createPdf = true; //select it at load time.
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        #endregion


        #region IRibbonExtensibility Members

        /// <summary>
        /// The same ribbon XML is returned for every RibbonID; the callback names in it must match
        /// the public method names here, because Office invokes them by name.
        /// </summary>
        public string GetCustomUI(string RibbonID)
        {
            return RibbonRnD.Properties.Resources.RibbonUIXml;
        }

        public void ribbonLoaded(IRibbonUI ribbon)
        {
            this.myRibbon = ribbon;
        }


        public stdole.IPictureDisp GetImage(string imageName)
        {
            // Both settings buttons share one icon, and any id not listed falls to the disabled
            // play icon.
            switch (imageName)
            {
                case "BtnCreatePDF":
                    {
                        return PictureConverter.ImageToPictureDisp(RibbonRnD.Properties.Resources.exportPDF);
                    }
                case "BtnSettings":
                case "TabPSSBtnSettings":
                    {
                        return PictureConverter.ImageToPictureDisp(RibbonRnD.Properties.Resources.settings_32x32);
                    }
                case "TabPSSBtnGo":
                    {
                        return PictureConverter.ImageToPictureDisp(RibbonRnD.Properties.Resources.Play_icon);
                    }
                default:
                    {
                        return PictureConverter.ImageToPictureDisp(RibbonRnD.Properties.Resources.Play_Disabled_icon);
                    }
            }
        }

        public void BtnCreatePDF_Click(IRibbonControl control)
        {
            _logger.Debug(control.Id + " button is clicked");
            // Prints with whatever the settings file already holds, because this path does not
            // save the checkbox flags first.
            PrintActiveDocument();
        }

        public void BtnSettings_Click(IRibbonControl control)
        {
            ShowPrinterPropertiesDialog("/MODEL");
        }

        private void ShowPrinterPropertiesDialog(string commandlineArgs)
        {
            // An empty result covers both a missing printer-name setting and a missing registry
            // entry.
            string pssInstallFolder = PathManager.GetCalneNexInstallDirectory(_logger);
            if (String.IsNullOrEmpty(pssInstallFolder))
            {
                MessageBox.Show("Please make sure that PDF Sign&Seal Make is installed on this machine.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string pssPropFile = Path.Combine(pssInstallFolder, "pssmui2.exe");
            // properties.exe is chosen when pssmui2.exe is absent from the install folder.
            if (!File.Exists(pssPropFile)) { pssPropFile = Path.Combine(pssInstallFolder, "properties.exe"); }
            ProcessStartInfo printingProp = new ProcessStartInfo(pssPropFile, commandlineArgs);
            // Shell execution starts the program as a separate process, and this method returns
            // without waiting for it.
            printingProp.UseShellExecute = true;
            Process.Start(printingProp);
        }

        public void TabPSSBtnGo_Click(IRibbonControl control)
        {
            _logger.Debug(control.Id + " button is clicked");
            // The flags are written to the settings file before the print job is sent.
            SaveAscConverterSettings();
            PrintActiveDocument();
        }

        private void PrintActiveDocument()
        {
            _logger.Debug("PrintActiveDocument called");
            Object oTrue = true;
            Object oFalse = false;
            Object oMissing = Type.Missing;
            if (wordApp != null)
            {
                Object start = "1";
                Object end = "1";
                Object range = WdPrintOutRange.wdPrintAllDocument;
                Object item = WdPrintOutItem.wdPrintDocumentContent;
                Object pages = WdPrintOutPages.wdPrintAllPages;
                _logger.Debug("its a word app print the doc");
                try
                {
                    // Word's active printer is switched for this job and set to an empty string
                    // afterwards.
                    wordApp.ActivePrinter = _ourPrinterName;
                    Document doc =  wordApp.ActiveDocument;
                    // By position the arguments are Background true, Append false, Range all, Item
                    // content, Copies start ("1"), Pages end ("1"), PageType pages, PrintToFile
                    // false, Collate true and ManualDuplexPrint false; the rest are omitted.
                    doc.PrintOut(ref oTrue, ref oFalse, ref range, ref oMissing, ref oMissing, ref oMissing, ref item, ref start, ref end, ref pages, ref oFalse, ref oTrue, ref oMissing, ref oFalse, ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                    wordApp.ActivePrinter = ""; //reset it back to default.
                }
                catch (Exception ex)
                {
                    // Only the Word branch catches errors, and it shows them to the user rather
                    // than logging them.
                    MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
                }
            }
            else if (pptApp != null)
            {
                _logger.Debug("Printing from Powerpoint.");
                Microsoft.Office.Interop.PowerPoint.Presentation presentation = pptApp.ActivePresentation;
                // An empty presentation is skipped, leaving only a log line.
                if (presentation.Slides.Count > 0)
                {
                    _logger.Debug("Active presentation name: " + presentation.Name);
                    // Turning off background printing makes PrintOut finish before it returns.
                    presentation.PrintOptions.PrintInBackground = MsoTriState.msoFalse;
                    presentation.PrintOptions.ActivePrinter = _ourPrinterName;
                    _logger.Debug("PrinterName: " + presentation.PrintOptions.ActivePrinter);
                    _logger.Debug("slides count: " + presentation.Slides.Count);
                    // PrintToFile is passed as null, Copies as 1 and Collate as off.
                    presentation.PrintOut(-1, -1, null, 1, MsoTriState.msoFalse);
                }
                else
                {
                    _logger.Debug("no slides to print.");
                }

            }
            else if (excelApp != null)
            {
                _logger.Debug("Printing from Excel.");
                // Only the active sheet is printed, not the whole workbook; the cast expects the
                // active sheet to be a worksheet.
                Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)excelApp.ActiveWorkbook.ActiveSheet;
                _logger.Debug("Active WorkSheetName: " + ws.Name);
                _logger.Debug("activePrinter: " + _ourPrinterName);
                object outPrinterName = _ourPrinterName;
                object copies = "1";
                // By position: Copies "1", ActivePrinter the configured name, PrintToFile false
                // and Collate true; From, To, Preview and the output file name are omitted.
                ws.PrintOut(Type.Missing, Type.Missing, copies, Type.Missing, outPrinterName, oFalse, oTrue, Type.Missing);

            }
        }

        public bool DisableCreatePDFCheckBox(IRibbonControl control)
        {
            // Returns false for every control that asks.
            return false;
        }

        private string GetActiveDocumentPath()
        {
            // FullName of the active item in the connected host; empty when no host was
            // recognised.
            if (wordApp != null)
                return wordApp.ActiveDocument.FullName;
            else if (excelApp != null)
                return excelApp.ActiveWorkbook.FullName;
            else if (pptApp != null)
                return pptApp.ActivePresentation.FullName;
            return string.Empty;
        }

        public void TabPSSBtnSettings_Click(IRibbonControl control)
        {
            // Uses the same launcher as BtnSettings_Click with one more argument.
            ShowPrinterPropertiesDialog("/MODEL /HIDETAB:PDFCREATIONOPTIONS");
        }

        public void ChkPDFCreationOptions_Click(IRibbonControl control, Boolean pressed)
        {
            // Sync. Checkbox state changes button under Home tab with Printer >> Document Properties.
            string _controlIdMatch = "";
            // Each option has two checkboxes, "Chk..." and "TabHomeChk...", and a click sets the
            // shared flag and names the other one; for example ChkSignPDF pressed sets _signPdf
            // true and selects TabHomeChkSignPDF.
            switch (control.Id)
            {
                case "ChkCreatePDF":
                    _controlIdMatch = "TabHomeChkCreatePDF";
                    _createPdf = pressed;
                    break;
                case "TabHomeChkCreatePDF":
                    _controlIdMatch = "ChkCreatePDF";
                    _createPdf = pressed;
                    break;
                case "ChkSignPDF":
                    _controlIdMatch = "TabHomeChkSignPDF";
                    _signPdf = pressed;
                    break;
                case "TabHomeChkSignPDF":
                    _controlIdMatch = "ChkSignPDF";
                    _signPdf = pressed;
                    break;
                case "ChkSealPDF":
                    _controlIdMatch = "TabHomeChkSealPDF";
                    _sealPdf = pressed;
                    break;
                case "TabHomeChkSealPDF":
                    _controlIdMatch = "ChkSealPDF";
                    _sealPdf = pressed;
                    break;
                case "ChkEmailPDF":
                    _controlIdMatch = "TabHomeChkEmailPDF";
                    _emailPdf = pressed;
                    break;
                case "TabHomeChkEmailPDF":
                    _controlIdMatch = "ChkEmailPDF";
                    _emailPdf = pressed;
                    break;
                case "ChkOpenPDF":
                    _controlIdMatch = "TabHomeChkOpenPDF";
                    _openPdf = pressed;
                    break;
                case "TabHomeChkOpenPDF":
                    _controlIdMatch = "ChkOpenPDF";
                    _openPdf = pressed;
                    break;
                case "ChkAddBlankFields":
                    _controlIdMatch = "TabHomeChkAddBlankFields";
                    _addBlankFields = pressed;
                    break;
                case "TabHomeChkAddBlankFields":
                    _controlIdMatch = "ChkAddBlankFields";
                    _addBlankFields = pressed;
                    break;
            }
            // Invalidating makes Office call GetCheckboxPressedState for the twin so both show the
            // new flag; an unlisted id changes no flag and invalidates an empty id.
            myRibbon.InvalidateControl(_controlIdMatch);
        }

        public bool GetCheckboxPressedState(IRibbonControl control)
        {
            // Sync. Checkbox state changes both buttons simultaneously.
            switch (control.Id)
            {
                // Both ids of a pair return the same static flag, which keeps the two checkboxes
                // in step.
                case "ChkCreatePDF":
                case "TabHomeChkCreatePDF":
                    return _createPdf;
                case "ChkSignPDF":
                case "TabHomeChkSignPDF":
                    return _signPdf;
                case "ChkSealPDF":
                case "TabHomeChkSealPDF":
                    return _sealPdf;
                case "ChkEmailPDF":
                case "TabHomeChkEmailPDF":
                    return _emailPdf;
                case "ChkOpenPDF":
                case "TabHomeChkOpenPDF":
                    return _openPdf;
                case "ChkAddBlankFields":
                case "TabHomeChkAddBlankFields":
                    return _addBlankFields;
            }
            // Any other control reads as unchecked.
            return false;
        }
        #endregion
    }

    /// <summary>
    /// Subclassing AxHost gives access to its protected static picture conversion helpers; the
    /// private constructor keeps the class from being created outside, so it is used only through
    /// its static methods.
    /// </summary>
    internal class PictureConverter : AxHost
    {
        private PictureConverter() : base(String.Empty) { }

        public static stdole.IPictureDisp ImageToPictureDisp(System.Drawing.Image image)
        {
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }
        public static stdole.IPictureDisp IconToPictureDisp(System.Drawing.Icon icon)
        {
            // Icons are converted to a bitmap before the picture conversion.
            return ImageToPictureDisp(icon.ToBitmap());
        }
        public static System.Drawing.Image PictureDispToImage(stdole.IPictureDisp picture)
        {
            return GetPictureFromIPicture(picture);
        }
    }
}
