/*
 * Prints Word, Excel, PowerPoint and other files so that a printer produces the output, and
 * reports success as a bool. The three Office methods each start their own Office application
 * through COM, open the file, print it and then close the file and quit the application. Other
 * file types are handed to the Windows shell's "printto" verb along with PrinterName, which the
 * static constructor reads from the converter settings before any method runs. Any exception is
 * logged and turned into a false return, so callers see only true or false.
 */
#region Reference

using System;
using System.Diagnostics;
using System.IO;
using NLog;
using Office = Microsoft.Office.Interop.Word;
using OfficeExcel = Microsoft.Office.Interop.Excel;
using OfficePowerPoint = Microsoft.Office.Interop.PowerPoint;
using PDFSnSBizRules;
#endregion

namespace PSSManager
{
    class PDFConverter
    {

        /// <summary>
        /// Class-level NLog logger; each conversion method writes to it when it catches an
        /// exception.
        /// </summary>
        private static Logger _logger;

        static PDFConverter()
        {
            _logger = NLog.LogManager.GetCurrentClassLogger();
            // Only convertMiscToPDF uses this printer name; the Office methods print to whichever
            // printer each application has active.
            PrinterName = AscConverterSettings.Instance["PrinterName"];
        }

        public static string PrinterName { get; set; }

        public static bool ConvertWordToPDF(string source)
        {
            
            bool flag = true;

            try
            {
                Office.Application app = new Office.ApplicationClass().Application;
                // Suppresses Word's dialogs, which would otherwise block this unattended process
                // while waiting for a user.
                app.DisplayAlerts = Office.WdAlertLevel.wdAlertsNone;

                object objSource = source;
                object objMissing = System.Type.Missing;
                object objOpenAsReadOnly = true;
                Office.Document doc = app.Documents.Open(
                                ref objSource, ref objMissing, ref objMissing,
                                ref objMissing, ref objMissing, ref objMissing,
                                ref objMissing, ref objMissing, ref objMissing,
                                ref objMissing, ref objMissing, ref objOpenAsReadOnly,
                                ref objMissing, ref objMissing, ref objMissing,
                                ref objMissing);

                object useBackground = true;
                // This one false value is passed both as Append and as PrintToFile, so the job
                // goes to the printer and not to a file.
                object pageType = false;
                app.ActiveDocument.PrintOut(ref useBackground,   // Background printing
                                             ref pageType,        // Append
                                             ref objMissing,      // Range
                                             ref objMissing,      // Output file name
                                             ref objMissing,      // page to print from
                                             ref objMissing,      // page to print to
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing,
                                             ref pageType,        // Print to file
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing,
                                             ref objMissing);
                             
                // Close the Word document, but leave the Word application open.
                doc.Close(ref objMissing, ref objMissing, ref objMissing);
                // Word is printing in the background, so this polls every 250 ms until its
                // spooling count reaches zero, with no timeout; quitting earlier could drop the
                // job.
                while (app.BackgroundPrintingStatus > 0) { System.Threading.Thread.Sleep(250); }

                app.Quit(ref objMissing, ref objMissing, ref objMissing);

            }
            catch (Exception ex)
            {
                flag = false;
                _logger.ErrorException("Word to PDF conversion failed.", ex);

            }
            return flag;
        }

        public static bool convertExcelToPDF(string source)
        {
            
            bool flag = true;
        
            try
            {
                // A new Excel instance is created for every call and is quit and released at the
                // end.
                OfficeExcel.Application app = new OfficeExcel.ApplicationClass();
                OfficeExcel.Workbook book = app.Workbooks.Open(source,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing);

                // Worksheets are indexed from 1, so only the first sheet is printed; any other
                // sheets in the workbook are skipped.
                OfficeExcel.Worksheet sheet = (OfficeExcel.Worksheet)book.Worksheets.get_Item(1);

                sheet.PrintOut(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                            System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                // Forces the runtime to collect and finalize leftover COM wrappers before the
                // explicit releases, so the Excel process is not held open by stray references.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(sheet);

                // Closes without saving (SaveChanges false), so printing leaves the source
                // workbook unchanged.
                book.Close(false, System.Type.Missing, System.Type.Missing);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(book);
                app.Quit();
                // Releases the sheet, then the workbook, then the application, the reverse of the
                // order in which they were obtained.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(app);

            }
            catch (Exception ex)
            {
                flag = false;
                _logger.ErrorException("Excel to PDF conversion failed.", ex);

            }
            return flag;
        }

        public static bool convertPowerPointToPDF(string srcFile)
        {
            
            bool flag = true;

            try
            {
                OfficePowerPoint.Presentation newPresentation = null;

                OfficePowerPoint.Application newPowerPoint = new OfficePowerPoint.ApplicationClass();
                OfficePowerPoint.Presentations newPresentations = newPowerPoint.Presentations;
                // Opens read-only, untitled and without a window, so no PowerPoint window appears
                // while printing.
                newPresentation = newPresentations.Open(srcFile,
                        Microsoft.Office.Core.MsoTriState.msoTrue, //readOnly
                        Microsoft.Office.Core.MsoTriState.msoTrue, //untitled
                        Microsoft.Office.Core.MsoTriState.msoFalse); //withwindow

                // A presentation with zero slides is not printed, yet it still counts as a success
                // and is closed.
                if (newPresentation.Slides.Count > 0)
                {
                    // Turning off background printing makes PrintOut return only after spooling
                    // ends, so Close and Quit below do not cut the job short.
                    newPresentation.PrintOptions.PrintInBackground = Microsoft.Office.Core.MsoTriState.msoFalse;
                    // Prints one copy of the full presentation, uncollated.
                    newPresentation.PrintOut(-1, -1, null, 1, Microsoft.Office.Core.MsoTriState.msoFalse);
                }
                newPresentation.Close();
                newPowerPoint.Quit();

            }
            catch (Exception ex)
            {
                flag = false;
                _logger.ErrorException("Powerpoint to PDF conversion failed.", ex);

            }
            return flag;
        }

        /// <summary>
        /// Returns true once the shell has started the handler registered for the file's "printto"
        /// verb; it does not wait for that process, so printing may still fail afterwards.
        /// </summary>
        public static bool convertMiscToPDF(string srcFile)
        {
            bool flag = true;

            try
            {

                Process p = new Process()
                {
                    StartInfo =
                    {
                        FileName = srcFile, 
                        UseShellExecute = true, 
                        Verb = "printto", 
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "\"" + PrinterName + "\"", 
                        WorkingDirectory = Path.GetDirectoryName(srcFile)
                    }
                };
                p.Start();
            }
            catch (Exception ex)
            {
                flag = false;
                _logger.ErrorException("Misc to PDF conversion failed.", ex);
            }
            return flag;
        }

    }
}
