/*
 * Post-processes converted PDFs by launching an external application, named in settings, once for
 * each document that has a PDF output. The wrapped operation runs first, so its PDFs exist before
 * any launch. Each exit after that raises the completion event with the matching state.
 */
using System;
using System.IO;
using System.Diagnostics;
using PSSManagerSDK;
using PDFSnSBizRules;

using PSSManager.View;
using NLog;


namespace PSSManager.Model
{
	public class ThirdPartyOperation : AbstractOperation
	{
		#region fields

		private DocumentStore _documentStore;
		private AbstractOperation _nextOperation;
		private IDocumentStoreView _view;
		private PSSOperationCodes _operations;
		private NLog.Logger _logger;

		#endregion

		#region constructors

		public ThirdPartyOperation(DocumentStore docStore, AbstractOperation nextOperation, IDocumentStoreView view, PSSOperationCodes operations)
		{
			_documentStore = docStore;
			_nextOperation = nextOperation;
			_view = view;
			_operations = operations;
			_logger = LogManager.GetCurrentClassLogger();
		}

		#endregion

		#region public overridden methods
		public override bool execute()
		{
			if (null != _nextOperation)
            {
		    	_nextOperation.execute();
            }

			try
			{
				CurrentOperationState = OperationStates.InProgress;
				_logger.Info("\nCalling 3rd Party Application for post processing.\n");
				string thirdPartyApp = AscConverterSettings.Instance["3rdPartyApplication"];
				String cmdlineargs = AscConverterSettings.Instance["3rdPartyAppCmdlineArgs"];
				// An empty application path aborts before any document is touched, with the reason
				// kept in ErrorDescription.
				if(thirdPartyApp.Length <= 0)
				{
					_logger.Error("\nNo 3rd Party application specified.\n");
					CurrentOperationState = OperationStates.Aborted;
					ErrorDescription = "No 3rd Party application specified";
					OnOperationCompletion(this);
					return false;
				}
				_logger.Info("\n3rdPartyApplication: " + thirdPartyApp);
				string workDir = Path.GetDirectoryName(thirdPartyApp);
				_logger.Info("\n3rdPart App Work dir: " + workDir);

				// Enumerates through DocumentStoreIterator, so only items with a PDF output get a
				// launch; failed conversions whose path was cleared are skipped.
				foreach (DocumentItem item in _documentStore)
				{
					// Example: args '/p %PDF%' with C:\out\a.pdf become /p "C:\out\a.pdf"; every
					// occurrence of %PDF% is replaced.
					string itemArgs = cmdlineargs.Replace("%PDF%", "\"" + item.PdfFilePath + "\"");

					_logger.Info("\n3rdPart Cmdline args: " + itemArgs);
					ProcessStartInfo thirdpartyInfo = new ProcessStartInfo {Arguments = itemArgs, FileName = thirdPartyApp, WorkingDirectory = workDir, Verb = "open", WindowStyle = ProcessWindowStyle.Normal };
					// Processes are started without waiting for them to exit, so Finished means
					// every launch was started, not that processing has ended.
					Process.Start(thirdpartyInfo);
					OnOperationStepCompletion(item);
				}
				
	
				CurrentOperationState = OperationStates.Finished;
				OnOperationCompletion(this);
				return true;
			}
			catch (Exception ex)
			{
				_logger.ErrorException("Delegation to third party application failed.", ex);
				CurrentOperationState = OperationStates.Aborted;
				ErrorDescription = ex.Message;
				OnOperationCompletion(this);
				return false;
			}

		}

		#endregion
	}
	
}
