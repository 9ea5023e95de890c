/*
 * Runs sealing, sign-and-seal, watermarking and signature verification for the PDF open in one
 * child window, plus small viewer commands for zoom, thumbnails and paging. Seal and SigNSeal take
 * their settings either straight from the preferences singleton (instant operation) or from modal
 * dialogs. They write those settings back into the singleton, build a policy with ConvertUtils and
 * pass one PSSOperationsParam to PSSOperationsWorker. They then block in a modal progress form and
 * read the shared bOperationSuccess field once it closes. On success they point _filename at the
 * output and reopen it, or close the window when a certificate-sealed result has no matching
 * private key in the user's store. Verification runs on its own background worker and hands its
 * result to the completion handler through the _PDFSignatures field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Forms;

using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using DevComponents.DotNetBar;
using NLog;

using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using Recipient = PDFSnS.XML.Recipient;


namespace PDFSnS
{
    public partial class MDIChildForm : Office2007Form, ITabForm
    {
        /// <summary>
        /// Returns true only when the worker reports success and no exception is caught. All three
        /// out values are assigned before the try, so every early false return leaves them with
        /// whatever was set so far.
        /// </summary>
        public bool Seal(out string InputPath, out string OutputPath, out HistoryItem historyItem)
        {
            _logger.Info("================================================");
            _logger.Info("USER WANTS TO SEAL THE PDF");
            _logger.Info("================================================");

            _logger.Info("Initializing to perform sealing operation");
            // The sealing dialog is created on both paths but is only configured and shown when
            // instant operation is off.
            PDFSnSSealingfrm sealingfrm = new PDFSnSSealingfrm();
            // mechanism starts as password based and is replaced by the chosen settings.
            // RecipientList is filled only for certificate sealing and is read only in the
            // certificate branch after success.
            SealingSettingsMechanism mechanism = SealingSettingsMechanism.PASSWORD_BASED;
            List[] RecipientList = null;

            InputPath = null;
            OutputPath = null;

            // bFlag turns false only in the catch below; it gates the reopen and auto-close steps
            // after the try.
            bool bFlag = true;

            historyItem = new HistoryItem();

            try
            {
                // Instant operation skips every dialog: the stored settings are checked for
                // sealing against the page count, and the output path comes from the overwrite
                // setting alone.
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                {
                    _logger.Info("Instant Operation is enable");
                    if (!InstantSigningManger.CheckForIntstantOperation(Operation.Seal, PreferencesSingleton.Instance.Preferences, _pdf_document.NumberOfPages))
                    {
                        _logger.Info("Instant Operation is enable but Instant settings are not set");
                        return false;
                    }

                    mechanism = PreferencesSingleton.Instance.Preferences.SealingSettings.Mechanism;
                    if (mechanism == SealingSettingsMechanism.CERTIFICATE_BASED)
                        RecipientList = PreferencesSingleton.Instance.Preferences.SealingSettings.CertificateBased.RecipientList.List;

                    // Both paths start as the current file name. OutputPath is then replaced by
                    // the result of ApplyOverWriteFileSetting, and a null or empty result aborts
                    // before any file is written.
                    InputPath = OutputPath = PdfDocument.Filename;

                    OutputPath = ApplyOverWriteFileSetting();

                    if (string.IsNullOrEmpty(OutputPath))
                    {
                        _logger.Info("Instant Operation is enable but output path is not defined");
                        return false;
                    }
                }
                else
                {
                    _logger.Info("Instant Operation is disabled");

                    sealingfrm.sealingSettings = PreferencesSingleton.Instance.Preferences.SealingSettings;
                    sealingfrm.SameOutputFileFound = PreferencesSingleton.Instance.Preferences.FileSettings.IfSameOutputFileFound;

                    // With a default directory enabled, an absolute value is used as is and a
                    // relative one is resolved against the open file's folder through
                    // GetCompleteAbsolutePath. InputPath is still null here, so without a default
                    // the else-if falls through to an empty string.
                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        if (PDFUtils.IsPathAbsolute(PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                            sealingfrm.DestLocation = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                        else
                            sealingfrm.DestLocation = PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(PdfDocument.Filename), PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                    }
                    else if (!string.IsNullOrEmpty(InputPath))
                        sealingfrm.DestLocation = Path.GetDirectoryName(InputPath);
                    else
                        sealingfrm.DestLocation = "";

                    sealingfrm.Tag = InputPath;

                    // The destination is assigned again by the same default-directory rule;
                    // otherwise it takes the directory of InputPath. This second assignment is the
                    // value the dialog opens with.
                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        if (PDFUtils.IsPathAbsolute(PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                            sealingfrm.DestLocation = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                        else
                            sealingfrm.DestLocation = PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(PdfDocument.Filename), PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                    }
                    else
                        sealingfrm.DestLocation = Path.GetDirectoryName(InputPath);

                    sealingfrm.Tag = InputPath;

                    // Enables the save-as choice, whose result is read back as NewLocation or
                    // OverWrite below.
                    sealingfrm.ShowSaveAsButton(true);

                    // Any result other than OK cancels. The preferences singleton is reloaded
                    // through Load, so settings edited through the dialog are not kept in memory,
                    // and false is returned.
                    if (sealingfrm.ShowDialog() != DialogResult.OK)
                    {
                        _logger.Info("Sealing operation cancelled");
                        PreferencesSingleton.Instance.Load();
                        return false;
                    }

                    // The dialog's settings go back into the singleton because ToPolicy below
                    // builds the policy from the singleton, not from the dialog.
                    PreferencesSingleton.Instance.Preferences.SealingSettings = sealingfrm.sealingSettings;

                    mechanism = sealingfrm.sealingSettings.Mechanism;
                    if (mechanism == SealingSettingsMechanism.CERTIFICATE_BASED)
                        RecipientList = sealingfrm.sealingSettings.CertificateBased.RecipientList.List;

                    InputPath = PdfDocument.Filename;

                    // Overwriting routes the output through ApplyOverWriteFileSetting, as on the
                    // instant path. Otherwise the dialog's chosen NewLocation is the output.
                    if (sealingfrm.OverWrite)
                    {
                        OutputPath = PdfDocument.Filename;

                        OutputPath = ApplyOverWriteFileSetting();

                        if (string.IsNullOrEmpty(OutputPath))
                            return false;
                    }
                    else
                        OutputPath = sealingfrm.NewLocation;
                }

                // String.Compare here is case sensitive. Any output that differs textually from
                // the open file name, even only by letter case, gets the in-use check. Writing
                // back to the exact same name skips it.
                if (String.Compare(PdfDocument.Filename, OutputPath) != 0)
                {
                    if (FileInUse(OutputPath))
                    {
                        return false;
                    }
                }

                // The policy comes from the whole preferences object for Operation.Seal. The
                // logger and verification id are attached afterwards, before the policy is handed
                // to the worker.
                PDFSnSPolicy policy = PDFSnSBizRules.ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.Seal, false);
                _logger.Info("Successfully constructed policy object from the sealing setting");
                policy.Logger = _logger;
                policy.VerificationID = PDFSnSUtils.PSSVerificationID;

                // History details are filled before the worker runs, so a failure record still
                // carries the file name, path and time.
                historyItem.Action = HistoryItem.PDFSnSAction.Seal;
                historyItem.FileName = Path.GetFileName(InputPath);
                historyItem.FilePath = InputPath;
                historyItem.OperationTime = DateTime.Now;


                _logger.Info("Starting sealing operation for File : " + InputPath);


                // This block only logs permissions and does not change the seal. For certificate
                // sealing, only the first recipient's permissions are read. Indexing [0] needs at
                // least one recipient; otherwise the exception lands in the outer catch and the
                // seal is recorded as failed.
                if (policy.Sealing.Sealer is PasswordBasedSealer)
                {
                    _logger.Info("Sealing type is password base");
                    Permissions permission = ((PasswordBasedSealer)policy.Sealing.Sealer).Permissions;
                    if (permission != null)
                        _logger.Info("The sealing permissions are :\n Allow Commenting : "
                                   + (permission.AllowCommenting ? "True" : "False") + "\n Allow Copy And Extraction : "
                                   + (permission.AllowDocumentAssembly ? "True" : "False") + "\n Allow Form Filling : "
                                   + (permission.AllowFormFilling ? "True" : "False") + "\n Allow Printing : "
                                   + (permission.AllowPrinting ? "True" : "False") + "\n Enable Text Access : "
                                   + (permission.EnableTextAccess ? "True" : "False")
                                   );
                }
                else if (policy.Sealing.Sealer is CertificateBasedSealer)
                {
                    _logger.Info("Sealing type is certificate base");
                        Permissions permissions = ((CertificateBasedSealer)policy.Sealing.Sealer).Recipients[0].Permissions;
                        if (permissions != null)
                            _logger.Info("The sealing permissions are :\n Allow Commenting : "
                                       + (permissions.AllowCommenting ? "True" : "False") + "\n Allow Copy And Extraction : "
                                       + (permissions.AllowDocumentAssembly ? "True" : "False") + "\n Allow Form Filling : "
                                       + (permissions.AllowFormFilling ? "True" : "False") + "\n Allow Printing : "
                                       + (permissions.AllowPrinting ? "True" : "False") + "\n Enable TextAccess : "
                                       + (permissions.EnableTextAccess ? "True" : "False")
                                       );
                }


                // One parameter object carries the operation kind, both paths and the policy to
                // the worker.
                PSSOperationsParam param = new PSSOperationsParam(PSSOperation.Seal, InputPath, OutputPath, policy);

                try
                {
                    // BackgroundWorker.RunWorkerAsync throws InvalidOperationException when the
                    // worker is already busy. That exception is caught and dropped here, and the
                    // method still goes on to open the progress dialog.
                    PSSOperationsWorker.RunWorkerAsync(param);
                }
                catch (InvalidOperationException ex)
                {
                }

                // ShowProgressBar shows a modal dialog, so this call returns only after that form
                // closes. Only then is bOperationSuccess read, so the flag has to be settled by
                // whatever closes the progress form.
                ShowProgressBar(_language_mgr["MDI_CHILD_LBL_SEALING_PROGRESS"]);

                if (!bOperationSuccess)
                {
                    historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                    return false;
                }

                // Sealing involves no signer, so history records "N/A".
                historyItem.SignerName = "N/A";
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;

                
                // On this path the form's Tag takes the output path only after a successful seal.
                if (!string.IsNullOrEmpty(OutputPath))
                    Tag = OutputPath;

                _logger.Info("Sealing operation successfully completed");
            }
            catch (Exception ex)
            {
                // Exceptions from the dialogs, the policy build or the worker start end up here.
                // Each is shown with the localized sealing error, logged and recorded as a
                // failure, and the viewer is asked to show the document again. bFlag false then
                // makes the method return false below.
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_SEALING_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while performing sealing operation", ex);
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                bFlag = false;
                pnlPDFViewer.ShowDocument();
            }

            if (!bFlag)
                return false;

            // This reopen step runs only after the operation succeeded.
            if (mechanism == SealingSettingsMechanism.CERTIFICATE_BASED)
            {
                // The sealed output can be reopened only if some recipient certificate is also in
                // the current user's personal store with a private key. Each RecipientValue is
                // Base64-decoded into a certificate and compared by thumbprint with every store
                // certificate. The first match sets KeyFlag, and the two checks below leave all
                // three loops. Example: with recipient lists [A] and [B, C] and only C's private
                // key in the store, the loops test A, then B, then C, and stop on C.
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);
                bool KeyFlag = false;
                foreach (List Reciplist in RecipientList)
                {
                    foreach (Recipient recipient in Reciplist.Recipient)
                    {
                        foreach (X509Certificate2 cert in store.Certificates)
                        {
                            X509Certificate2 x509 = new X509Certificate2(Convert.FromBase64String(recipient.RecipientValue));
                            if (cert.Thumbprint == x509.Thumbprint && cert.HasPrivateKey)
                            {
                                KeyFlag = true;
                                break;
                            }
                        }

                        if (KeyFlag)
                            break;
                    }

                    if (KeyFlag)
                        break;
                }

                // The store is closed after the search, whether or not a match was found.
                store.Close();

                // _filename is switched to the output path before the window reopens or closes.
                _filename = OutputPath;

                // With a matching key, the output is loaded into this window and the controls are
                // refilled. Without one, the window is closed, because no private key from the
                // user's store matched any recipient.
                if (KeyFlag)
                {
                    OpenFile();
                    PopulateControls();
                }
                else
                {
                    _logger.Info("Closing pdf file! User haven't private key");
                    Close();
                }
            }
            else
            {
                // For password sealing with an enabled open password, that password is stored in
                // _password before the output is reopened.
                if (PreferencesSingleton.Instance.Preferences.SealingSettings.PasswordBased.OpenPassword.Enabled)
                    _password = PreferencesSingleton.Instance.Preferences.SealingSettings.PasswordBased.OpenPassword.Value;

                _filename = OutputPath;

                OpenFile();
                PopulateControls();
            }

            // AutoCloseFile is checked after the reopen, so the reopen still happens when the
            // window closes right after.
            if (PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile)
                Close();

            
            return bFlag;
        }

        /// <summary>
        /// Signs and seals in one worker run. The settings come from a signing dialog followed by a
        /// sealing dialog, or from the stored settings when instant operation is on. They are sent
        /// as a single PSSOperation.SignSeal job, and IsTrial is copied into the signing part of
        /// the policy.
        /// </summary>
        public bool SigNSeal(out string InputPath, out string OutputPath, out HistoryItem historyItem, bool IsTrial)
        {
            _logger.Info("================================================");
            _logger.Info("USER WANTS TO SIGN&SEAL THE PDF");
            _logger.Info("================================================");

            _logger.Info("Initializing to perform Sign&Seal operation");
            // The default additional info in the shared signature settings is cleared before any
            // check, so it stays cleared even when the method returns early.
            PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.Signature.DefaultAdditionalInfo = null;

            InputPath = null;
            OutputPath = null;

            // _signing is set to true at the start and is not reset anywhere in this method.
            _signing = true;

            bool bFlag = true;

            historyItem = new HistoryItem();

            PDFSnSSealingfrm sealingfrm = null;
            SealingSettingsMechanism mechanism = SealingSettingsMechanism.PASSWORD_BASED;
            List[] RecipientList = null;

            // The version check runs before anything else. A false result returns false with null
            // paths and a history record that has no status set.
            if (!VersionCheck())
            {
                _logger.Info("Incompatibles Pdf version so can't perform sign&seal operation");
                return false;
            }

            // Signature fields are read from the file on disk with the current credentials and
            // later handed to the signing dialog. This call sits outside the try, so an exception
            // from it reaches the caller instead of the error box.
            List<SignatureField> fieldlist = PDFSnSLib.PDFSnSManager.EnumerateSignatueFields(PdfDocument.Filename, GetCredentials());

            try
            {
                if (PreferencesSingleton.Instance.Preferences.MiscSettings.InstantOperation)
                {
                    // Same instant flow as in Seal, but the stored settings are checked for
                    // Operation.SignNSeal, and failures return without a log line.
                    if (!InstantSigningManger.CheckForIntstantOperation(Operation.SignNSeal, PreferencesSingleton.Instance.Preferences, _pdf_document.NumberOfPages))
                    {
                        return false;
                    }

                    mechanism = PreferencesSingleton.Instance.Preferences.SealingSettings.Mechanism;
                    if (mechanism == SealingSettingsMechanism.CERTIFICATE_BASED)
                        RecipientList = PreferencesSingleton.Instance.Preferences.SealingSettings.CertificateBased.RecipientList.List;

                    InputPath = OutputPath = PdfDocument.Filename;

                    OutputPath = ApplyOverWriteFileSetting();

                    if (string.IsNullOrEmpty(OutputPath))
                    {
                        return false;
                    }
                }
                else
                {
                    PDFSnSSigningfrm signfrm;
                    // Any exception while constructing the signing dialog from the signing
                    // settings is shown with the signing error message and ends the operation.
                    try
                    {
                        signfrm = new PDFSnSSigningfrm(PreferencesSingleton.Instance.Preferences.SigningSettings);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_SIGNING_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    signfrm.sigFields = fieldlist;
                    signfrm.PageCount = PdfDocument.NumberOfPages;
                    signfrm.IsSignNSeal = true;
                    // Certification is offered only while the document has no signatures yet.
                    signfrm.AllowCertify = !PdfDocument.HasSignatures;

                    _logger.Info("Instant operation is disabled");
                    signfrm.ShowOpenPDFButton(false);

                    _logger.Info("Initializing signing settings");
                    // Cancelling either dialog reloads the preferences and returns false. The
                    // sealing dialog is only created after the signing dialog returns OK.
                    if (signfrm.ShowDialog() != DialogResult.OK)
                    {
                        _logger.Debug("Sign&Seal operation cancelled by the user");
                        PreferencesSingleton.Instance.Load();
                        return false;
                    }

                    sealingfrm = new PDFSnSSealingfrm();
                    sealingfrm.sealingSettings = PreferencesSingleton.Instance.Preferences.SealingSettings;

                    // Same destination rule as in Seal. InputPath is still null here, so without a
                    // default directory the sealing dialog's destination becomes an empty string.
                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        if (PDFUtils.IsPathAbsolute(PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                            sealingfrm.DestLocation = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                        else
                            sealingfrm.DestLocation = PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(PdfDocument.Filename), PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                    }
                    else if (!string.IsNullOrEmpty(InputPath))
                        sealingfrm.DestLocation = Path.GetDirectoryName(InputPath);
                    else
                        sealingfrm.DestLocation = "";

                    sealingfrm.Tag = InputPath;

                    if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
                    {
                        if (PDFUtils.IsPathAbsolute(PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value))
                            signfrm.DestLocation = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
                        else
                            signfrm.DestLocation = PDFUtils.GetCompleteAbsolutePath(Path.GetDirectoryName(PdfDocument.Filename), PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value);
                    }
                    else
                        sealingfrm.DestLocation = Path.GetDirectoryName(InputPath);

                    sealingfrm.Tag = InputPath;

                    sealingfrm.ShowSaveAsButton(true);

                    // The same-output-file policy is handed over before the sealing dialog is
                    // shown.
                    sealingfrm.SameOutputFileFound = PreferencesSingleton.Instance.Preferences.FileSettings.IfSameOutputFileFound;

                    if (sealingfrm.ShowDialog() != DialogResult.OK)
                    {
                        _logger.Info("Sign&Seal operation cancelled by the user");
                        PreferencesSingleton.Instance.Load();
                        return false;
                    }

                    // Both dialogs' settings are written into the singleton only after both
                    // returned OK, because ToPolicy reads them from there.
                    PreferencesSingleton.Instance.Preferences.SigningSettings = signfrm.SigningSettings;
                    PreferencesSingleton.Instance.Preferences.SealingSettings = sealingfrm.sealingSettings;
                    _logger.Info("Singing&Sealing settings initialized successfully");

                    mechanism = sealingfrm.sealingSettings.Mechanism;
                    if (mechanism == SealingSettingsMechanism.CERTIFICATE_BASED)
                        RecipientList = sealingfrm.sealingSettings.CertificateBased.RecipientList.List;

                    InputPath = PdfDocument.Filename;

                    if (sealingfrm.OverWrite)
                    {
                        OutputPath = PdfDocument.Filename;

                        OutputPath = ApplyOverWriteFileSetting();

                        if (string.IsNullOrEmpty(OutputPath))
                        {
                            _logger.Error("File output path is not defined");
                            return false;
                        }
                    }
                    else
                        OutputPath = sealingfrm.NewLocation;
                }

                if (string.Compare(PdfDocument.Filename, OutputPath) != 0)
                {
                    if (FileInUse(OutputPath))
                    {
                        _logger.Error("The file is in use so operation can't be perform");
                        return false;
                    }
                }

                // The static flag is cleared right before ToPolicy, so the conversion below runs
                // with it set to false.
                ConvertUtils.isValidationCall = false;
                PDFSnSPolicy policy = PDFSnSBizRules.ConvertUtils.ToPolicy(PreferencesSingleton.Instance.Preferences, Operation.SignNSeal, false);
                _logger.Info("Policy settings loaded successfully");
                policy.Logger = _logger;
                policy.Signing.IsTrial = IsTrial;
                policy.VerificationID = PDFSnSUtils.PSSVerificationID;

                historyItem.Action = HistoryItem.PDFSnSAction.SignAndSeal;
                historyItem.FileName = Path.GetFileName(InputPath);
                historyItem.FilePath = InputPath;
                historyItem.OperationTime = DateTime.Now;

                // Unlike Seal, Tag is set to the output path before the worker runs, so it keeps
                // that value even if the operation fails.
                if (!string.IsNullOrEmpty(OutputPath))
                    Tag = OutputPath;

                _logger.Info("Going to Sign&Seal File : " + InputPath);

                // Logging only, as in Seal. Certificate sealing again reads just the first
                // recipient's permissions.
                if (policy.Sealing.Sealer is PasswordBasedSealer)
                {
                    _logger.Info("Sealing type is password base");
                    Permissions permission = ((PasswordBasedSealer)policy.Sealing.Sealer).Permissions;
                    if (permission != null)
                        _logger.Info("The sealing permissions are :\n AllowCommenting : "
                                   + (permission.AllowCommenting ? "True" : "False") + "\n AllowCopyAndExtraction : "
                                   + (permission.AllowDocumentAssembly ? "True" : "False") + "\n AllowFormFilling : "
                                   + (permission.AllowFormFilling ? "True" : "False") + "\n AllowPrinting : "
                                   + (permission.AllowPrinting ? "True" : "False") + "\n EnableTextAccess : "
                                   + (permission.EnableTextAccess ? "True" : "False")
                                   );
                }
                else if (policy.Sealing.Sealer is CertificateBasedSealer)
                {
                    _logger.Info("Sealing type is certificate base");
                    Permissions permissions = ((CertificateBasedSealer)policy.Sealing.Sealer).Recipients[0].Permissions;
                    if (permissions != null)
                        _logger.Info("The sealing permissions are :\n AllowCommenting : "
                                   + (permissions.AllowCommenting ? "True" : "False") + "\n AllowCopyAndExtraction : "
                                   + (permissions.AllowDocumentAssembly ? "True" : "False") + "\n AllowFormFilling : "
                                   + (permissions.AllowFormFilling ? "True" : "False") + "\n AllowPrinting : "
                                   + (permissions.AllowPrinting ? "True" : "False") + "\n EnableTextAccess : "
                                   + (permissions.EnableTextAccess ? "True" : "False")
                                   );
                }

                PSSOperationsParam param = new PSSOperationsParam(PSSOperation.SignSeal, InputPath, OutputPath, policy);

                try
                {
                    PSSOperationsWorker.RunWorkerAsync(param);
                }
                catch (InvalidOperationException ex)
                {
                }

                // Same modal wait as in Seal: bOperationSuccess is read only after the progress
                // form closes.
                ShowProgressBar(_language_mgr["MDI_CHILD_LBL_SIGNING_SEALING_PROGRESS"]);

                if (!bOperationSuccess)
                {
                    historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                    return false;
                }

                // The signer name in history comes from the default signer alias, resolved to a
                // certificate and reduced to its simple name. An exception here reaches the catch
                // and turns the record into a failure.
                X509Certificate2 cert = PDFSnSUtils.ToCert(PDFSnSBizRules.PreferencesSingleton.Instance.Preferences.SigningSettings.Signer.DefaultSignerAlias);

                historyItem.SignerName = cert.GetNameInfo(X509NameType.SimpleName, false);

                historyItem.Status = HistoryItem.PDFSnSActionStatus.Success;

                _logger.Info("Successfully performed Sign&Seal operation");
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageMgr["MDI_CHILD_MSG_BOX_SIGN_SEAL_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while performing Sign&Seal operation", ex);
                historyItem.Status = HistoryItem.PDFSnSActionStatus.Failure;
                bFlag = false;
                pnlPDFViewer.ShowDocument();
            }

            if (!bFlag)
                return false;

            // With AutoCloseFile set, the window closes and true is returned at once, so the key
            // search and reopen below are skipped.
            if (PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile)
            {
                Close();
                return true;
            }
            
            // Same private-key search as in Seal: the output is reopened only when a recipient
            // certificate with a private key is found in the current user's personal store;
            // otherwise the window closes.
            if (mechanism == SealingSettingsMechanism.CERTIFICATE_BASED)
            {
                bool keyflag = false;

                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                foreach (List list in RecipientList)
                {
                    foreach (Recipient recipient in list.Recipient)
                    {
                        foreach (X509Certificate2 cert in store.Certificates)
                        {
                            X509Certificate2 x509 = new X509Certificate2(Convert.FromBase64String(recipient.RecipientValue));
                            if (cert.Thumbprint == x509.Thumbprint && cert.HasPrivateKey)
                            {
                                keyflag = true;
                                break;
                            }
                        }

                        if (keyflag) break;
                    }

                    if (keyflag)
                        break;
                }

                store.Close();

                _filename = OutputPath;

                if (keyflag)
                {
                    OpenFile();
                    PopulateControls();
                }
                else
                {
                    _logger.Info("Closing pdf file! User haven't private key");
                    Close();                    
                }
            }
            else
            {
                // The enabled open password is stored in _password before reopening the
                // password-sealed output.
                if (PreferencesSingleton.Instance.Preferences.SealingSettings.PasswordBased.OpenPassword.Enabled)
                    _password = PreferencesSingleton.Instance.Preferences.SealingSettings.PasswordBased.OpenPassword.Value;

                _filename = OutputPath;

                OpenFile();
                PopulateControls();

            }

            if (PreferencesSingleton.Instance.Preferences.MiscSettings.AutoCloseFile)
                Close();

            return bFlag;
        }

        


        public void AddInkStamp()
        {
            pnlPDFViewer.AddInkStamp();
        }

        /// <summary>
        /// Shows the watermark dialog for the current page, converts its settings to a
        /// WatermarkInfo and runs a Watermark job on the renderer's file. After a reported success,
        /// the file is reopened and the controls are refilled.
        /// </summary>
        public void AddWatermark()
        {
            WatermarkFrom wForm = new WatermarkFrom();
            wForm.PdfRenderer = this.PDFRenderer;
            wForm.Preferences = PreferencesSingleton.Instance.Preferences;
            wForm.CurrentPage = CurrentPage;

            // The hand tool cursor is set before the dialog opens, whatever the user then chooses.
            SetHandToolCursor();

            try
            {
                if (DialogResult.OK != wForm.ShowDialog())
                    return;

                _logger.Info("User want to apply watermark");

                PDFSnSLib.WatermarkInfo winfo = PDFSnSBizRules.ConvertUtils.ToWatermarkInfo(wForm.WaternarkSetting);

                // A null conversion ends the method without starting the worker; the finally block
                // still disposes the dialog.
                if (winfo == null)
                    return;

                // Only the watermark info, the input path and the operation kind are set. The job
                // gets no output path and no policy.
                PSSOperationsParam param = new PSSOperationsParam();

                param.WatermarkInfo = winfo;

                param.InputPath = this.PDFRenderer.FileName;
                param.Operation = PSSOperation.Watermark;

                // This RunWorkerAsync call is not wrapped like the ones in Seal. An exception from
                // it reaches the catch below and is shown in a plain message box.
                PSSOperationsWorker.RunWorkerAsync(param);

                ShowProgressBar(LanguageMgr["AWM_MSG_PROGRESS_BAR"]);

                if (!bOperationSuccess)
                    return;

                _logger.Debug("Doucment successfully watermarked");

                OpenFile();

                PopulateControls();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Disposing in finally covers every exit, including the early returns.
                wForm.Dispose();
            }

        }

        /// <summary>
        /// The flag is set before loading, so LoadThumbnails runs with thumbnails switched on.
        /// </summary>
        public void ShowThumbnails()
        {
            lstThumbnails.ShowThumbnails = true;
            lstThumbnails.LoadThumbnails();
        }

        /// <summary>
        /// A new progress form is created on each call and kept in _progressBar. It is modal and
        /// owned by this window, so the caller blocks until it closes. The label is converted with
        /// as, so a non-string param gives a null label.
        /// </summary>
        public void ShowProgressBar(object param)
        {
            _progressBar = new ShowProgressBarForm();
            _progressBar.LabelText = param as string;
            _progressBar.ShowDialog(this);
        }

        /// <summary>
        /// A call made while verification is still running is ignored through IsBusy. The parent's
        /// progress indicator is shown only when the window is hosted in a MainForm, and the
        /// completion handler hides it again.
        /// </summary>
        public virtual void VerifySignatures()
        {

            if (VerifySignaturesWorker.IsBusy)
                return;

            try
            {
                MainForm frm = ParentForm as MainForm;
                if (frm != null)
                    frm.ShowProgressBar(true, _language_mgr["MDI_CHILD_MSG_BOX_VERIFY_SIGNATURES"]);

                VerifySignaturesWorker.RunWorkerAsync();
            }
            catch (InvalidOperationException ioEx)
            {
                
            }
        }

        /// <summary>
        /// Runs on the worker's thread. It builds the verification settings, runs Verify on the
        /// file on disk and leaves the result in _PDFSignatures for the completion handler.
        /// Exceptions thrown here reach that handler as e.Error.
        /// </summary>
        protected virtual void VerifySignaturesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SigningInfo sinfo = new SigningInfo();
            sinfo.ARPServers = PDFSnSBizRules.ConvertUtils.ToARPServerInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification.ARPServerList);
            sinfo.Verification = PDFSnSBizRules.ConvertUtils.ToVerificationInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification);
            // ToRevInfo fills sinfo through its ref argument, so the revocation settings reach the
            // policy only through that argument.
            PDFSnSBizRules.ConvertUtils.ToRevInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SigVerification, ref sinfo);
            sinfo.PolicyCheckingInfo = ConvertUtils.ToPolicyCheckingInfo(PreferencesSingleton.Instance.Preferences.SigningSettings.PolicyChecking);


            // This policy is built by hand rather than by ToPolicy. Only the logger, signing info,
            // connection, credentials and verification id are set.
            PDFSnSPolicy policy = new PDFSnSPolicy();

            policy.Logger = _logger;
            policy.Signing = sinfo;
            policy.Connection = PDFSnSBizRules.ConvertUtils.ToConnectionInfo(PreferencesSingleton.Instance.Preferences.ConnectionSettings);
            policy.Credentials = GetCredentials();
            policy.VerificationID = PDFSnSUtils.PSSVerificationID;

            _PDFSignatures = PDFSnSLib.PDFSnSManager.Verify(PdfDocument.Filename, policy);
        }

        /// <summary>
        /// On a worker error, bOperationSuccess is cleared and the error is shown and logged. On
        /// success, the signature list is refilled, _PDFSignatures is passed to the viewer and the
        /// viewer is repainted. Both paths hide the parent's progress indicator.
        /// </summary>
        protected virtual void VerifySignaturesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                bOperationSuccess = false;
                MessageBox.Show(_language_mgr["MDI_CHILD_LBL_VERIFY_ERROR"] + e.Error.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.DebugException("Exception occurred while verifying", e.Error);
            }
            else
            {
                try
                {
                    // Exceptions while updating the controls are shown and logged but leave
                    // bOperationSuccess unchanged.
                    PopulateSignatures();
                    pnlPDFViewer.SignaturesVerified(_PDFSignatures);
                    pnlPDFViewer.Invalidate();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(_language_mgr["MDI_CHILD_LBL_VERIFY_ERROR"] + ex.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _logger.DebugException("Exception occurred while verifying", ex);
                }
            }

            MainForm frm = ParentForm as MainForm;
            if (frm != null)
                frm.ShowProgressBar(false, null);

        }

        /// <summary>
        /// The viewer receives the form's current Zoom value as the base for zooming in.
        /// </summary>
        public void ZoomIn()
        {
            pnlPDFViewer.ZoomIn(Zoom);
        }

        /// <summary>
        /// Always returns true, whatever the viewer does with the zoom.
        /// </summary>
        public bool ZoomOut()
        {
            pnlPDFViewer.ZoomOut(Zoom);
            return true;
        }

        /// <summary>
        /// CurrentPage is decremented first and then used as a zero-based index into the thumbnail
        /// items. The neighbours on both sides are deselected, and the new item is scrolled into
        /// view and selected before the viewer shows that page. Example: CurrentPage 3 becomes 2,
        /// item 1 is deselected, item 2 is selected, and item 3 is deselected when 3 is less than
        /// the page count. Any exception makes the method return false.
        /// </summary>
        public bool SelectPreviousPage()
        {
            try
            {
                CurrentPage--;

                if (CurrentPage > 0)
                    lstThumbnails.Items[CurrentPage - 1].Selected = false;

                lstThumbnails.Items[CurrentPage].EnsureVisible();
                lstThumbnails.Items[CurrentPage].Selected = true;

                if (CurrentPage + 1 < PdfDocument.NumberOfPages)
                    lstThumbnails.Items[CurrentPage + 1].Selected = false;

                pnlPDFViewer.ShowPage(CurrentPage);
                pnlPDFViewer.Invalidate();

            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
