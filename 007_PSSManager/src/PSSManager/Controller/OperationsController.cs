/*
 * Drives one run of the manager: it configures file logging once per process, builds the document
 * store and main form from either a list of paths or a file store file, and runs the form's
 * message loop until the form closes. When the form is first shown, a background worker builds a
 * two-stage chain and executes it. The chain is a conversion to PDF wrapped by a post-processor
 * chosen from settings. Whatever happens, the worker then asks the view to close if it is no
 * longer needed, and any thrown error is shown to the user when the worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using NLog.Targets;
using PDFSnS;
using PDFSnSBizRules;
using PSSManager.Model;
using PSSManager.View;
using PSSManagerSDK;

namespace PSSManager.Controller
{
	class OperationsController
	{
		#region private fields

		/// <summary>
		/// Set by start and read by the worker; it is the same store the form view is built on.
		/// </summary>
		private DocumentStore _store;
		private IDocumentStoreView _formView;
		private BackgroundWorker _backgroundWorker;
		private PSSOperationCodes _operations;
		/// <summary>
		/// Static, so only the first controller created in the process configures logging; later
		/// ones reuse this logger.
		/// </summary>
		private static Logger _logger;
		private bool _isShellSource;

		#endregion

		#region public properties

		public bool IsShellSource
		{
			get { return _isShellSource; }
		}

		#endregion

		#region constructors

		/// <summary>
		/// Logging must be ready before start, which logs unconditionally; a failure in the setup
		/// is shown and rethrown, so no controller is created.
		/// </summary>
		public OperationsController ()
		{
			_initLogging();
			_backgroundWorker = new BackgroundWorker();
			_backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
			_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
		}

		#endregion

		#region private methods

        private void _initLogging()
        {
            if (null == _logger) //no point in instantiating if the logger has already been instantiated
            {
                try
                {
                    //initialize logging
                    NLog.Config.LoggingConfiguration config = new LoggingConfiguration();
                    NLog.Targets.FileTarget fileTarget = new FileTarget();

                    config.AddTarget("controllerFile", fileTarget);
                    fileTarget.FileName = "${specialfolder:ApplicationData}/" +
                        PDFUtils.CompanyName + "/PDF Sign&Seal/Logs/PSSManager/PSSManager.log";
                    fileTarget.Layout = "${longdate}> ${logger}> ${level} -> ${message}";
                    LoggingRule rule = new LoggingRule("*", NLog.LogLevel.Debug, fileTarget);
                    config.LoggingRules.Add(rule);
                    // Replaces the whole NLog configuration for the process, so any targets
                    // configured earlier are dropped.
                    NLog.LogManager.Configuration = config;
                    _logger = LogManager.GetLogger("PSSManager");
                    PDFSnSLib.PDFSnSManager.InternalLogger = _logger;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    throw ex;
                }

            }
        }

		void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Error is set only when DoWork threw; by then DoWork's finally block has already
			// asked the view to close.
			if (null != e.Error)
			{
				_logger.Error("Background operation failed: " + e.Error);
				MessageBox.Show(e.Error.Message);
			}
		}

		void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			AbstractOperation operation;
			bool bPostProcessWithPSS;
			_logger.Info("bkgroundWorkerStart");
			try
			{

				operation = new ConvertToPDFOperation(_store, null, _formView, _isShellSource);
				operation.onOperationStepCompletion += (item) =>
				{
					// Runs on the worker thread, because the operation raises its events
					// synchronously from execute.
					_formView.update();
				};
				operation.onOperationCompletion += (thisOperation) =>
				{
					_logger.Info("ConvertToPDFOperation complete.");
				};

				// Selects the post-processor. ThirdPartyOperation executes the wrapped conversion
				// before its own work, so the PDFs exist before post-processing.
				bPostProcessWithPSS = AscConverterSettings.Instance.GetBooleanValue("PostProcessorPSS");

				if (bPostProcessWithPSS)
				{
					operation = new PSSOperation(_store, operation, _formView, _operations);
					_logger.Info("Post processor is PSS.");
				}
				else
				{
					operation = new ThirdPartyOperation(_store, operation, _formView, _operations);
					_logger.Info("Post processor is 3rd Party.");
				}

				// Attached to the outer operation only; the success decoration appears just when
				// it ends in Finished, so an aborted post-process leaves the form unchanged.
				operation.onOperationCompletion += (thisOperation) =>
				{
					if (thisOperation.CurrentOperationState == OperationStates.Finished)
					{
						_formView.changeDecorationFor(Occasion.FinishedSuccessfully);
						_logger.Info("Post operation finished.");
					}
				};
				operation.execute();
			}
			finally
			{
				if (null != _formView)
				{
					// Runs even when execute throws; the exception then reaches RunWorkerCompleted
					// as e.Error.
					_formView.closeIfNotNeeded();
					_logger.Info("Closing the main form if needed.");
				}
			}

		}

		#endregion

		#region public methods

		/// <summary>
		/// Entry point for an in-memory list of paths; the run is always marked as shell sourced,
		/// and the list is not checked for being empty.
		/// </summary>
		public void start(List<string> fileStoreFilePath, PSSOperationCodes operations) 
		{
			_logger.Info("operations: " + operations + ". IsShellSource: " + true);
			_operations = operations;
			_isShellSource = true;
			_store = new DocumentStore(fileStoreFilePath);
			_formView = new PSSManagerMainFormView(_store);
			// The worker starts once the form is shown, so it never sees a null or not yet shown view
			// (a view that is not visible counts as hidden, and closes). Application.Run blocks until
			// the form closes.
			(_formView as Form).Shown += delegate { _backgroundWorker.RunWorkerAsync(); };
			Application.EnableVisualStyles();
			Application.Run(_formView as Form);
			
		}

		/// <summary>
		/// Entry point for a file store file: a missing file, or one holding only whitespace, ends
		/// the call before any form is created.
		/// </summary>
		public void start(string fileStoreFilePath, PSSOperationCodes operations, bool bIsShellSource)
		{
			if (!File.Exists(fileStoreFilePath) || File.ReadAllText(fileStoreFilePath).Trim().Length <= 0)
			{
				_logger.Error("Invalid filestore.dat file. Manager exiting without any processing.");
				return;
			}

			_logger.Info("operations: " + operations + ". IsShellSource: " + bIsShellSource);
			_operations = operations;
			_isShellSource = bIsShellSource;
			_store = new DocumentStore(fileStoreFilePath);
			_formView = new PSSManagerMainFormView(_store);
			(_formView as Form).Shown += delegate { _backgroundWorker.RunWorkerAsync(); };
			Application.EnableVisualStyles();
			Application.Run(_formView as Form);
			
		}

		#endregion


	}
}
