/*
 * Handles the INI file that the converter passes on the command line after printing to PDF. It
 * reads the file through ColorpilotIniWrapper, fills a PrintJobInfo, and renames the PDF after the
 * source document. It then tries to report the result over a named pipe. If no listener takes it,
 * the PDF is copied to a name from PDFRenamingHelper, and the manager executable is started with a
 * store file plus an integer of operation flags read from settings. Logging is set up first
 * because every later step writes to the static logger.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ColorpilotHandler;
using PSSManagerSDK;
using PSSManagerSDK.ColorpilotHandler;
using PSSManagerSDK.Util;
using PDFSnSBizRules;
using NLog;

namespace ColorpilotHandler {
	static class Program {
		static Logger _logger;
		/// <summary>
		/// Builds the configuration once and replaces the global NLog configuration; the rule
		/// matches only the logger named "ColorpilotHandler" at Debug or above. On failure the
		/// message is shown and the exception is rethrown, which ends the process.
		/// </summary>
		private static void _initializeLogging() {
			if(_logger == null) {
				try {
					NLog.Config.LoggingConfiguration config = new NLog.Config.LoggingConfiguration();
					NLog.Targets.FileTarget logFile = new NLog.Targets.FileTarget();
					config.AddTarget("colorpilotFile", logFile);
					logFile.FileName = "${specialfolder:ApplicationData}/" + PDFUtils.CompanyName +
														 "/PDF Sign&Seal/Logs/PSSManager/PrinterHandler.log";
					logFile.Layout = "${longdate}> ${logger}> ${level} -> ${message}";

					NLog.Config.LoggingRule rule = new NLog.Config.LoggingRule("ColorpilotHandler", NLog.LogLevel.Debug, logFile);
					config.LoggingRules.Add(rule);
					NLog.LogManager.Configuration = config;
					_logger = NLog.LogManager.GetLogger("ColorpilotHandler");
				}
				catch(Exception exp) {
					MessageBox.Show(exp.Message);
					throw exp;
				}
			}
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] argv) {

			_initializeLogging();

			// Only the first argument counts, and only if it contains "ini" in any case anywhere,
			// e.g. "C:\Temp\job.INI"; otherwise, or if the file is missing, the program exits
			// quietly.
			if(argv.Length > 0 && argv[0].IndexOf("ini", StringComparison.OrdinalIgnoreCase) >= 0) {
				_logger.Info("main(): args " + string.Join(", ", argv));
				if(!File.Exists(argv[0])) {
					return;
				}
				informPSSManager(argv[0]);
			}
		}

		/// <summary>
		/// Every failure in this method is caught and logged, so the process exits normally even
		/// when parsing, copying or renaming fails.
		/// </summary>
		private static void informPSSManager(string iniPath) {

			_logger.Info("informPSSManager - iniPath: " + iniPath);

			try {

				ColorpilotIniWrapper iniWrapper = new ColorpilotIniWrapper(iniPath);

				PrintJobInfo response = new PrintJobInfo();
				// Success needs at least one listed PDF and a non-empty File0 entry; with PdfCount
				// 0 the wrapper never sets PdfFilePath, so it stays null.
				response.ConversionStatus = iniWrapper.PdfCount > 0 && !string.IsNullOrEmpty(iniWrapper.PdfFilePath);

				if(response.ConversionStatus) {
					response.PageCount = iniWrapper.PageCount;
					response.PdfFilePath = iniWrapper.PdfFilePath;
					response.SourceFileName = PDFRenamingHelper.RemoveOfficePrefixes(iniWrapper.SourceFileName);
					response.UserName = iniWrapper.UserName;
					_logger.Info("parsed vals: PageCt=" + response.PageCount);
					_logger.Info("pdfFile: " + response.PdfFilePath);
					_logger.Info("SourceFile: " + response.SourceFileName);
					_logger.Info("UserName: " + response.UserName);
				}

				NamedPipeWrapper pipeWrapper = new NamedPipeWrapper();

				// Renames the PDF after the source document before it is reported over the pipe or
				// handed to the manager. With a failed conversion the path is null, so this is skipped.
				if(response.ConversionStatus) {
					_applyDefaultNameSettings(response);
				}

				_logger.Info("after def name settings, PdfFile: " + response.PdfFilePath);

				// A false return is taken to mean nobody is listening, i.e. a plain File->Print,
				// so the PDF is copied to the configured name and handed to the manager instead.
				if(!pipeWrapper.SendConversionStateToManager(response)) {
					_logger.Info("No pipe listening, this means call is from File->Print");
					if(response.ConversionStatus && _applyFilePrintNameSettings(response)) {
						_logger.Info("After FilePrint Name settings: PdfFile: " + response.PdfFilePath);
						_sendFileToPSSManager(response);
						_logger.Info("PSS Manager called with converted PDF file.");	
					}
				}
				else {
					_logger.Info("Successfully transmitted converted PDF info via pipe.");
				}

				// The INI file is kept after a failed conversion and is deleted only when the
				// steps above finish without throwing.
				if(response.ConversionStatus) {
					File.Delete(iniPath);
					_logger.Info("Deleting ini file");
				}
			}
			catch(Exception e) {

				_logger.Error("Error while informing Manager. " + e.Message + Environment.NewLine + e.StackTrace);

			}
		}

		private static void _sendFileToPSSManager(PrintJobInfo resp) {
			_logger.Info("_sendFileToPSSManager() - creating filestore file");
			try {
				_populateFileStoreForPDFManager(resp.PdfFilePath);
				// Must match the path written by _populateFileStoreForPDFManager; that method's
				// return value is ignored, so the manager still starts if writing the file failed.
				string storeFile = PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat";
				AscConverterSettings settings = AscConverterSettings.Instance;
				bool openInPss = settings.GetBooleanValue("OpenInPSS");
				bool signPDF = settings.GetBooleanValue("SignPDF");
				bool sealPDF = settings.GetBooleanValue("SealPDF");
				bool emailPDF = settings.GetBooleanValue("EmailPDF");
				bool addBlankField = settings.GetBooleanValue("AddBlankFields");


				// ToInt32 packs the eight flags into the single integer passed as the second
				// argument; the first and the last two flags are always false here.
				PSSOperationCodes codes = new PSSOperationCodes(false, signPDF, sealPDF, openInPss, emailPDF, addBlankField, false, false);

				_logger.Debug("SignPDF: " + signPDF);
				_logger.Debug("SealPDF: " + sealPDF);
				_logger.Debug("OpenPDF: " + openInPss);
				_logger.Debug("EmailPDF: " + emailPDF);
				_logger.Debug("AddBlankField: " + addBlankField);

				int exeArg = codes.ToInt32();
				string pssManagerPath = PathManager.GetPSSManagerPath();
				_logger.Info("Calling PDFSnSManager @: " + pssManagerPath);
				System.Diagnostics.ProcessStartInfo pssManagerInfo = new System.Diagnostics.ProcessStartInfo();
				pssManagerInfo.FileName = pssManagerPath;
				// The store path is quoted so that spaces in the application data folder survive
				// as one argument.
				pssManagerInfo.Arguments = string.Format("\"{0}\" {1}", storeFile, exeArg);
				_logger.Info(" ---- With params: " + pssManagerInfo.Arguments);
				System.Diagnostics.Process.Start(pssManagerInfo);
			}
			catch(Exception exp) {
				_logger.DebugException("Exception while sending file to PSSManager.", exp);
			}
		}

		private static bool _populateFileStoreForPDFManager(string fileName) {
			try {
				// Create the file which will contain the path to the PDF file in the FileStore folder.
				// Use for PDF Manager to load the PDF.
				string storePath = PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat";

				_logger.Debug("_populateFileStoreForPdfManager() - storepath: " + storePath);
				// CreateDirectory has no effect when Temp already exists.
				Directory.CreateDirectory(PDFUtils.PDFSnSAppDataPath + "Temp");

				StreamWriter writer = new StreamWriter(storePath);
				try {
					// File format read by the manager: first line the count of paths, here always
					// 1, then the PDF path.
					writer.WriteLine("1");
					writer.WriteLine(fileName);
				}
				finally {
					writer.Close();
				}
			}
			catch(Exception exp) {
				_logger.DebugException("Exception while populating filestore for manager." + exp.Message + Environment.NewLine + exp.StackTrace, exp);

				return false;
			}
			return true;
		}

		private static bool _applyFilePrintNameSettings(PrintJobInfo resp) {
			// This fallback, e.g. "Report.docx" to "Report.pdf", is used only for the folder in
			// the access message if GetPDFFileName throws.
			string nameToApply = Path.ChangeExtension(resp.SourceFileName, "pdf");
			try {
				nameToApply = PDFRenamingHelper.GetPDFFileName(Path.GetDirectoryName(resp.SourceFileName), Path.GetFileNameWithoutExtension(resp.SourceFileName), resp.UserName);

				// An empty name from the helper returns false, so the manager is not launched.
				if(string.IsNullOrEmpty(nameToApply)) {
					return false;
				}

				// This overwrites any existing target. Only UnauthorizedAccessException is caught
				// here; other errors reach informPSSManager's catch, which skips both the launch
				// and the INI deletion.
				File.Copy(resp.PdfFilePath, nameToApply, true);
				
			}
			catch (UnauthorizedAccessException) {
				string modifiedMsg = PDFSnS.PSSLanguageManager.Instance["CALNENEX_UNAUTH_ACCESS"];
				modifiedMsg = string.IsNullOrEmpty(modifiedMsg) ? "You do not have the required priviliges on '%path%' - select another location in the 'Printer > Preferences > Additional > Additional Properties' where you have privileges to save files." : modifiedMsg;


				// The %path% placeholder becomes the target folder, whether the text comes from
				// the language table or from the built-in default.
				modifiedMsg = modifiedMsg.Replace("%path%", Path.GetDirectoryName(nameToApply));
				MessageBox.Show(modifiedMsg, "PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			// If deleting the original fails, the error is only logged and true is still returned,
			// but PdfFilePath keeps the old path because the assignment comes after Delete.
			try {
				File.Delete(resp.PdfFilePath);
				resp.PdfFilePath = nameToApply;	
			}
			catch(Exception exp) {
				_logger.Error("Error in _applyFilePrintNameSettings.\n" + exp.Message + Environment.NewLine + exp.StackTrace);
			}
			return true;

		}

		private static void _applyDefaultNameSettings(PrintJobInfo resp) {
			// Keeps the converter's output folder but takes the name from the source document,
			// e.g. "C:\Out\job123.pdf" with source "Report.docx" becomes "C:\Out\Report.pdf",
			// overwriting any file already there.
			string nameToApply = Path.Combine(Path.GetDirectoryName(resp.PdfFilePath), Path.ChangeExtension(resp.SourceFileName, "pdf"));
			File.Copy(resp.PdfFilePath, nameToApply, true);
			File.Delete(resp.PdfFilePath);
			resp.PdfFilePath = nameToApply;
		}
	}
}
