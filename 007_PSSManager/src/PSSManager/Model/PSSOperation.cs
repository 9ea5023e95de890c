/*
 * Runs the sign, seal, sign-and-seal, blank-field, file-sign/encrypt, open and email steps over
 * the documents of a DocumentStore, after first running any chained operation. execute validates
 * the license when primary operations are requested. It then either hands all original files to
 * one file-signing dialog and returns, or optionally stamps a blank signature field and walks the
 * store. In that walk the settings dialogs are set up through InitPreferences until one document
 * succeeds, and each document goes through manageProcess. manageProcess picks the output path,
 * dispatches to the sign, seal or sign-and-seal routine, then opens or emails the result. Instance
 * fields carry state between these calls: _sOutputPDF holds the current output path, _bIsSaveAs
 * whether a dialog chose its own location, and _errorDesc the last failure text. Item states reach
 * the view through updateView, which hops onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;

using PDFSnSBizRules;
using PDFSnSLib;
using System.Security.Cryptography.X509Certificates;
using PDFSnS.XML;
using PDFSnS;
using NLog;
using PSSManager.Model.Operations;
using PSSManager.View;
namespace PSSManager.Model
{
    /// <summary>
    /// A chained operation whose execute first runs the operation passed to the constructor, then
    /// does its own work. It reports completion through OnOperationCompletion from a finally block
    /// once its own work has started.
    /// </summary>
    internal class PSSOperation : AbstractOperation
    {
        /// <summary>
        /// Enumerated in two ways: the default enumerator yields items with PDF paths for signing
        /// and sealing, while GetOriginalFilesEnumerator yields the items whose OriginalPath feeds
        /// file signing and encryption.
        /// </summary>
        private DocumentStore _documentStore;
        /// <summary>
        /// May be null; when set it runs before this operation does anything, and its result is
        /// ignored.
        /// </summary>
        private AbstractOperation _nextOperation;
        private PSSManager.View.IDocumentStoreView _view;
        /// <summary>
        /// Flags choosing the steps to run; SignPDF and SealPDF together select the combined
        /// sign-and-seal path everywhere the flags are tested.
        /// </summary>
        private PSSManagerSDK.PSSOperationCodes _operations;
        /// <summary>
        /// Failure text written by the helpers just before they return false. manageProcess shows
        /// it in a message box, and _initializePSSForOperations stores it as the item description.
        /// </summary>
        private string _errorDesc;
        /// <summary>
        /// Copied from LicenseManagerWrapper; becomes policy.Signing.IsTrial for signing and
        /// sign-and-seal, but is not applied to the seal-only policy.
        /// </summary>
        private bool _bEvaluationLicense;
        /// <summary>
        /// When true, InitPreferences refuses every operation with the expired-trial message, so no
        /// document gets past initialization.
        /// </summary>
        private bool _bLicenseExpired;
        /// <summary>
        /// Passed unchanged into every policy and into CreateEmptySignatureField.
        /// </summary>
        private string _sVerificationID = "YOUR_VERIFICATION_ID";
        /// <summary>
        /// True when the last settings dialog closed with OverWrite off. It suppresses the postfix
        /// rename in the three routines, and for a single document lets manageProcess keep the
        /// dialog's chosen path.
        /// </summary>
        private bool _bIsSaveAs;
        /// <summary>
        /// Multi-document mode; the dialogs then skip their per-file checks and the
        /// postfix/default-directory logic runs per document.
        /// </summary>
        private bool _multiplePdfs;
        /// <summary>
        /// Output path of the document being processed. It is set by the dialogs, overwritten per
        /// document in manageProcess, possibly renamed by the postfix step, and read afterwards for
        /// open, email and delete-original decisions.
        /// </summary>
        private string _sOutputPDF;
        private Logger _logger;

        public PSSOperation (DocumentStore docStore, AbstractOperation nextOperation, PSSManager.View.IDocumentStoreView view, PSSManagerSDK.PSSOperationCodes operations)
        {
            _documentStore = docStore;
            _nextOperation = nextOperation;
            _view = view;
            _operations = operations;
            // Starts empty so that manageProcess treats it as "no chosen path" until a dialog sets
            // one.
            _sOutputPDF = "";
            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returns false on license failure, on file-operation failure, or when any exception
        /// reaches the catch, and true otherwise. Every return inside the try still runs the
        /// finally block and so raises OnOperationCompletion. The chained operation is called
        /// before the try, so an exception from it leaves this method without that notification.
        /// </summary>
        public override bool execute ()
        {
            if (_nextOperation != null)
            {
                // The chained operation runs to completion first; its boolean result does not stop
                // this one.
                _nextOperation.execute ();
            }
            try
            {
                // bSigningOrSealingOperation records whether primary operations were requested.
                // bVerifyLicense is later reused to mean "open or email requested".
                bool bSigningOrSealingOperation = true;
                bool bVerifyLicense = true;
                CurrentOperationState = OperationStates.InProgress;
                // More than one document switches the dialogs and the output naming into
                // multi-document mode; the iterator's Count is compared as a long, so 1 gives
                // false and 3 gives true.
                _multiplePdfs = ((DocumentStoreIterator)_documentStore.GetEnumerator ()).Count > 1L;
                // Reset per run so a save-as choice from an earlier run cannot redirect this run's
                // output.
                _bIsSaveAs = false;

                #region --- validate license ---

                // Only runs that include primary operations pay for license validation; open-only
                // or email-only runs skip it.
                if (_operations.hasPrimaryOperations ())
                {
                    _logger.Info ("Validating for PSS operations.");
                    if (!LicenseManagerWrapper.ValidateLicense ())
                    {
                        _logger.Error ("Error occurred while validating the license.\n");
                        _view.ShowMessageBox ("License validation failed.");
                        // The abort returns through the finally block, so completion is still
                        // reported, with ErrorDescription set for the caller.
                        CurrentOperationState = OperationStates.Aborted;
                        ErrorDescription = @"License validation failed";
                        return false;
                    }
                    // Cached here for the signing policies. _initializePSSForOperations also
                    // passes the wrapper's values straight into InitPreferences.
                    _bEvaluationLicense = LicenseManagerWrapper.EvaluationLicense;
                    _bLicenseExpired = LicenseManagerWrapper.LicenseExpired;
                    _logger.Info ("Licence verified.");
                }
                else
                {
                    bSigningOrSealingOperation = false;
                }

                #endregion

                #region --- File Sign/Encryption/Decryption ---

                // File signing or encryption takes priority and ends the run: neither the
                // blank-field step nor any PDF processing happens afterwards.
                if (_operations.FileSign || _operations.FileSignNEncrypt)
                {
                    _logger.Info ("Handling File Sign/Encryption operations.");
                    bool ret = _pssFileOperation ();
                    return ret;
                }

                #endregion

                #region --- Add Blank Signature Field to PDFs ---

                // The field is written back into the same PDF before any signing, so a later
                // signing pass in this run reads the file that already contains it. The method's
                // return value, including the cancelled case, is ignored and execution continues.
                if (_operations.AddBlankField)
                {
                    _logger.Info ("Add blank field to PDFs.");
                    _addBlankField ();
                }

                #endregion

                bVerifyLicense = _operations.OpenPDF || _operations.EmailPDF;
                // With no primary and no post operations there is nothing left to do; for example
                // a run with only AddBlankField requested returns true here after adding the
                // fields.
                if (!bSigningOrSealingOperation && !bVerifyLicense)
                {
                    _logger.Info ("No primary operations (sign/seal etc) or Post operations (open or email) so returning.");
                    return true;
                }

                #region --- Invoke Operations ---

                // The settings dialogs are needed only once per run; this flag flips on the first
                // document whose initialization succeeds.
                bool bPssInitialized = false;
                foreach (DocumentItem item in _documentStore)
                {
                    if (!bPssInitialized)
                    {
                        // When initialization fails and signing or sealing was requested, the item
                        // has already been marked Error and is skipped, and initialization is
                        // tried again for the next document. With neither SignPDF nor SealPDF set,
                        // initialization fails for every item and marks it Error. Those items
                        // still fall through to manageProcess, which sets them InProgress and then
                        // Success.
                        if (_initializePSSForOperations (item))
                            bPssInitialized = true;
                        else if (_operations.SignPDF || _operations.SealPDF)
                        {
                            OnOperationStepCompletion (item);
                            continue;
                        }
                    }
                    // manageProcess throws when the sign or seal routine fails, which jumps to the
                    // catch below. No later document is processed, and execute returns false.
                    manageProcess (item);
                    OnOperationStepCompletion (item);
                }
                // Reached only when every document in the store went through the loop without an
                // exception.
                CurrentOperationState = OperationStates.Finished;
                #endregion
            }
            catch (Exception ex)
            {
                // Also catches the exception manageProcess throws for a failed or cancelled
                // document; only the log records it here.
                _logger.ErrorException ("PSSOperation execute() failed", ex);
                return false;
            }
            finally
            {
                _logger.Info ("PSS operation finished.");
                // Runs on every exit from the try, including the early license and file-operation
                // returns.
                OnOperationCompletion (this);
            }

            return true;
        }

        /// <summary>
        /// Maps the flags to the operation codes InitPreferences expects: 2 for sign-and-seal, 0
        /// for sign, 1 for seal. License revalidation is turned off because execute has already
        /// validated. On any failure, including no matching flag, the item gets the Error state and
        /// the current _errorDesc as its description.
        /// </summary>
        private bool _initializePSSForOperations (DocumentItem item)
        {
            // Both flags must be tested first, otherwise the SignPDF branch would capture the
            // combined case.
            if (_operations.SignPDF && _operations.SealPDF)
            {
                if (InitPreferences (2, _multiplePdfs, item.PdfFilePath, false, LicenseManagerWrapper.EvaluationLicense, LicenseManagerWrapper.LicenseExpired))
                    return true;
            }
            else if (_operations.SignPDF)
            {
                if (InitPreferences (0, _multiplePdfs, item.PdfFilePath, false, LicenseManagerWrapper.EvaluationLicense, LicenseManagerWrapper.LicenseExpired))
                    return true;
            }
            else if (_operations.SealPDF)
            {
                if (InitPreferences (1, _multiplePdfs, item.PdfFilePath, false, LicenseManagerWrapper.EvaluationLicense, LicenseManagerWrapper.LicenseExpired))
                    return true;
            }

            //handle the error
            item.State = DocumentStates.Error;
            item.Description = _errorDesc;
            updateView ();
            return false;
        }

        /// <summary>
        /// Computes where a processed document is written when no save-as path applies. If the
        /// default destination directory is enabled and non-empty, the result is that directory
        /// (resolved against the source folder when relative) plus the file name with a .pdf
        /// extension. If it is enabled but empty, the result is null. If it is disabled, the result
        /// is the source path with its extension changed to .pdf.
        /// </summary>
        private string _getDestinationFilePath (string szSourcePDF)
        {
            string szDestinationPath = null;
            if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
            {
                string szDefaultDir = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;

                _logger.Info ("default dir enabled : " + szDefaultDir);

                if (!string.IsNullOrEmpty (szDefaultDir))
                {
                    // A relative default directory is resolved per document against that
                    // document's own folder, so documents from different folders land in different
                    // output folders.
                    if (PDFUtils.IsPathRelative (szDefaultDir))
                    {
                        string path2 = System.IO.Path.GetDirectoryName (szSourcePDF);
                        _logger.Info ("Relative path: " + path2 + ", defDestPath: " + szDefaultDir);

                        szDefaultDir = PDFUtils.GetCompleteAbsolutePath (
                            System.IO.Path.GetDirectoryName (szSourcePDF), szDefaultDir);

                        _logger.Info ("New path: " + szDefaultDir);
                    }

                    String szFileName = System.IO.Path.GetFileName (szSourcePDF);
                    // The output always gets a .pdf extension whatever the input was; for example
                    // "scan.tiff" becomes "scan.pdf" inside the default directory.
                    String szNewFile = System.IO.Path.GetFileNameWithoutExtension (szFileName) + ".pdf";
                    szFileName = szNewFile;
                    szDestinationPath = System.IO.Path.Combine (szDefaultDir, szFileName);

                    _logger.Info ("Before leaving InitPrefs final path is " + szDestinationPath);
                }
            }
            else
            {
                // ChangeExtension replaces only the last extension and keeps the folder:
                // "dir\a.b.docx" becomes "dir\a.b.pdf", and an input already ending in .pdf maps
                // to itself.
                szDestinationPath = Path.ChangeExtension(szSourcePDF, "pdf");
            }
            return szDestinationPath;
        }

        /// <summary>
        /// Returns every item that has a PDF path to Waiting and refreshes the view once; items
        /// without a PDF path keep whatever state they had.
        /// </summary>
        private void _resetStoreState() 
        {
            foreach (DocumentItem item in _documentStore) {
				if (!string.IsNullOrEmpty(item.PdfFilePath))
                    item.State = DocumentStates.Waiting;
			}
            updateView();
        }

        /// <summary>
        /// Processes one document: chooses its output path, marks it InProgress, dispatches to
        /// exactly one of the three routines (or none when neither flag is set), then either throws
        /// on failure or marks it Success and opens or emails the output. The routines may rename
        /// _sOutputPDF with the postfix, so the value read after them is the final written path.
        /// </summary>
        private void manageProcess (DocumentItem item)
        {
            // With OpenPDF set, the output path is the input path. Otherwise it is recomputed for
            // every document, unless a single document has a 'save as' location from InitPreferences.
            string szChosenPath = _sOutputPDF;
            // The previous value is captured before being overwritten. For the first document it
            // is whatever a dialog set; for later documents it is the last document's output. That
            // leftover is never reused because the save-as branch requires a single document.
            _sOutputPDF = item.PdfFilePath;
            if (!_operations.OpenPDF)
            {
                if (_bIsSaveAs && !_multiplePdfs && !string.IsNullOrEmpty (szChosenPath))
                    _sOutputPDF = szChosenPath;
                else
                    _sOutputPDF = _getDestinationFilePath (_sOutputPDF);
            }
            item.State = DocumentStates.InProgress;
            updateView ();
            bool result = true;

            // Same precedence as in initialization: both flags select sign-and-seal, each of which
            // also switches the view's decoration for the step.
            if (_operations.SignPDF && _operations.SealPDF)
            {
                _logger.Info ("Sign & Seal PDF.");
                _view.changeDecorationFor (Occasion.SignSealing);
                result = _signAndSealPDF (item);
            }
            else if (_operations.SignPDF)
            {
                _logger.Info ("Sign PDF.");
                _view.changeDecorationFor (Occasion.Signing);
                result = _signPDF (item);
            }
            else if (_operations.SealPDF)
            {
                _logger.Info ("Seal PDF.");
                _view.changeDecorationFor (Occasion.Sealing);
                result = _sealPDF (item);
            }

            // On failure the stored error is shown, the item is marked Error and an exception with
            // fixed text is thrown to stop the whole run. No updateView call follows in this
            // method before the throw.
            if (!result)
            {
                _logger.Info ("PSS operation UNsuccessful." + _errorDesc);
                item.State = DocumentStates.Error;
                _view.ShowMessageBox (_errorDesc);
                throw new Exception ("User canelled");
            }
            item.State = DocumentStates.Success;
            updateView ();

            // Open and email take the signed or sealed output when one was written.
            string szProcessedPdf = (_operations.SignPDF || _operations.SealPDF) ? _sOutputPDF : item.PdfFilePath;
            // Open and email are independent and can both run, each after resetting the view
            // decoration; failures in either are handled inside the helper and do not fail the
            // document.
            if (_operations.OpenPDF)
            {
                _logger.Info ("Open PDF.");
                _view.changeDecorationFor (Occasion.Default);
                _openPDF (szProcessedPdf);
            }

            if (_operations.EmailPDF)
            {
                _logger.Info ("Email PDF.");
                _view.changeDecorationFor (Occasion.Default);
                _emailPDF (szProcessedPdf);
            }
            updateView ();
        }

        #region -- Utility Functions --

        /// <summary>
        /// Starts an Outlook application through COM interop and creates a mail item whose subject
        /// and attachment display name are the file name. The item is shown non-modally with
        /// Display(false) so the user can edit and send it. Any failure is only written to the
        /// debug log; the user sees nothing and the document stays Success.
        /// </summary>
        private void _emailPDF (string attachment)
        {
            Outlook.Application app;
            Outlook.MailItem mailItem;

            try
            {
                app = new Outlook.Application ();
                mailItem = (Outlook.MailItem)app.CreateItem (Outlook.OlItemType.olMailItem);
                mailItem.Subject = Path.GetFileName (attachment);
                mailItem.Attachments.Add (attachment, System.Reflection.Missing.Value, System.Reflection.Missing.Value, Path.GetFileName (attachment));

                mailItem.Display (false);

                // clean up Outlook objects
                while (Marshal.ReleaseComObject (mailItem) > 0)
                {
                    GC.Collect ();
                }

                // Lets finalizers of the released COM wrappers run before the method returns.
                GC.WaitForPendingFinalizers ();
            }
            catch (Exception ex)
            {
                _logger.DebugException ("Email pdf operation failed.", ex);
            }
        }

        /// <summary>
        /// Starts the viewer executable from the Bin folder under the install path, quoting the PDF
        /// path so spaces survive as one argument; an empty path starts it with no argument. Launch
        /// errors are shown in a message box and swallowed, so they never abort the run.
        /// </summary>
        private void _openPDF (string pdfToOpen)
        {
            try
            {
                string szInstallPath = PDFSnSBizRules.PDFUtils.InstallPath;
                Process.Start (
                    Path.Combine (szInstallPath, "Bin", "PDF Sign&Seal.exe"),
                    string.IsNullOrEmpty (pdfToOpen) ? "" : "\"" + pdfToOpen + "\""
                    );
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.Message, "PDF Sign&Seal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Signs one document into _sOutputPDF and records the result in the action history. Check
        /// failures (CanBeSigned, instant-operation checks, page check) set _errorDesc and return
        /// false before any history record is added. Exceptions during signing record a Failure
        /// entry, show the message and return false; manageProcess then shows _errorDesc again.
        /// Success returns true after optional source deletion and history save.
        /// </summary>
        private bool _signPDF (DocumentItem item)
        {
            List<HistoryItem> items = null;
            HistoryItem newitem = new HistoryItem ();
            try
            {
                // Loading history items for further storing into that.
                items = History.Load (PDFUtils.PDFSnSAppDataPath + "History\\History_2007.xml");
                // The history list is loaded up front so the new record is appended to the
                // existing entries when saved.
                newitem.Action = HistoryItem.PDFSnSAction.Sign;
                string szPDFToSign = item.PdfFilePath;
                string szSignedPDF = _sOutputPDF;

                // Set name of signed pdf if it the name is set to append with postfix.
                if (PreferencesSingleton.Instance.Preferences.FileSettings.PostFix.Enabled && !_bIsSaveAs)
                {
                    // Postfix rename, skipped when the user picked a save-as location so the
                    // chosen name stays. For example, output "dir\a.pdf" with postfix "_signed"
                    // becomes "dir\a_signed.pdf". _sOutputPDF is updated too, so open and email
                    // use the renamed file.
                    const string pdfExtension = ".pdf";
                    string postFix = PreferencesSingleton.Instance.Preferences.FileSettings.PostFix.Value;
                    string fileName = Path.GetFileNameWithoutExtension (szSignedPDF);
                    string newFileName = fileName + postFix + pdfExtension;
                    string filePath = Path.GetDirectoryName (szSignedPDF);
                    string newPath = Path.Combine (filePath, newFileName);
                    _sOutputPDF = newPath;
                    szSignedPDF = _sOutputPDF;
                    _logger.Info ("New path after applying post fix: " + _sOutputPDF);
                }

                newitem.FileName = Path.GetFileName (_sOutputPDF);
                newitem.FilePath = _sOutputPDF;

                string error = "";
                // This overload also checks the document against the current signing settings and
                // returns the reason through the ref string.
                if (!PDFUtils.CanBeSigned (szPDFToSign, PreferencesSingleton.Instance.Preferences.SigningSettings, ref error))
                {
                    _errorDesc = error;
                    return false;
                }

                // Checking if the pdf is to be signed instantly with default settings.
                // Checking if InstantSigning is on or off
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                {
                    // A nonzero code means the instant-operation preconditions failed; the loop
                    // below breaks after one pass, so only the first message from ToErrorString
                    // becomes _errorDesc.
                    _logger.Info ("Applying InstantOperations.");
                    int errorCode = InstantSigningManger.PerformChecks (
                                        PreferencesSingleton.Instance.Preferences,
                                        Operation.Sign);

                    StringCollection errors;
                    StringEnumerator errEnum;
                    if (errorCode != 0)
                    {
                        _errorDesc = String.Empty;
                        errors = InstantSigningManger.ToErrorString (errorCode);
                        errEnum = errors.GetEnumerator ();
                        while (errEnum.MoveNext ())
                        {
                            _errorDesc += errEnum.Current;
                            break;
                        }

                        return false;
                    }
                }

                // Verify that the document is has the same number of pages as that defined by user.
                int pgCount = 0;
                // The page count feeds the First/Last/All page mapping below. The page check
                // reports failure by throwing, so its message is shown here and the method returns
                // false before any history record is added.
                try
                {
                    pgCount = PDFUtils.GetPageCount (szPDFToSign);
                    InstantSigningManger.CanOperationBePerformedWithPageCheck (Operation.Sign, PreferencesSingleton.Instance.Preferences, pgCount);
                }
                catch (Exception ex)
                {
                    _errorDesc = ex.Message;
                    _view.ShowMessageBox (ex.Message);
                    return false;
                }

                _logger.Info ("Calling ToPolicy() for Signing PDF.");

                var policy = ConvertUtils.ToPolicy (PreferencesSingleton.Instance.Preferences, Operation.Sign, _multiplePdfs);
                // The policy is rebuilt from the preferences per document, then stamped with the
                // trial flag, verification ID and logger.
                policy.Signing.IsTrial = _bEvaluationLicense;
                policy.VerificationID = _sVerificationID;
                policy.Logger = _logger;
                newitem.OperationTime = DateTime.Now;

                int[] posPages;
                // Only the first signature's position is used. First maps to {1}, Last to
                // {pgCount}, All to every page (pgCount 3 gives {1,2,3}), and any other type keeps
                // the explicit Pages list from the policy.
                if (policy.Signing.Signatures [0].Position != null)
                {
                    switch (policy.Signing.Signatures [0].Position.Page)
                    {
                        case SignaturePosition.PageType.First:
                            {
                                posPages = new int[] { 1 };
                                break;
                            }
                        case SignaturePosition.PageType.Last:
                            {
                                posPages = new int[] { pgCount };
                                break;
                            }
                        case SignaturePosition.PageType.All:
                            {
                                posPages = new int[pgCount];
                                for (int i = 0; i < pgCount; ++i)
                                    posPages [i] = i + 1;
                                break;
                            }
                        default:
                            {
                                posPages = policy.Signing.Signatures [0].Position.Pages;
                                break;
                            }
                    }

                    string pdfToSign = item.PdfFilePath;
                    RectangleF r = policy.Signing.Signatures [0].Position.Rect;

                    // A missing default hash algorithm is written into the shared preferences, so
                    // it stays set for later documents and later runs in this process.
                    if (PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DefaultHashAlgorithm == null)
                        PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DefaultHashAlgorithm = "SHA1";

                    // Signs one page per pass, each as a separate Sign call. The first pass reads
                    // the original file, and every later pass reads the file written by the
                    // previous pass, so the signatures accumulate in szSignedPDF. For example, All
                    // on a 3-page file makes three Sign calls.
                    for (int i = 0; i < posPages.Length; i++)
                    {
                        int pg = posPages[i];

                        // In existing-field mode the first empty signature field whose rectangle
                        // exactly equals the configured one and whose first page is this pass's
                        // page supplies the field name and position. Fields are enumerated from
                        // the original source file on every pass. The rectangle compared is the
                        // one captured before the loop.
                        if (PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.Type == SignatureFieldType.Existing)
                        {
                            var sigFields = PDFUtils.EnumerateSignatureFields (szPDFToSign);
                            for (int j = 0; j < sigFields.Count; j++)
                            {
                                SignatureField field = sigFields [j];
                                if (field is EmptySignatureField &&
                                        r.X == field.Position.Rect.X &&
                                        r.Y == field.Position.Rect.Y &&
                                        r.Width == field.Position.Rect.Width &&
                                        r.Height == field.Position.Rect.Height &&
                                        field.Position.Pages [0] == pg)
                                {
                                    policy.Signing.Signatures [0].Name = field.Name;
                                    policy.Signing.Signatures [0].Position = field.Position;
                                    break;
                                }
                            }
                        }

                        // The shared policy is forced to this single explicit page. The Name is
                        // cleared after signing so a matched field is not reused on the next pass,
                        // while the Position object set here becomes the base for the next pass.
                        policy.Signing.Signatures [0].Position.Page = SignaturePosition.PageType.Any;
                        policy.Signing.Signatures [0].Position.Pages = new int[] { pg };

                        _logger.Info ("Actually signing PDF " + pdfToSign + " to " + szSignedPDF + " location.");
                        PDFSnSManager.Sign(pdfToSign, szSignedPDF, policy);
                        policy.Signing.Signatures [0].Name = null;
                        pdfToSign = szSignedPDF;
                    }
                }
                else
                {
                    // Without a configured position a single Sign call lets the library place the
                    // signature.
                    _logger.Info ("no signature position specified, so signing normally");
                    PDFSnSManager.Sign(szPDFToSign, szSignedPDF, policy);
                }

                // The signer name for history comes from the default signer alias's certificate,
                // as its simple name.
                X509Certificate2 cert = PDFUtils.ToCert (
                        PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias);
                newitem.SignerName = cert.GetNameInfo (X509NameType.SimpleName, false);

                // Check if we need to delete original file
                if (szPDFToSign != _sOutputPDF &&
                    PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DeleteOriginalFile)
                {
                    // The source is deleted only when the output path differs from it and
                    // DeleteOriginalFile is set; with OpenPDF the output is the input itself, so
                    // nothing is deleted.
                    _logger.Info ("Deleting source PDF file.");
                    File.Delete (szPDFToSign);
                }

                // Storing history save in history file/database.
                newitem.Status = HistoryItem.PDFSnSActionStatus.Success;
                // The record is always added to the in-memory list, but it reaches the history
                // file only when MaintainActionHistory is on.
                items.Add (newitem);
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
                {
                    History.SaveHistoryItems (items, PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml");
                }

                _logger.Info ("Signing finished.");

                return true;
            }
            catch (Exception ex)
            {
                // Recording the failure is best effort: any error while saving history is
                // swallowed so the original exception message is what gets reported.
                try
                {
                    // Storing history save in history file/database.
                    newitem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                    items.Add (newitem);
                    if (PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
                    {
                        History.SaveHistoryItems (items, PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml");
                    }
                }
                catch (Exception)
                {
                }

                _errorDesc = ex.Message;
                _view.ShowMessageBox (ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Seals one document into _sOutputPDF with the same postfix, delete-original and history
        /// handling as _signPDF, but with a single Seal call and no page mapping or signer
        /// certificate. Only the verification ID and logger are stamped on the policy. Check
        /// failures return false before a history record is added; exceptions record a Failure
        /// entry, show the message and return false.
        /// </summary>
        private bool _sealPDF (DocumentItem item)
        {
            List<HistoryItem> items = null;
            HistoryItem newitem = new HistoryItem ();
            try
            {
                // Loading history items for further storing into that.
                items = History.Load (PDFUtils.PDFSnSAppDataPath + "History\\History_2007.xml");
                // The history entry uses the Seal action; on success its file name and path are
                // the final output after any postfix rename.
                newitem.Action = HistoryItem.PDFSnSAction.Seal;
                string szPDFToSeal = item.PdfFilePath;
                string szSealedPDF = _sOutputPDF;

                // Set name of the signed and sealed pdf if it the name is set to append with postfix.
                if (PreferencesSingleton.Instance.Preferences.FileSettings.PostFix.Enabled && !_bIsSaveAs)
                {
                    // Append same postfix as done in _signPDF()
                    const string pdfExtension = ".pdf";
                    string postFix = PreferencesSingleton.Instance.Preferences.FileSettings.PostFix.Value;
                    string fileName = Path.GetFileNameWithoutExtension (szSealedPDF);
                    string newFileName = fileName + postFix + pdfExtension;
                    string filePath = Path.GetDirectoryName (szSealedPDF);
                    string newPath = Path.Combine (filePath, newFileName);
                    _sOutputPDF = newPath;
                    szSealedPDF = _sOutputPDF;
                    _logger.Info ("New path after applying Postfix: " + _sOutputPDF);
                }
                newitem.FileName = Path.GetFileName (szSealedPDF);
                newitem.FilePath = szSealedPDF;

                // Can only doc already sealed?
                if (!PDFUtils.CanBeSealed (szPDFToSeal))
                {
                    // A document that CanBeSealed rejects fails with the localized "already signed
                    // or sealed" message.
                    _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_DOC_ALREADY_SIGNER_SEALED"];
                    return false;
                }
                    // Checking if the pdf is to be signed instantly with default settings.
                    // Checking if InstantSigning is on or off
                    if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                    {
                        // Same instant-operation check as signing but for Operation.Seal; only the
                        // first error string is kept.
                        _logger.Info ("Applying InstantOperation.");
                        int errorCode = InstantSigningManger.PerformChecks (
                                            PreferencesSingleton.Instance.Preferences,
                                            Operation.Seal);

                        StringCollection errors;
                        StringEnumerator errEnum;
                        if (errorCode != 0)
                        {
                            _errorDesc = String.Empty;
                            errors = InstantSigningManger.ToErrorString (errorCode);
                            errEnum = errors.GetEnumerator ();
                            while (errEnum.MoveNext ())
                            {
                                _errorDesc += errEnum.Current;
                                break;
                            }

                            return false;
                        }
                    }
                _logger.Info ("Calling ToPolicy() for Seal.");

                var policy = ConvertUtils.ToPolicy (PreferencesSingleton.Instance.Preferences, Operation.Seal, _multiplePdfs);
                policy.VerificationID = _sVerificationID;
                policy.Logger = _logger;
                newitem.OperationTime = DateTime.Now;
                _logger.Info ("Sealing PDF " + szPDFToSeal + " file to " + szSealedPDF + ".");
                // One call reads szPDFToSeal and writes szSealedPDF; when both are the same path
                // the document is sealed in place.
                PDFSnSManager.Seal(szPDFToSeal, szSealedPDF, policy);

                    // Check if we need to delete original file
                if (szPDFToSeal != _sOutputPDF &&
                    PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DeleteOriginalFile)
                {
                    // Deletion follows the same rule as signing and reads DeleteOriginalFile from
                    // the signing settings.
                    _logger.Info ("Deleting source PDF file.");
                    File.Delete (szPDFToSeal);
                }

                // save history item.
                newitem.Status = HistoryItem.PDFSnSActionStatus.Success;
                items.Add (newitem);
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
                {
                    History.SaveHistoryItems (items, PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml");
                }

                _logger.Info ("Sealing PDF ends.");
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    // save history item.
                    newitem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                    items.Add (newitem);
                    if (PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
                    {
                        History.SaveHistoryItems (items, PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml");
                    }
                }
                catch (Exception)
                {
                }

                _errorDesc = ex.Message;
                _view.ShowMessageBox (ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Signs and seals one document in a single SignSeal call, with the same postfix,
        /// delete-original and history handling as _signPDF. Unlike _signPDF it also copies failure
        /// text into item.Description, does not show page-check errors here, and places the
        /// signature on all mapped pages in one call. Its field match accepts any field kind and
        /// compares only against the first mapped page.
        /// </summary>
        private bool _signAndSealPDF (DocumentItem item)
        {
            List<HistoryItem> items = null;

            HistoryItem newitem = new HistoryItem ();
            try
            {
                // Loading history items for further storing into that.
                items = History.Load (PDFUtils.PDFSnSAppDataPath + "History\\History_2007.xml");
                // The history entry uses the SignAndSeal action.
                newitem.Action = HistoryItem.PDFSnSAction.SignAndSeal;
                string szPDFToSignSeal = item.PdfFilePath;
                string szSignedSealedPDF = _sOutputPDF;
                // Set name of the signed and sealed pdf if it the name is set to append with postfix.
                if (PreferencesSingleton.Instance.Preferences.FileSettings.PostFix.Enabled && !_bIsSaveAs)
                {
                    // Append same postfix as done in _signPDF()
                    const string pdfExtension = ".pdf";
                    string postFix = PreferencesSingleton.Instance.Preferences.FileSettings.PostFix.Value;
                    string fileName = Path.GetFileNameWithoutExtension (szSignedSealedPDF);
                    string newFileName = fileName + postFix + pdfExtension;
                    string filePath = Path.GetDirectoryName (szSignedSealedPDF);
                    string newPath = Path.Combine (filePath, newFileName);
                    _sOutputPDF = newPath;
                    szSignedSealedPDF = _sOutputPDF;
                    _logger.Info ("Appled Postfix to output filename. Output file: " + _sOutputPDF);
                }

                newitem.FileName = Path.GetFileName (szSignedSealedPDF);
                newitem.FilePath = szSignedSealedPDF;

                // Can only doc already sealed?
                if (!PDFUtils.CanBeSealed (szPDFToSignSeal))
                {
                    // The localized message is also stored on the item so the document list shows
                    // why it failed.
                    _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_DOC_ALREADY_SIGNER_SEALED"];
                    item.Description = _errorDesc;
                    return false;
                }
                // Checking if the pdf is to be signed instantly with default settings.
                // Checking if InstantSigning is on or off
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                {
                    // Same instant-operation check with Operation.SignNSeal; only the first error
                    // string is kept and the item description is left unchanged.
                    _logger.Info ("Instant operation is ON. So applying them.");
                    int errorCode = InstantSigningManger.PerformChecks (
                                        PreferencesSingleton.Instance.Preferences,
                                        Operation.SignNSeal);

                    StringCollection errors;
                    StringEnumerator errEnum;
                    if (errorCode != 0)
                    {
                        _errorDesc = String.Empty;
                        errors = InstantSigningManger.ToErrorString (errorCode);
                        errEnum = errors.GetEnumerator ();
                        while (errEnum.MoveNext ())
                        {
                            _errorDesc += errEnum.Current;
                            break;
                        }
                        return false;
                    }
                }

                // Verify that the document is has the same number of pages as that defined by user.
                int pgCount = 0;
                // Page-check failures are only stored in _errorDesc and item.Description; the
                // message box appears later, from manageProcess.
                try
                {
                    pgCount = PDFUtils.GetPageCount (szPDFToSignSeal);
                    _logger.Info ("Checking if CanOperationBePerformedWithPageCheck on PDF with " + pgCount + " pages.");
                    InstantSigningManger.CanOperationBePerformedWithPageCheck (Operation.SignNSeal,
                        PreferencesSingleton.Instance.Preferences, pgCount);
                }
                catch (Exception ex)
                {
                    _errorDesc = ex.Message;
                    item.Description = _errorDesc;
                    return false;
                }
                _logger.Info ("Calling ToPolicy() for Sign&Seal.");
                // The trial flag and verification ID go onto the combined policy just as for
                // signing.
                var policy = ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.SignNSeal, _multiplePdfs);
                policy.VerificationID = _sVerificationID;
                policy.Signing.IsTrial = _bEvaluationLicense;
                policy.Logger = _logger;
                newitem.OperationTime = DateTime.Now;
                int[] posPages;
                // Same page mapping as signing: First gives {1}, Last gives {pgCount}, All gives
                // every page, and other types keep the explicit list.
                if (policy.Signing.Signatures [0].Position != null)
                {
                    switch (policy.Signing.Signatures [0].Position.Page)
                    {
                        case SignaturePosition.PageType.First:
                            {
                                posPages = new int[] { 1 };
                                break;
                            }
                        case SignaturePosition.PageType.Last:
                            {
                                posPages = new int[] { pgCount };
                                break;
                            }
                        case SignaturePosition.PageType.All:
                            {
                                posPages = new int[pgCount];
                                for (int i = 0; i < pgCount; ++i)
                                    posPages [i] = i + 1;
                                break;
                            }
                        default:
                            {
                                posPages = policy.Signing.Signatures [0].Position.Pages;
                                break;
                            }
                    }


                    RectangleF r = policy.Signing.Signatures [0].Position.Rect;

                    // The first field of any kind whose rectangle matches and whose first page
                    // equals the first mapped page supplies the name and position; with All on 3
                    // pages the match is tested only against page 1.
                    if (PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.SignatureField.Type == SignatureFieldType.Existing)
                    {
                        var sigFields = PDFUtils.EnumerateSignatureFields (szPDFToSignSeal);
                        for (int j = 0; j < sigFields.Count; j++)
                        {
                            SignatureField field = sigFields [j];
                            if ((r.X == field.Position.Rect.X) &&
                                    (r.Y == field.Position.Rect.Y) &&
                                    (r.Width == field.Position.Rect.Width) &&
                                    (r.Height == field.Position.Rect.Height) &&
                                    (field.Position.Pages [0] == posPages [0]))
                            {
                                policy.Signing.Signatures [0].Name = field.Name;
                                policy.Signing.Signatures [0].Position = field.Position;
                                break;
                            }
                        }
                    }

                    // The whole page list is handed to one SignSeal call, instead of the per-page
                    // loop used by _signPDF.
                    policy.Signing.Signatures [0].Position.Page = SignaturePosition.PageType.Any;
                    policy.Signing.Signatures [0].Position.Pages = posPages;
                }
                _logger.Info ("Performing actual Sign&Seal operation.");
                // The default hash algorithm is filled in after the policy has already been built,
                // and persists in the shared preferences.
                if (PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DefaultHashAlgorithm == null)
                    PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DefaultHashAlgorithm = "SHA1";
                PDFSnSManager.SignSeal(szPDFToSignSeal, szSignedSealedPDF, policy);

                _logger.Info ("Saving history item.");
                // Signer name comes from the default signer's certificate, as in signing.
                X509Certificate2 cert = PDFUtils.ToCert (
                        PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias);
                newitem.SignerName = cert.GetNameInfo (X509NameType.SimpleName, false);

                // Check if we need to delete original file
                if (szPDFToSignSeal != _sOutputPDF &&
                    PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.DeleteOriginalFile)
                {
                    // Same deletion rule as the other routines, without a log line.
                    File.Delete (szPDFToSignSeal);
                }

                // save history item.
                newitem.Status = HistoryItem.PDFSnSActionStatus.Success;
                items.Add (newitem);
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
                {
                    History.SaveHistoryItems (items, PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml");
                }

                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    //Save history item.
                    newitem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                    items.Add (newitem);
                    if (PreferencesSingleton.Instance.Preferences.MiscSettings.MaintainActionHistory)
                    {
                        History.SaveHistoryItems (items, PDFUtils.PDFSnSAppDataPath + @"History\History_2007.xml");
                    }
                }
                catch (Exception)
                {
                }

                _errorDesc = ex.Message;
                _view.ShowMessageBox (ex.Message);
                item.Description = _errorDesc;
                return false;
            }
        }

        /// <summary>
        /// Collects the original path of every item, marks all of them InProgress and hands the
        /// whole list to one modal file-signing dialog. FileSign selects normal signing, and
        /// FileSignNEncrypt selects sign-and-encrypt. The dialog's result is not checked: once it
        /// closes every item is marked Success. An exception from the listing, the dialog or the
        /// state updates marks every item Error with the message.
        /// </summary>
        private bool _pssFileOperation ()
        {
            var filesList = new List<string>();
            int count = 0;
            // One iterator is reused for three passes, so Reset must come before each pass after
            // the first.
            var itr = _documentStore.GetOriginalFilesEnumerator () as DocumentStoreOriginalFilesIterator;

            try
            {
                while (itr.MoveNext())
                {
                    var item = itr.Current as DocumentItem;
                    filesList.Add(item.OriginalPath);
                    item.State = DocumentStates.InProgress;

                    // Pre-increment makes the logged file numbers start at 1, and count ends equal
                    // to the number of files.
                    _logger.Info("File[" + ++count + "] = " + item.OriginalPath);
                }
                updateView();

                _logger.Info("Files to be signed: " + count);

                #region --- Perform File Sign/Encryption on the selected documents ---
                PDFSnS.FileSigningForm form;
                try
                {
                    form =
                    new PDFSnS.FileSigningForm(_logger);
                    _logger.Info("File Sign&Encrypt form created successfully");
                }
                catch (Exception ex)
                {
                    _logger.Info(ex.Message);
                    MessageBox.Show(ex.Message, @"PDF SnS Manager", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return false;
                }

                // FileSign wins when both flags are set.
                if (_operations.FileSign)
                {
                    _logger.Info("Operation to perform: " + _operations.FileSign);
                    form.SignOperation = PDFSnS.SigningOption.NormalSigning;
                    _logger.Info("Sign");
                }
                else if (_operations.FileSignNEncrypt)
                {
                    _logger.Info("Operation to perform: " + _operations.FileSignNEncrypt);
                    form.SignOperation = PDFSnS.SigningOption.SignAndEncrypt;
                    _logger.Info("Sign & Encrypt");
                }
                else
                {
                    _logger.Info("Unsupported operation type. aborting.");
                    return false;
                }

                _logger.Info ("Setting files.");
                form.Files = filesList.ToArray ();
                _logger.Info("Showing dialog.");
                // Blocks until the user closes the dialog; the file work happens inside it.
                form.ShowDialog ();

                itr.Reset();
                while (itr.MoveNext())
                {
                    var item = itr.Current as DocumentItem;
                    item.State = DocumentStates.Success;
                }
                updateView();
                #endregion
                return true;
            }
            catch (Exception ex)
            {
                // Every item is marked Error, including those the dialog may already have
                // processed, with the message prefixed by "File operation failed: ".
                itr.Reset();
                while (itr.MoveNext())
                {
                    var item = itr.Current as DocumentItem;
                    item.State = DocumentStates.Error;
                    item.Description = "File operation failed: " + ex.Message;
                }
                updateView();
                return false;
            }
        }

        /// <summary>
        /// Adds the same empty signature field to every document, writing each file in place. The
        /// field is defined once through a dialog opened on the first document's path and reused
        /// for all the rest. A per-document exception marks only that item Error and moves on. A
        /// failed form creation or a cancelled dialog returns false and leaves every document
        /// untouched.
        /// </summary>
        private bool _addBlankField ()
        {
            EmptySignatureField sigField = null;

            foreach (DocumentItem item in _documentStore)
            {
                try
                {
                    string inPath = item.PdfFilePath;
                    string outPath = item.PdfFilePath;
                    // The dialog appears only while no field has been defined, which in practice
                    // means on the first document.
                    if (sigField == null)
                    {
                        EmptySignatureFieldInputForm form;
                        try
                        {
                            _logger.Info("Creating empty signature form");
                            form = new EmptySignatureFieldInputForm(inPath);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, @"PDF SnS Manager", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return false;
                        }

                        // Anything but OK stores the localized cancellation text and stops before
                        // any file is modified.
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_USER_CANCELED_SIGNING"];
                            return false;
                        }

                        sigField = form.EmptySignatureField;
                    }
                    item.State = DocumentStates.InProgress;
                    updateView();

                    _logger.Info("Creating empty signature field in " + inPath + " to " + outPath);
                    // Input and output paths are the same, so the field is added to the document
                    // in place.
                    PDFSnSManager.CreateEmptySignatureField(inPath, outPath, sigField, null, _sVerificationID);

                    item.State = DocumentStates.Success;
                    updateView();

                    _logger.Info("Add blank field ends");
                }
                catch (Exception ex)
                {
                    // The error stays on this item and the loop continues with the next document.
                    item.State = DocumentStates.Error;
                    item.Description = ex.Message;
                    updateView();
                }
            }
            return true;
       }

        /// <summary>
        /// Sets up the run's settings before the first document. It stores the license flags and
        /// optionally revalidates. An expired license or any exception fails it with _errorDesc.
        /// With instant operation on it succeeds without showing any dialog, so _bIsSaveAs stays
        /// false. Otherwise it shows the dialogs for operation 0 (sign), 1 (seal) or 2 (sign and
        /// seal), and any other code fails. Finally, when not save-as, it computes a
        /// default-directory output path from szSourcePDF.
        /// </summary>
        private bool InitPreferences (int nOperation, bool bMultiplePDFs, string szSourcePDF, bool bValidateLicense,
            bool bEvaluationLicense, bool bLicenseExpired)
        {
            try
            {
                _logger.Info ("InitPreferences for " + szSourcePDF);

                _bEvaluationLicense = bEvaluationLicense;
                _bLicenseExpired = bLicenseExpired;

                // _initializePSSForOperations always passes false here, so this block is skipped
                // on that path.
                if (bValidateLicense)
                {
                    _logger.Info ("Validating license.");
                    if (PSSManager.Model.Operations.LicenseManagerWrapper.ValidateLicense ())
                    {
                        _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_VALIDATING_LICENSE"];
                        return false;
                    }
                    _bEvaluationLicense = LicenseManagerWrapper.EvaluationLicense;
                    _bLicenseExpired = LicenseManagerWrapper.LicenseExpired;
                }

                // An expired trial blocks every operation type with the localized expired-license
                // message.
                if (_bLicenseExpired)
                {
                    _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_TRIAL_LICENSE_EXPIRED"];
                    return false;
                }

                // If instant signing or sealing is ON then entire preference assignment is not required.
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                {
                    _logger.Info ("InstantOperation is ON so just returning.");
                    return true;
                }

                bool result = false;
                // Each case shows its dialogs and may set _bIsSaveAs and _sOutputPDF; an unknown
                // code leaves result false with _errorDesc unchanged.
                switch (nOperation)
                {
                    case 0:
                        _logger.Info ("InitSigningPrefs");
                        result = InitSigningPreferences (bMultiplePDFs, szSourcePDF);
                        break;

                    case 1:
                        _logger.Info ("InitSealingPrefs");
                        result = InitSealingPreferences (bMultiplePDFs, szSourcePDF);
                        break;
                    //Case of signing and sealing ..
                    case 2:
                        _logger.Info ("InitSign&Sealing Prefs");
                        result = InitSignAndSealPreferences (bMultiplePDFs, szSourcePDF);
                        break;
                }

                // Only after a successful dialog without save-as, and only when the default
                // directory is enabled and non-empty, is _sOutputPDF set here. The path is the
                // default directory, resolved against the source folder when relative, plus the
                // source name with .pdf; "a.docx" becomes "<dir>\a.pdf".
                if (result && !_bIsSaveAs)
                {
                    _logger.Info ("User didn't select 'save as' so applying name settings to it.");
                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        string szNewLocation;
                        string szDefaultDir = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;

                        _logger.Info ("default dir enabled : " + szDefaultDir);

                        if (!string.IsNullOrEmpty (szDefaultDir))
                        {
                            if (PDFUtils.IsPathRelative (szDefaultDir))
                            {
                                string path2 = Path.GetDirectoryName (szSourcePDF);
                                _logger.Info (@"Relative path: " + path2 + ", defDestPath: " + szDefaultDir);

                                szDefaultDir = PDFUtils.GetCompleteAbsolutePath (Path.GetDirectoryName (szSourcePDF), szDefaultDir);
                                _logger.Info (@"New path: " + szDefaultDir);
                            }

                            string szFileName = Path.GetFileName (szSourcePDF);
                            String szNewFile = Path.GetFileNameWithoutExtension (szFileName) + ".pdf";
                            szFileName = szNewFile;
                            szNewLocation = Path.Combine (szDefaultDir, szFileName);

                            _sOutputPDF = szNewLocation;
                            _logger.Info ("Before leaving InitPrefs final path is " + _sOutputPDF);
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any exception from the dialogs or the license checks becomes the failure text.
                _errorDesc = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Shows the signing dialog built from the current signing settings. In single-document
        /// mode it first rejects unsignable files and gives the dialog the existing signature
        /// fields and certification state. On OK the dialog's settings replace the shared signing
        /// settings that later policies are built from, and OverWrite off records a save-as path.
        /// Cancel stores the localized cancellation text and returns false.
        /// </summary>
        private bool InitSigningPreferences (bool bMultiplePDFs, string szSourcePDF)
        {
            _logger.Info ("InitSigningPreferences()");
            PDFSnSSigningfrm form;
            try
            {
                form = new PDFSnSSigningfrm (PreferencesSingleton.Instance.Preferences.SigningSettings, true);
                _logger.Info ("signingForm created successfully");
            }
            catch (Exception ex)
            {
                _logger.Info (ex.Message);
                _errorDesc = ex.Message;
                MessageBox.Show (ex.Message, @"PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // In multi-document mode the dialog applies its settings to all documents and the
            // per-file checks below are skipped.
            form.SignMultiplePDFs = bMultiplePDFs;
            form.ShowInTaskbar = true;

            _logger.Info ("checking if file can be signed");
            string szPDFToSign = szSourcePDF;
            form.FileName = szPDFToSign;

            // Can only doc already sealed?
            if (!bMultiplePDFs)
            {
                // The overload without settings only checks whether this file can be signed at
                // all; its reason comes back through errorString.
                string errorString = string.Empty;
                if (!PDFUtils.CanBeSigned (szPDFToSign, ref errorString))
                {
                    _errorDesc = errorString;
                    return false;
                }

                _logger.Info ("enumerating signature fields");
                var sigFields = PDFUtils.EnumerateSignatureFields (szPDFToSign);
                form.sigFields = sigFields;

                // Certifying is offered only when the document has no signatures yet, and the
                // dialog is shown the document's existing certification level.
                var pdf = new PdfDocument (szPDFToSign, null);
                form.AllowCertify = !pdf.HasSignatures;
                form.CertifyLevel = pdf.CertificationLevel;
            }
            _logger.Info ("getting page count");
            // The page count is read from szSourcePDF in both modes, so in multi-document mode the
            // dialog sees the first document's count.
            form.PageCount = PDFUtils.GetPageCount (szPDFToSign);

            _logger.Info ("showing modal form");
            if (form.ShowDialog () != DialogResult.OK)
            {
                _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_USER_CANCELED_SIGNING"];
                return false;
            }

            _logger.Info ("setting new settings");
            // Written back into the shared preferences before the page checks and policy building
            // in the signing routine read them.
            PreferencesSingleton.Instance.Preferences.SigningSettings = form.SigningSettings;

            _logger.Info ("changing overwrite flag");
            // OverWrite off means the user chose a separate output; manageProcess reuses that path
            // only for a single document.
            _bIsSaveAs = !form.OverWrite;

            if (!form.OverWrite)
            {
                _logger.Info ("not overwrite get new path");
                _sOutputPDF = form.NewLocation;
            }

            _logger.Info ("Leaving initSigningPref()");
            return true;
        }

        /// <summary>
        /// Shows the sealing dialog preloaded with the current sealing settings. In single-document
        /// mode it first rejects documents that cannot be sealed. On OK the dialog's settings
        /// replace the shared sealing settings and OverWrite off records a save-as path. Cancel
        /// stores the localized sealing-cancelled text and returns false.
        /// </summary>
        private bool InitSealingPreferences (bool bMultiplePDFs, string szSourcePDF)
        {
            PDFSnS.PDFSnSSealingfrm form;
            try
            {
                _logger.Info ("creating sealing form.");
                form = new PDFSnS.PDFSnSSealingfrm (true);
                form.sealingSettings = PreferencesSingleton.Instance.Preferences.SealingSettings;
            }
            catch (Exception ex)
            {
                _errorDesc = ex.Message;
                MessageBox.Show (ex.Message, @"PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            _logger.Info ("can be selaed check.");
            form.SealMultiplePDFs = bMultiplePDFs;
            form.ShowInTaskbar = true;

            // The seal check runs only for a single document; in multi-document mode each file is
            // checked later inside the sealing routine.
            if (!bMultiplePDFs)
            {
                string szPDFToSeal = szSourcePDF;
                if (!PDFUtils.CanBeSealed (szPDFToSeal))
                {
                    _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_DOC_ALREADY_SIGNER_SEALED"];
                    return false;
                }
            }

            _logger.Info ("showing sealing dialog");
            if (form.ShowDialog () != DialogResult.OK)
            {
                _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_USER_CANCELED_SEALING"];
                return false;
            }
            // Later seal policies are built from these settings through ConvertUtils.ToPolicy.
            PreferencesSingleton.Instance.Preferences.SealingSettings = form.sealingSettings;

            // The save-as flag also disables the postfix rename in the sealing routine.
            _bIsSaveAs = !form.OverWrite;

            if (!form.OverWrite)
            {
                string szNewLocation = form.NewLocation;
                _sOutputPDF = szNewLocation;
                _logger.Info ("InitSealingPrefs output path: " + _sOutputPDF);
            }

            return true;
        }

        /// <summary>
        /// Shows two dialogs in order, signing then sealing, and fails if either is cancelled or
        /// cannot be created. The signing settings are committed before the sealing dialog opens,
        /// so cancelling the second dialog still leaves the first dialog's settings in the
        /// preferences. Only the sealing dialog's OverWrite choice decides save-as and the output
        /// path.
        /// </summary>
        private bool InitSignAndSealPreferences (bool bMultiplePDFs, string szSourcePDF)
        {
            PDFSnS.PDFSnSSigningfrm signingForm;
            try
            {
                _logger.Info ("creating Sign&seal form.");
                signingForm = new PDFSnS.PDFSnSSigningfrm (PreferencesSingleton.Instance.Preferences.SigningSettings);
            }
            catch (Exception ex)
            {
                _errorDesc = ex.Message;
                MessageBox.Show (ex.Message, @"PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Marks the signing dialog as the first half of a combined sign-and-seal.
            signingForm.IsSignNSeal = true;
            signingForm.SignMultiplePDFs = bMultiplePDFs;
            signingForm.ShowInTaskbar = true;

            _logger.Info ("Can be signed check");
            // Can only doc already sealed?
            string szPathToDoc = szSourcePDF;
            // Single-document checks mirror InitSigningPreferences, except that no certification
            // state is passed to the dialog.
            if (!bMultiplePDFs)
            {
                string errorString = string.Empty;
                if (!PDFUtils.CanBeSigned (szPathToDoc, ref errorString))
                {
                    _errorDesc = errorString;
                    return false;
                }

                // Enumerate all sig fields available at document.
                var sigFields = PDFUtils.EnumerateSignatureFields (szPathToDoc);
                signingForm.sigFields = sigFields;
            }
            // Read from szSourcePDF in both modes, as in InitSigningPreferences.
            signingForm.PageCount = PDFUtils.GetPageCount (szPathToDoc);

            _logger.Info ("Showing signing dialog");
            if (signingForm.ShowDialog () != DialogResult.OK)
            {
                _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_USER_CANCELED_SIGNING"];
                return false;
            }

            // Committed before the sealing dialog runs, so it survives a cancellation there.
            PreferencesSingleton.Instance.Preferences.SigningSettings = signingForm.SigningSettings;

            PDFSnS.PDFSnSSealingfrm sealingForm;
            try
            {
                _logger.Info ("creating sealing form");
                sealingForm = new PDFSnS.PDFSnSSealingfrm (true);
            }
            catch (Exception ex)
            {
                _errorDesc = ex.Message;
                MessageBox.Show (ex.Message, @"PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The sealing dialog starts from the current shared sealing settings.
            sealingForm.sealingSettings = PreferencesSingleton.Instance.Preferences.SealingSettings;
            sealingForm.SealMultiplePDFs = bMultiplePDFs;
            sealingForm.ShowInTaskbar = true;

            _logger.Info ("showing sealing form.");
            if (sealingForm.ShowDialog () != DialogResult.OK)
            {
                _errorDesc = PSSLanguageManager.Instance["POM_MSG_ERROR_USER_CANCELED_SEALING"];
                return false;
            }

            PreferencesSingleton.Instance.Preferences.SealingSettings = sealingForm.sealingSettings;

            // The sealing dialog alone decides whether output goes to a separate location.
            _bIsSaveAs = !sealingForm.OverWrite;

            if (!sealingForm.OverWrite)
            {
                _sOutputPDF = sealingForm.NewLocation;
            }

            _logger.Info ("Final output file from InitSign&Seal Prefs : " + _sOutputPDF);

            return true;
        }

        /// <summary>
        /// Refreshes the document view from any thread. _view must be a PSSManagerMainFormView for
        /// the casts below to work.
        /// </summary>
        private void updateView ()
        {
            MethodInvoker method = null;
            // Off the UI thread, the method re-enters itself through Invoke, which blocks until
            // the UI thread has run the nested call. On the UI thread, InvokeRequired is false and
            // the view is updated directly.
            if ((_view as PSSManager.View.PSSManagerMainFormView).InvokeRequired)
            {
                if (method == null)
                {
                    method = delegate ()
                    {
                        updateView ();
                    };
                }

                MethodInvoker inv = method;
                (_view as PSSManager.View.PSSManagerMainFormView).Invoke (inv);

                return;
            }
            // Reached only on the UI thread, either directly or from the invoked delegate.
            _view.update ();
        }

        #endregion
    }
}
