/*
 * Converts each non-PDF document in a store by printing it to a configured printer and blocking
 * until the printing side reports the result. For each file it makes that printer the Windows
 * default for the duration of the print. It sends the print through an Office or a generic
 * converter chosen by extension, then moves the resulting PDF next to the source. Each item's
 * state and description record the outcome, and the view is refreshed as items change. Any next
 * operation given at construction is executed before conversion starts.
 */
using System;
using System.IO;
using System.Diagnostics;
using PDFSnS;
using PSSManager.View;
using System.Windows.Forms;
using PDFSnSBizRules;
using System.Drawing.Printing;
using PSSManagerSDK.Util;
using PSSManagerSDK.ColorpilotHandler;
using PDFSnSLib;
using NLog;
using NLog.Config;
using NLog.Targets;


namespace PSSManager.Model
{
	class ConvertToPDFOperation : AbstractOperation
	{
		#region private fields

		DocumentStore _documentStore;
		AbstractOperation _nextOperation;
		IDocumentStoreView _view;
		bool _isShellSource;
        PrintJobInfo _printJobInfo;

		Logger _logger = LogManager.GetCurrentClassLogger();

		                    
    
		#endregion

		#region constructors

		public ConvertToPDFOperation(DocumentStore docStore, AbstractOperation nextOperation, IDocumentStoreView view, bool isShellSource)
		{
			_documentStore = docStore;
			_nextOperation = nextOperation;
			_view = view;
			_isShellSource = isShellSource;
		}

		#endregion

		#region public methods

		public override bool execute()
		{
			if (null != _nextOperation)
				_nextOperation.execute();
			CurrentOperationState = OperationStates.InProgress;
			DocumentStoreNonPDFIterator it = (DocumentStoreNonPDFIterator) _documentStore.GetNonPDFEnumerator();
			_logger.Info("No of files to convert to PDF: " + it.Count);

			// With nothing to convert, the state becomes Finished but no completion event is
			// raised, so handlers attached to it are not called.
			if (it.Count <= 0)
			{
				CurrentOperationState = OperationStates.Finished;
				return true;
			}

			// Returning false here leaves the state at InProgress and raises no events.
			if (!CalneNexHelper.isOurPrinterInstalled())
			{
				MessageBox.Show("Printer not installed. Please make sure the printer is installed, then try again.");
				return false;
			}

			while(it.MoveNext())
			{
				DocumentItem item = it.Current as DocumentItem;
				// Items whose type has no printto verb are marked as errors and skipped without a
				// step event.
				if (!BatchPDFConverterForm.DoesFileSupportPrinttoVerb(item.OriginalPath))
				{
					_logger.Info(item.OriginalPath + " is not supported file type.");
					item.State = DocumentStates.Error;
					item.Description = "File not supported.";
					updateView();
					continue;
				}
				item.State = DocumentStates.InProgress;
				updateView();
				// A false result follows a failed wait, a refused or failed rename, missing
				// rights, or an exception; cleanup then deletes any PDF left at the item's
				// PdfFilePath.
				if (!ConvertToPDF(item))
				{
					_logger.Info("Conversion to PDF failed, so now cleaning up the mess.");
					_cleanUpFailedConverstion(item);
				}
				_view.update();
				OnOperationStepCompletion(item);
			}
			_logger.Info("Finishing convert to PDF operation.");
			OnOperationCompletion(this);
			return true;
		}

		private void _cleanUpFailedConverstion(DocumentItem item)
		{
			if (null == item)
				return;
			// Clearing the path also removes the item from the store's default enumeration, which
			// skips items without a PDF path.
			if(!string.IsNullOrEmpty(item.PdfFilePath) && File.Exists(item.PdfFilePath))
			{
				File.Delete(item.PdfFilePath);
				item.PdfFilePath = "";
			}
		}

		private bool ConvertToPDF(DocumentItem item)
		{
			bool bIsOfficeRequired = false;
			bool bErrorFree = true;
			string currentPrinter = null;

			try
			{
				String extension = Path.GetExtension(item.OriginalPath);

				bool bSuccess = false;

				// Returns the previous default only when it actually switched printers; the
				// finally block restores that value.
				currentPrinter = _setDefaultPrinter(AscConverterSettings.Instance["PrinterName"]);

				_logger.Info("Old default printer saved: " + currentPrinter);

				// Extensions are matched by substring, ignoring case, so the first test already
				// covers .docx and .RTF; for example .xlsm goes to Excel, .pptx to PowerPoint, and
				// .txt to the generic converter.
				if (extension.IndexOf("doc", StringComparison.OrdinalIgnoreCase) >= 0 || extension.IndexOf("docx", StringComparison.OrdinalIgnoreCase) >= 0 || extension.IndexOf("rtf", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					_logger.Info("Converting a MSWord file to PDF.");
					bSuccess = PDFConverter.ConvertWordToPDF(item.OriginalPath);
					// Set only once an Office print was sent, so the catch below can tell a
					// failure before that point, reported as Office being required, from a later
					// one.
					bIsOfficeRequired = bSuccess;
				}
				else if (extension.IndexOf("xls", StringComparison.OrdinalIgnoreCase) >= 0 || extension.IndexOf("xlsx", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					_logger.Info("Converting a MS Excel file to PDF.");
					bSuccess = PDFConverter.convertExcelToPDF(item.OriginalPath);
					bIsOfficeRequired = bSuccess;
				}
				else if (extension.IndexOf("ppt", StringComparison.OrdinalIgnoreCase) >= 0 || extension.IndexOf("pptx", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					_logger.Info("Converting a MS Powerpoint file to PDF.");
					bSuccess = PDFConverter.convertPowerPointToPDF(item.OriginalPath);
					bIsOfficeRequired = bSuccess;
				}
                else
                {
                    _logger.Info("Converting misc type of file to PDF '" + item.OriginalPath + "'");
                    bSuccess = PDFConverter.convertMiscToPDF(item.OriginalPath);
                }

				if (bSuccess)
				{
					_logger.Info("Print command sent successfully. Now waiting for reply.");

					string tempPdfPath;
					// Blocks until the printing side reports the result. A failed report marks
					// the item as an error.
					if (WaitForConversionToComplete(out tempPdfPath))
					{
						_logger.Info("...Received reply from printing process.");

						_logger.Info("Converted PDF file: " + tempPdfPath);

						item.PdfFilePath = tempPdfPath;
						item.Description = "Conversion Successful";
						item.State = DocumentStates.Success;
						bErrorFree = true;

						_logger.Info("Applying Shell name settings.");
						try
						{
							// False means the move to the final name was refused or failed;
							// PdfFilePath still points at the temporary PDF, which cleanup then
							// deletes.
							if (!_applyShellNameSettings(item))
							{
								item.State = DocumentStates.Error;
								item.Description = PSSLanguageManager.Instance["PPD_MSG_16"];
								bErrorFree = false;
								_logger.Info("User cancelled the naming.");
							}
						}
						catch (UnauthorizedAccessException ex)
						{
							item.State = DocumentStates.Error;
							item.Description = PSSLanguageManager.Instance["CALNENEX_UNAUTH_ACCESS"];
							// Falls back to built-in English text when the localized string is
							// empty; %path% is then replaced by the folder attached in
							// _applyShellNameSettings.
							item.Description = !string.IsNullOrEmpty(item.Description) ? item.Description : "You do not have the required priviliges on '%path%' - select another location in the 'Printer > Preferences > Additional > Additional Properties' where you have privileges to save files.";
							item.Description = item.Description.Replace("%path%", (string)ex.Data["path"]);
							bErrorFree = false;
							_logger.Error("User does not have required priviliges for destination location.");
						}
						_logger.Info("Pdf file after name settings: " + item.PdfFilePath);
					}
					else
					{
						item.Description = "Document conversion failed.";
						item.State = DocumentStates.Error;
						bErrorFree = false;
						_logger.Info(item.Description);
					}
				}
				else
				{
					item.Description = "Unable to send print for source document.";
					item.State = DocumentStates.Error;
					_logger.Info(item.Description);
				}
			}
			catch (Exception ex)
			{
				// For example, an exception while handling a .txt file, or before an Office print
				// is sent, produces the Office-required message.
				if (!bIsOfficeRequired)
				{
					item.Description = "Microsoft Office is required to convert this File";
				}
				else item.Description = "Document conversion failed.";

				bErrorFree = false;
				_logger.DebugException(item.Description, ex);
			}
			finally
			{
				if (!string.IsNullOrEmpty(currentPrinter))
				{
					_setDefaultPrinter(currentPrinter);
					_logger.Info("Reset old default printer: " + currentPrinter);

				}
			}

			return bErrorFree;
		}

		private bool _applyShellNameSettings(DocumentItem docItem)
		{
			// For example C:\Docs\report.docx becomes C:\Docs\report.pdf.
			string destinationDocPath = System.IO.Path.ChangeExtension(docItem.OriginalPath, "pdf");
			try
			{
				// The helper decides whether an existing file there may be replaced; on true the
				// temporary PDF is copied over it and then deleted.
				if (PDFRenamingHelper.IsOverwritingAllowed(destinationDocPath))
                {
                    System.IO.File.Copy(docItem.PdfFilePath, destinationDocPath, true);
					System.IO.File.Delete(docItem.PdfFilePath);
					docItem.PdfFilePath = destinationDocPath;
					return true;
				}
                
				return false;
			}
			catch (UnauthorizedAccessException ue)
			{
				// The folder rather than the file is attached, so the caller's message can name
				// the location to change.
				ue.Data.Add("path", Path.GetDirectoryName(destinationDocPath));
				throw ue;
			}
			catch (Exception e)
			{
				// Any other failure, including a failed delete after a successful copy, is logged
				// and reported as false.
				_logger.DebugException("Apply shell name settings failed." + e.Message, e);
				return false;
			}

		}

		private string _setDefaultPrinter(string newPrinter)
		{
			if (string.IsNullOrEmpty(newPrinter))
				return null;

			PrinterSettings settings = new PrinterSettings();
			// PrinterSettings starts on the current default printer; if its name already contains
			// the wanted name, nothing changes and null means nothing to restore. Example: default
			// 'Office Laser', wanted 'PDF Printer' switches and returns 'Office Laser'.
			if (settings.PrinterName.IndexOf(newPrinter) < 0)
			{
				string userDefaultPrinter = settings.PrinterName;

				PSSManagerSDK.Util.Win32.SetDefaultPrinter(newPrinter);
				return userDefaultPrinter;
			}
			else return null;
		}

		private bool WaitForConversionToComplete(out string convertedPdfPath)
		{
			convertedPdfPath = "";
			// WaitForPrintingToFinish blocks until a result arrives; the path is filled only when
			// the reported status is success and otherwise stays empty.
			NamedPipeWrapper wrapper = new NamedPipeWrapper();
            _printJobInfo = wrapper.WaitForPrintingToFinish();
            if (_printJobInfo.ConversionStatus)
            {
                convertedPdfPath = _printJobInfo.PdfFilePath;
            }
            return _printJobInfo.ConversionStatus;
		}

		private System.Diagnostics.Process GetProcessByName(string processname)
		{
			Process[] processes = System.Diagnostics.Process.GetProcessesByName(processname);
			if (processes.Length > 0)
				return processes[0];
			else
				return null;
		}

		private void updateView()
		{
			// Called from the background worker, so it reruns itself on the UI thread with a
			// synchronous Invoke; the view must be a PSSManagerMainFormView, or the cast yields
			// null and this throws.
			if ((_view as PSSManagerMainFormView).InvokeRequired)
			{
				MethodInvoker inv = delegate
				{
					updateView();
				};
				(_view as PSSManagerMainFormView).Invoke(inv);
			}
			else _view.update();
		}

        private void oneFileConverted(object convertedItem)
        {
            OnOperationStepCompletion(convertedItem);
        }

        private void conversionComplete()
        {
            OnOperationCompletion(this);
        }

		#endregion

        #region Public Methods

        /// <summary>
        /// ProcessStartInfo.Verbs lists the shell verbs registered for the file's extension; the
        /// file must exist and have a printto verb, matched ignoring case.
        /// </summary>
        public static bool IsFilePrintable(string filePath)
        {
            var p = new ProcessStartInfo(filePath);

            if (File.Exists(filePath))
            {
                foreach (string verb in p.Verbs)
                {
                    if (verb.Equals("printto", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
            
            return false;
        }

        #endregion
    }
}
