/*
 * Manages the product license through the SSCProtectorClass copy-protection component: it
 * validates the local license file, activates a serial number typed by the user or read from an
 * encrypted key file, and deactivates a license with the help of a licensing web service. Most
 * operations call a protector method that yields an integer return code, and HandleReturnCode
 * turns that code into true, false, a dialog or a localized exception. Before each online
 * protector call the code sets the checkpoint URL and proxy settings, and it clears them
 * afterwards with ResetCommunicationSettings. If a connection fails, the call is retried once with
 * other proxy settings. Calls that read or change the license file are serialized by a named
 * system-wide mutex. Shared flags such as _FromActivation, RegisteringProduct, _showGUI and
 * _AutomatedActivated carry state between the activation methods, HandleReturnCode and the
 * protector's event handlers.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using PDFSnS;
using PDFSnS.XML;
using System.Xml.Serialization;
using SSCProt;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using NLog.Targets;
using NLog;
using NLog.Config;
using PDFSnSLib;
using PDFSnSLib.Policy;

namespace PDFSnSBizRules
{
    public partial class PDFSnSLicenseManager
    {
        /// <summary>
        /// Names the operation in progress; HandleReturnCode passes it to the connection-error
        /// dialog so that the dialog can adapt to what was being attempted.
        /// </summary>
        public enum LicenseOperation
        {
            Validating = 0,
            ReleasingCopyProtection = 1,
            Registring = 2,

        };

        #region Variable Declarations

        /// <summary>
        /// Set at the start of validation, copy-protection release and registration, and read when
        /// a connection failure is reported.
        /// </summary>
        public LicenseOperation _LicenseOperation;

        /// <summary>
        /// Holds the status, trial limits and error message that other code reads through
        /// LicenseDetails; it is created in the constructor with the status Notset.
        /// </summary>
        private PDFSnSLicenseDetails _licenseDetails;

        /// <summary>
        /// Path of the main license file that ValidateLicense hands to the protector together with
        /// the two password constants below.
        /// </summary>
        private string MainLicenseFileName = PDFUtils.PDFSnSAppDataPath + "\\License\\PDFSnS6.ini";
        /// <summary>
        /// When this encrypted file exists, Release registers from it without asking the user, and
        /// a connection failure during HandleReturnCode throws instead of opening the connection
        /// dialog.
        /// </summary>
        private string AutoActivateLicenseFileName = PDFUtils.PDFSnSAppDataPath + "\\License\\snofile.enc";

        /// <summary>
        /// Id returned by InitiateDeactivationProcess in SSCP_OnAttemptDeactivate and later passed
        /// to FinalizeDeactivationProcess; -1 means no id has been received.
        /// </summary>
        Int64 _DeactivationId = -1;

        /// <summary>
        /// True when the license was activated with a serial number, false when it was activated
        /// manually; SSCP_OnAttemptDeactivate sets it, and it chooses both the web-service flag and
        /// the confirmation message shown after deactivation.
        /// </summary>
        Boolean _AutomatedActivated = true;

        string _SerialNumber = "";
        string _MachineFingerPrint = "";

        /// <summary>
        /// Set by the manual-activation branch of HandleReturnCode so that RegisterProduct can
        /// return true right after the copy-protection release.
        /// </summary>
        bool ProductRegisteredManually = false;

        /// <summary>
        /// Once a registration path sets this flag, expired-license codes in HandleReturnCode count
        /// as success rather than opening the trial dialog.
        /// </summary>
        bool RegisteringProduct = false;

        private const string MainLicenseFilePassword = "hEctOrs_~_quesTionS_HORDES";
        private const string GlobalAuthorizationCodePassword = "buckle_{_jiFfies_LADYSHIPS";

        /// <summary>
        /// Connection settings read from the ConnectionSettings node of PSSPreferences.xml; the
        /// constructor and every proxy-details method reload it, so it reflects the file as it was
        /// at the last read.
        /// </summary>
        PDFSnS.XML.ConnectionSettings _connection_settings;

        /// <summary>
        /// The protector instance that every license operation goes through; the constructor
        /// subscribes its release and deactivation events.
        /// </summary>
        private SSCProtectorClass SSCP;

        /// <summary>
        /// Set by the activation paths so that the next trial return code in HandleReturnCode is
        /// accepted at once; HandleReturnCode clears it after that single use.
        /// </summary>
        private bool _FromActivation;
        /// <summary>
        /// True until a full-license code is seen; HandleReturnCode and RevalidateLicense update it
        /// from the return code.
        /// </summary>
        private bool _IsEvaluation;

        /// <summary>
        /// Fingerprint options value passed unchanged to ValidateLicenseFile.
        /// </summary>
        private const int FingerPrintOptionsCode = 503365648;

        /// <summary>
        /// When false, the trial and expiry paths fill _licenseDetails instead of showing dialogs,
        /// and deactivation skips its confirmation prompts.
        /// </summary>
        bool _showGUI = true;

        /// <summary>
        /// Authorization ids passed to RequestActivation in the manual-activation branch to obtain
        /// the two codes the manual activation form displays.
        /// </summary>
        private const int AUTHID_RELEASE_COPY_PRO = 0;
        private const int AUTHID_RELEASE_ALL_EXPIRATION = 3;

        /// <summary>
        /// When false, communication setup leaves the protector's checkpoint URL untouched, and
        /// ResetCommunicationSettings does not clear it.
        /// </summary>
        bool _SetCheckPointURL = true;
        /// <summary>
        /// Guards ValidateLicense against being entered again while a validation, including any
        /// dialog it opens, is still running.
        /// </summary>
        bool _validating = false;

        PSSLanguageManager PLM = PSSLanguageManager.Instance;
        /// <summary>
        /// Static, so every instance shares the logger that the most recently constructed instance
        /// obtained.
        /// </summary>
        private static Logger _logger;
        #endregion

        #region Public Properties
        public PDFSnSLicenseDetails LicenseDetails
        {
            get { return _licenseDetails; }
        }
        /// <summary>
        /// The key file's presence alone decides the automatic-registration path; its contents are
        /// read only later, by GetSerialNumberFromFile.
        /// </summary>
        private bool IsSerialNumberFileExists()
        {
            return File.Exists(AutoActivateLicenseFileName);
        }
        public string SerialNumber
        {
            get { return _SerialNumber; }
        }

        public string MachineFingerPrint
        {
            get { return _MachineFingerPrint; }
        }
        public Boolean ShowGUI
        {
            get { return _showGUI; }
            set { _showGUI = value; }
        }
        public bool IsEvaluation
        {
            get { return _IsEvaluation; }
        }
        /// <summary>
        /// Write-only; callers use it to stop communication setup from changing the checkpoint URL.
        /// </summary>
        public bool SetCheckPointURL
        {
            set { _SetCheckPointURL = value; }
        }
        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// Order matters here: logging is configured before anything can log, the floating-point
        /// control word is saved before the protector is created, and the protector events are
        /// subscribed before any license call can raise them. Loading PSSPreferences.xml makes
        /// construction throw if the file or its ConnectionSettings node cannot be read.
        /// </summary>
        public PDFSnSLicenseManager(LoggingConfiguration loggingConfiguration)
        {
            _LicenseOperation = LicenseOperation.Validating;

            _licenseDetails = new PDFSnSLicenseDetails();

            _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.Notset;

            _SetCheckPointURL = true;

            LogManager.Configuration = loggingConfiguration;
            _logger = LogManager.GetCurrentClassLogger();
            _FromActivation = false;
            _IsEvaluation = true;

            try
            {
                // Calling _controlfp with a mask of 0 changes nothing and returns the current
                // control word, which ValidateLicense restores after the protector runs.
                DefaultCW = _controlfp(0, 0);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No msvcrt _controlfp (Mono on Linux): DefaultCW stays 0 and is never restored.
            }

            SSCP = new SSCProtectorClass();
            SSCP.OnAttemptReleaseCP += SSCP_OnAttemptReleaseCP;
            SSCP.OnAttemptDeactivate += SSCP_OnAttemptDeactivate;

            // The ConnectionSettings node is deserialized straight from the loaded document, so
            // the preferences file must contain /PDFSnSPreferences/ConnectionSettings.
            XmlSerializer connection_setiings_xml_ser = new XmlSerializer(typeof(ConnectionSettings));
            XmlDocument doc = new XmlDocument();
            doc.Load(PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml");

            _connection_settings = (ConnectionSettings)connection_setiings_xml_ser.Deserialize(new XmlNodeReader(doc.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Asks the protector for its full serial-number list and keeps only the entry that
        /// ExtractSerialNumber selects; when there is none, the stored serial becomes an empty
        /// string.
        /// </summary>
        public void PopulateSerialNumber()
        {
            string strAllSerialNumbers = "";
            this.SSCP.GetAllSerialNumbers(out strAllSerialNumbers);
            _SerialNumber = ExtractSerialNumber(strAllSerialNumbers);
        }

        /// <summary>
        /// Stores the integer the protector returns as the machine fingerprint, in decimal text;
        /// the host name it also returns is not used.
        /// </summary>
        public void PopulateMachineFingerPrint()
        {
            int nFingerPrints = -1;
            string szHostMachineName = "";
            this.SSCP.GetHostMachineFingerPrints(out nFingerPrints, out szHostMachineName);
            _MachineFingerPrint = nFingerPrints.ToString();
        }

        /// <summary>
        /// Passes a manually obtained activation code to the protector and returns the protector's
        /// raw return code without interpreting it; callers such as the manual activation form
        /// decide what the code means.
        /// </summary>
        public int ActivateLicenseUsingAuthorizationID(string AuthorizationID)
        {
            int return_code = 0;
            SSCP.InputActivationCode(AuthorizationID, out return_code);
            return return_code;
        }

        /// <summary>
        /// A lighter check than ValidateLicense: it only confirms expiration, returns false for an
        /// expired license without opening any dialog, and turns every other failure into a
        /// localized exception.
        /// </summary>
        public bool RevalidateLicense()
        {
            _logger.Info("Re-Validating the license file.");

            int return_code = -1;
            // The named mutex keeps this protector call from overlapping with license-file access
            // from other instances or processes.
            s_MTXLicenseManager.WaitOne();
            SSCP.ValidateExpiration(out return_code);
            s_MTXLicenseManager.ReleaseMutex();

            // Both success codes return true; the only difference between them is the value left
            // in _IsEvaluation.
            switch ((RETURNCODES)return_code)
            {
                case RETURNCODES.CP_SUCCESS_VALIDATE_EVAL:
                    _IsEvaluation = true;
                    _logger.Info("Successfully re-validated license file.");
                    return true;
                case RETURNCODES.CP_SUCCESS_VALIDATE:
                    _IsEvaluation = false;
                    _logger.Info("Successfully re-validated license file.");
                    return true;
                case RETURNCODES.CP_EXPIRED_VALIDATION_FAILED:
                    _logger.Info("License file expired.");
                    return false;
                case RETURNCODES.CP_MISSING_MACHINE_LICENSE_FILE:
                    _logger.Info("License file missing.");
                    throw new Exception(PLM["MSG_MISSING_MAIN_LF"]);
                case RETURNCODES.CP_CORRUPTED_SYSTEM:
                    _logger.Info("License file corrupted.");
                    throw new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]);
                case RETURNCODES.CP_CORRUPT_TIMESTAMP:
                    _logger.Info("User has turned the clock back.");
                    throw new Exception(PLM["MSG_FALSE_CLOCK_TURNED_BACK"]);
                case RETURNCODES.CP_WEB_ERROR_80070005:
                    _logger.Info("Access denied while accessing license file.");
                    throw new Exception(PLM["MSG_MLF_ACCESS_DENIED"]);
                case RETURNCODES.CP_WEB_ERROR_80070021:
                    _logger.Info("Read only attribute is set on the license file.");
                    throw new Exception(PLM["MSG_MLF_READONLY"]);
                case RETURNCODES.CP_CONNECTION_FAILED:
                    _logger.Info("Connection failed with the license server.");
                    throw new Exception(PLM["MSG_NO_CONNECTION_TO_SERVER"]);
                default:
                    _logger.Info("Unknown error occurred while re-validating the license. Error code: " + return_code.ToString());
                    throw new Exception(PLM["MSG_ERROR_REVALIDATING"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString());

            }
        }

        /// <summary>
        /// Starts deactivation through the protector, which consults SSCP_OnAttemptDeactivate
        /// through its event. On success it reports the deactivation id to the web service and
        /// shows a message chosen by how the license was activated. It returns true only for a
        /// fresh deactivation, and any exception is logged and shown, with false returned.
        /// </summary>
        public bool DeactivateLicense()
        {
            try
            {
                _logger.Debug("----------------------------------------");
                _logger.Debug("User initiated the deactivation process.");
                _logger.Debug("----------------------------------------");

                // Sets the certificate check for the whole process: from here on, HTTPS
                // connections made through ServicePointManager accept a server certificate only
                // when there are no SSL policy errors.
                ServicePointManager.ServerCertificateValidationCallback = 
                    delegate(object sender2, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
                    {
                        return errors == SslPolicyErrors.None;
                    };

                int return_code;
                string szHostMachineName;
                s_MTXLicenseManager.WaitOne();
                SSCP.RequestDeactivation(out szHostMachineName, out return_code);
                s_MTXLicenseManager.ReleaseMutex();

                // A license that is already deactivated gives false without a message; any other
                // unknown code becomes an exception that the outer catch shows to the user.
                switch ((RETURNCODES)return_code)
                {
                    case RETURNCODES.CP_SUCCESS_DEACTIVATED:
                       
                        _logger.Debug("License successfully deactivated.");

                        try
                        {
                            _logger.Debug("Finalizing via Licensing Web Service");
                            // Failure to finalize is only logged: the local deactivation has
                            // already succeeded, so the method continues to its confirmation and
                            // still returns true.
                            LicensingService _LS = new LicensingService();

                            Int32 nPort;
                            Boolean bUseProxy, bByPass, bAuthentication;
                            string szHost, szUsername, szPassword;
                            // Uses the saved preferences rather than the system proxy; credentials
                            // are attached only when the preferences enable proxy authentication.
                            GetProxyServerDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication, out szUsername, out szPassword);

                            if (bUseProxy)
                            {
                                WebProxy _CliProxy = new WebProxy(szHost, nPort);
                                _CliProxy.BypassProxyOnLocal = bByPass;

                                if (bAuthentication)
                                {
                                    NetworkCredential myCred = new NetworkCredential(szUsername, szPassword);
                                    _CliProxy.UseDefaultCredentials = false;
                                    _CliProxy.Credentials = myCred;

                                }
                                _LS.Proxy = _CliProxy;
                            }

                            // Sends the id that SSCP_OnAttemptDeactivate obtained, or -1 if no id
                            // was received.
                            _LS.FinalizeDeactivationProcess(_DeactivationId);
                        }
                        catch (Exception e)
                        {
                            _logger.ErrorException("Unable log the finalization of deactivation process. Reason: Failed to communicate with the PSS Licensing Web Service", e);
                            // we dont care
                        }

                        _logger.Debug("Deactivation DONE");

                        // A serial-number activation gets the three-part confirmation message; a
                        // manual activation gets the single alternative message.
                        if (_AutomatedActivated)
                        {
                            if (_showGUI)
                            {
                                MessageBox.Show(PLM["PSS_LDP_CONFIRMED_MESSAGE_1"] + "\r\n\r\n" +
                                                   PLM["PSS_LDP_CONFIRMED_MESSAGE_2"] + "\r\n\r\n" +
                                                   PLM["PSS_LDP_CONFIRMED_MESSAGE_3"],
                                                   PLM["MSG_TITLE"],
                                                   MessageBoxButtons.OK,
                                                   MessageBoxIcon.Information);

                            }

                        }
                        else
                        {
                            if (_showGUI)
                            {
                                MessageBox.Show(PLM["PSS_LDP_CONFIRMED_MESSAGE_4"],
                                                  PLM["MSG_TITLE"],
                                                  MessageBoxButtons.OK,
                                                  MessageBoxIcon.Information);

                            }

                        }
                        return true;
                    case RETURNCODES.CP_SUCCESS_DEACTIVATED_ALREADY:
                        return false;
                    default:
                        throw (new Exception(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + return_code.ToString()));
                }

            }
            catch (Exception e)
            {
                _logger.ErrorException("Exception occurred while deactivating the license", e);
                MessageBox.Show(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + e.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Shows the expired-license form with this manager attached; cancelling warns the user and
        /// yields false, any other result yields true.
        /// </summary>
        private bool ActivateExpiredLicense()
        {
            _logger.Info("License file has expired so going to show the License Activation dialog.");

            var licenseExpiredFrm = new PDFSnSLicenseExpiredFrm { LicenseManager = this };
            if (licenseExpiredFrm.ShowDialog() == DialogResult.Cancel)
            {
                _logger.Info("User cancelled the license activation process.");
                MessageBox.Show(PLM["MSG_LICENSE_ACTIVATION_CANCELED"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs a dialog loop until a return. On the first pass it releases copy protection; if
        /// that release ended in manual activation, it returns at once. Otherwise it auto-activates
        /// the entered serial, retrying once with other settings after a connection failure. A
        /// failing return code or an exception brings the serial dialog back, while a connection
        /// failure returns the decision of HandleReturnCode's connection dialog.
        /// </summary>
        public bool RegisterProduct()
        {
            // Set before any return code is handled, so expired codes seen during registration are
            // treated as success.
            RegisteringProduct = true;

            _logger.Info("Going to register the product.");

            var bFailed = false;

            var firstTime = true; //FIRSTTIME


            // bFailed never becomes true, so the loop ends only through one of the return
            // statements inside it.
            do
            {
                _logger.Info("Showing the serial number dialog to get the serial number from the user.");

                var licenseActivationFrm = new PDFSnSLicenseActivationFrm();
                // Cancel is the only way out of the loop without an activation result.
                if (licenseActivationFrm.ShowDialog() == DialogResult.Cancel)
                {
                    _logger.Info("User cancelled the license activation process.");

                    return false;
                }

                // Copy protection is released only once per call; firstTime is cleared here, so
                // every pass, including the first, then picks the direct settings for its first
                // activation attempt.
                if (firstTime) // FIRSTTIME
                {
                    if (!ReleaseCopyProtection())
                    {

                        _logger.Info("Error occurred while releasing copy protection during product registration process.");
                        return false;
                    }
                    firstTime = false;
                }

                // Set by the manual-activation branch of HandleReturnCode during the release just
                // above; the manual activation has replaced the serial-number activation.
                if (ProductRegisteredManually)
                    return true;

                _LicenseOperation = LicenseOperation.Registring;


                Int32 return_code = -1;

                string serial_num = licenseActivationFrm.License;

                _logger.Info("Setting the communication settings for the license file.");
                /* DIRECT / IEBASED */
                if (!firstTime)
                {
                    _logger.Info("Setting the communication settings for the license file.DIRECT");
                    SetCommunicationSettingsDirect();
                }
                else
                {
                    _logger.Info("Setting the communication settings for the license file.IE Based");
                    SetCommunicationSettings(true);
                }


                _logger.Info("Validating the serial number the user has provided.");
                // Settings are reset after every attempt so the checkpoint URL never outlives the
                // call it was set for.
                SSCP.AutoActivateSerialNumber(serial_num, out return_code);

                _logger.Info("Resetting the communication settings.");
                ResetCommunicationSettings();

                // Only a connection failure causes a second attempt, and because firstTime is
                // already false, that attempt uses the IE-derived proxy.
                if (return_code == (int)RETURNCODES.CP_CONNECTION_FAILED)
                {
                    if (!firstTime)
                    {
                        _logger.Info("Setting the communication settings for the license file.IE Based");
                        SetCommunicationSettings(true);
                    }
                    else
                    {
                        _logger.Info("Setting the communication settings for the license file.Proxy Based");
                        SetCommunicationSettings(false);
                    }

                    _logger.Info("Validating the serial number the user has provided.");
                    SSCP.AutoActivateSerialNumber(serial_num, out return_code);


                    _logger.Info("Resetting the communication settings.");
                    ResetCommunicationSettings();
                }

                try
                {
                    // Makes a trial-license return code count as an immediate success instead of
                    // opening the trial dialog.
                    _FromActivation = true;

                    // A connection failure is not retried through the loop: HandleReturnCode's
                    // dialog result, including a successful manual activation, is returned as it
                    // stands.
                    if (return_code == (int)RETURNCODES.CP_CONNECTION_FAILED)
                    {
                        return HandleReturnCode(return_code);
                    }

                    // A false result brings the serial dialog back without a message; the only
                    // exception is a deactivated code, which shows its own message first.
                    if (!HandleReturnCode(return_code))
                        continue;

                    _logger.Info("License has been successfully activated.");

                    MessageBox.Show(PLM["MSG_LICENSE_ACTIVATED"],
                    PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return true;
                }
                catch (Exception ex)
                {
                    // Exceptions thrown by HandleReturnCode carry localized text, which is shown
                    // as it is before the serial dialog appears again.
                    _logger.ErrorException("Error occurred while activating the license", ex);

                    MessageBox.Show(ex.Message,
                        PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    continue;
                }
            } while (!bFailed);

            return false;
        }

        /// <summary>
        /// Performs the same sequence as a single pass of RegisterProduct, but takes the serial
        /// number from the encrypted key file, so no dialog asks for it and a failure is not
        /// retried. Success shows the auto-activation message; an exception shows a generic failure
        /// message and returns false.
        /// </summary>
        private bool RegisterProductUsingKeyFile()
        {
            RegisteringProduct = true;

            _logger.Info("Serial number file exist and going to register the product.");

            // firstTime is cleared right after the release, so the direct settings are used for
            // the first attempt and IE-derived settings for the retry.
            var firstTime = true; //FIRSTTIME

            if (firstTime)
            {
                if (!ReleaseCopyProtection())
                {
                    _logger.Info("Error occurred while releasing copy protection during product registration process.");
                    return false;
                }
                firstTime = false;
            }


            _LicenseOperation = LicenseOperation.Registring;

            Int32 return_code = -1;

            _logger.Info("Setting the communication settings for the license file.");
            /* DIRECT / IEBASED */
            if (!firstTime)
            {
                _logger.Info("Setting the communication settings for the license file.DIRECT");
                SetCommunicationSettingsDirect();
            }
            else
            {
                _logger.Info("Setting the communication settings for the license file.IE Based");
                SetCommunicationSettings(true);
            }

            _logger.Info("Validating the serial number the user has provided.");
            // The key file is read and decrypted again for each attempt; a file that cannot be
            // decrypted throws from GetSerialNumberFromFile.
            SSCP.AutoActivateSerialNumber(GetSerialNumberFromFile(), out return_code);

            _logger.Info("Resetting the communication settings.");
            ResetCommunicationSettings();

            // As in RegisterProduct, a second attempt happens only for a connection failure.
            if (return_code == (int)RETURNCODES.CP_CONNECTION_FAILED)
            {
                if (!firstTime)
                {
                    _logger.Info("Setting the communication settings for the license file.IE Based");
                    SetCommunicationSettings(true);
                }
                else
                {
                    _logger.Info("Setting the communication settings for the license file.Proxy Based");
                    SetCommunicationSettings(false);
                }


                _logger.Info("Validating the serial number the user has provided.");
                SSCP.AutoActivateSerialNumber(GetSerialNumberFromFile(), out return_code);

                _logger.Info("Resetting the communication settings.");
                ResetCommunicationSettings();
            }

            try
            {
                _FromActivation = true;

                // When the key file exists, HandleReturnCode throws for a connection failure, so
                // this path ends in the catch below.
                if (return_code == (int)RETURNCODES.CP_CONNECTION_FAILED)
                {
                    return HandleReturnCode(return_code);
                }

                if (!HandleReturnCode(return_code))
                    return false;

                _logger.Info("License has been successfully activated.");

                MessageBox.Show(PLM["MSG_SUCCES_AUTO_ACTIV_LICENSE"],
                    PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);

                return true;
            }
            catch (Exception ex)
            {
                _logger.ErrorException("Error occurred while activating the license", ex);

                MessageBox.Show("Failed to activate the license." + PLM["MSG_CONTCT_ADMN"],
                    PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Reached only after the catch has shown the failure message.
            return false;
        }

        /// <summary>
        /// Calls auto-activation with a fixed placeholder authorization id so that the protector
        /// performs the copy-protection release. It tries the direct settings first and the IE
        /// proxy once after a connection failure, then lets HandleReturnCode judge the result.
        /// </summary>
        private bool ReleaseCopyProtection()
        {
            _LicenseOperation = LicenseOperation.ReleasingCopyProtection;

            _logger.Info("Going to release the copy protection from the license.");

            Int32 return_code = -1;

            // Set before the call so that a trial return code is accepted as success without the
            // trial dialog.
            _FromActivation = true;

            // Placeholder in the four-groups-of-four serial format; it is sent instead of a real
            // serial during the release.
            string authorizationID = "XXXX-XXXX-XXXX-XXXX";

            _logger.Info("Setting the communication setting for the license file.DIRECT");
            SetCommunicationSettingsDirect();

            _logger.Info("Releasing the copy protection form the license file.");
            SSCP.AutoActivateSerialNumber(authorizationID, out return_code);

            _logger.Info("Reseting the communication setting from the license file.DIRECT");
            ResetCommunicationSettings();


            // Only a connection failure triggers the retry through the system (IE) proxy; every
            // other code goes straight to HandleReturnCode.
            if (return_code == (int)RETURNCODES.CP_CONNECTION_FAILED)
            {
                _logger.Info("Setting the communication setting for the license file.IE BASED");
                SetCommunicationSettings(true);

                _logger.Info("Releasing the copy protection form the license file.");
                SSCP.AutoActivateSerialNumber(authorizationID, out return_code);

                _logger.Info("Reseting the communication setting from the license file.IE BASED");
                ResetCommunicationSettings();
            }

            // HandleReturnCode may show dialogs or throw; its exceptions are not caught here, so
            // they reach the caller's catch.
            var result = HandleReturnCode(return_code);

            if (result)
            {
                _logger.Info("Copy protection has been successfully released.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// If the encrypted key file exists, this hands over to automatic registration and does not
        /// show the trial dialog. Otherwise it works out how much of the trial period is used and
        /// shows the release form, returning true only when that form closes with OK.
        /// </summary>
        private bool Release(bool bLicenseExpired)
        {
            if (IsSerialNumberFileExists())
            {
                return RegisterProductUsingKeyFile();
            }
            _logger.Info("Going to show the trial license dialog.");
            var licenseExpiredFrm = new PDFSnSReleaseCopyProtectionFrm();

            int ExecutionLimit, ExecutionPerformed, nTemp, year, month, day, hour, minute;
            bool b;

            // Only the expiry date is used; the results of the period-date call are discarded into
            // nTemp and b.
            SSCP.GetExpireDate(out year, out month, out day, out hour, out minute, out b);
            SSCP.GetExpirePeriodDate(out nTemp, out nTemp, out nTemp, out nTemp, out nTemp, out b);

            // The first output is the length of the trial period in days, used as the limit; the
            // second is discarded.
            SSCP.GetExpirePeriodDuration(out ExecutionLimit, out nTemp);
            // Both dates are in UTC, so the remaining time does not depend on the local time zone.
            DateTime dtNow = DateTime.Now.ToUniversalTime();
            DateTime dtExpireDate = new DateTime(year, month, day, hour, minute, 0, DateTimeKind.Utc);

            TimeSpan ts = dtExpireDate.Subtract(dtNow);
            nTemp = ts.Days;
            // Days used equals the limit minus whole days left; TimeSpan.Days truncates toward
            // zero. For example, a limit of 30 with 9 days 23 hours left gives 9, so 21 days are
            // used. After expiry, Days is negative, and the result exceeds the limit.
            ExecutionPerformed = ExecutionLimit - nTemp;

            licenseExpiredFrm.ExecutionLimit = ExecutionLimit;
            licenseExpiredFrm.ExecutionPerformed = ExecutionPerformed;
            licenseExpiredFrm.LicenseExpired = bLicenseExpired;

            licenseExpiredFrm.LicenseManager = this;

            // Any result other than OK, including closing the form, counts as refusal.
            if (licenseExpiredFrm.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Answers the protector's release request with an empty activation code, so no code is
        /// supplied through this event.
        /// </summary>
        private void SSCP_OnAttemptReleaseCP(string ReleaseCPAuthRequestCode, out string InputActivationCode)
        {
            InputActivationCode = "";
        }

        /// <summary>
        /// Picks the serial that follows the first "3=" in the protector's comma-separated list.
        /// For "1=x,3=ABCD-EFGH-IJKL-MNOP,5=y" it returns "ABCD-EFGH-IJKL-MNOP". It returns an
        /// empty string for null input or when "3=" is absent.
        /// </summary>
        public string ExtractSerialNumber(string allSerialNumbers)
        {
            if (allSerialNumbers == null)
            {
                return "";
            }

            int nStart = allSerialNumbers.IndexOf("3=");

            if (nStart < 0)
            {
                return "";
            }
            
            // The comma search starts at the match, so earlier commas in the list are ignored.
            int nEnd = allSerialNumbers.IndexOf(",", nStart);
            
            if (nEnd < 0)
            {
                // When there is no comma after the match, the entry is the last one in the list,
                // and everything after "3=" is returned.
                return allSerialNumbers.Substring(nStart + 2);
            }

            // Otherwise exactly 19 characters are taken, the length of four groups of four
            // separated by three dashes; Substring throws if fewer than 19 characters remain.
            return allSerialNumbers.Substring(nStart + 2, 19);
        }

        /// <summary>
        /// Handler through which the protector asks whether deactivation may go ahead. It confirms
        /// with the user, then identifies the serial number, either read from the license or typed
        /// in for a manual activation. It registers the deactivation with the licensing web service
        /// and, for serial activations, checks the serial back in through the protector. Every path
        /// assigns AllowDeactivate, and true is given only when all required steps succeed.
        /// </summary>
        private void SSCP_OnAttemptDeactivate(out bool AllowDeactivate)
        {
            try
            {
                // Without a GUI, the initial confirmation dialog is skipped and the flow continues
                // as though the user agreed.
                if (_showGUI)
                {
                    _logger.Debug("Confirmation dialog shown");

                    var licenseDeactivationConfirmationForm = new LicenseDeactivationConfirmationForm();
                    if (licenseDeactivationConfirmationForm.ShowDialog() != DialogResult.OK)
                    {
                        _logger.Debug("User cancelled the license deactivation process.");
                        AllowDeactivate = false;
                        return;
                    }
                    _logger.Debug("User continued the deactivation process");
                }
                // check whether the license was activated with a serial number or manually

                string strAllSerialNumbers = "";
                // The serial is read from the protector again rather than from _SerialNumber, so
                // the decision reflects the current license.
                this.SSCP.GetAllSerialNumbers(out strAllSerialNumbers);
                string serial_number = ExtractSerialNumber(strAllSerialNumbers);

                // An empty serial means the license holds no "3=" entry, which this code treats as
                // a manual activation.
                if (serial_number == "")
                {
                    _logger.Debug("License was activated manually");
                    _AutomatedActivated = false;

                    // The serial-entry form is shown even when _showGUI is false, because a manual
                    // activation has no stored serial to send.
                    var licenseDeactivationFrm = new PDFSnSLicenseDeActivationFrm();

                    // show serial number form
                    if (licenseDeactivationFrm.ShowDialog() == DialogResult.Cancel)
                    {
                        _logger.Debug("User refuse to enter the serial number, so canceling the deactivation process.");

                        AllowDeactivate = false;
                        return;
                    }

                    serial_number = licenseDeactivationFrm.License;

                    _logger.Debug("User entered a serial number");

                }
                else
                {
                    _logger.Debug("Activated using Serial Number");
                    // For serial activations, the user confirms the serial that will be
                    // deactivated, unless the GUI is turned off.
                    _AutomatedActivated = true;

                    if (_showGUI)
                    {
                        if (MessageBox.Show(PLM["PSS_LDP_CONFIRMATION_MESSAGE_5"] + " " + serial_number, PLM["PSS_LDP_MAIN_TITLE"], MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
                        {
                            _logger.Debug("User cancelled the deactivation of the license.");
                            AllowDeactivate = false;
                            return;

                        }

                    }
                    

                }

              
                
                // The fingerprint, host name and first resolved address form part of the
                // deactivation record sent to the web service.
                int nFingerPrints = -1;
                string szHostMachineName = "";
                this.SSCP.GetHostMachineFingerPrints(out nFingerPrints, out szHostMachineName);
                _logger.Debug("Machine's Finger Print: " + nFingerPrints.ToString());
                
                string szHostName = Dns.GetHostName();
                IPAddress[] addresses = Dns.GetHostAddresses(szHostName);
                string szIPAddress = "";
                // Only the first resolved address is reported; if none resolves, an empty string
                // is sent.
                if (addresses.Length > 0)
                {
                    szIPAddress = addresses[0].ToString();
                }

                _logger.Debug("Host Name: " + szHostName);
                _logger.Debug("IP Address: " + szIPAddress);

                string szOSVersion, szPSSVersion;

                // Supplies the OS version passed to the web service; the product version it also
                // returns is not used here.
                PDFUtils.GetVersionIfo(out szOSVersion, out szPSSVersion);
                try
                {
                    _logger.Debug("Communicating with the Licensing Web Service");
                    LicensingService _LS = new LicensingService();

                    Int32 nPort;
                    Boolean bUseProxy, bByPass, bAuthentication;
                    string szHost, szUsername, szPassword;

                    // The web service call uses the saved preferences for its proxy, not the
                    // settings applied to the protector.
                    GetProxyServerDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication, out szUsername, out szPassword);

                    if (bUseProxy)
                    {
                        WebProxy _CliProxy = new WebProxy(szHost, nPort);
                        _CliProxy.BypassProxyOnLocal = bByPass;

                        if (bAuthentication)
                        {
                            NetworkCredential myCred = new NetworkCredential(szUsername, szPassword);
                            _CliProxy.UseDefaultCredentials = false;
                            _CliProxy.Credentials = myCred;

                        }
                        _LS.Proxy = _CliProxy;
                    }


                    // The last argument is 0 for a serial activation and 1 for a manual one; the
                    // returned id is kept for FinalizeDeactivationProcess in DeactivateLicense.
                    _DeactivationId = _LS.InitiateDeactivationProcess("PDF Sign&Seal",
                                                                      szOSVersion,
                                                                      "Win-32bit",
                                                                      nFingerPrints.ToString(),
                                                                      serial_number,
                                                                      szIPAddress,
                                                                      (_AutomatedActivated == true ? 0 : 1));


                    // A negative id means the service reported an internal error, and deactivation
                    // is refused.
                    if (_DeactivationId < 0)
                    {
                        _logger.Debug("Some internal error occurred at PSS Licensing Web Service. Error code 103");
                        MessageBox.Show(PLM["PSS_LDP_WEB_SERVICE_INTERNAL_ERROR"] + " [101]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + @"Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        AllowDeactivate = false;
                        return;
                    }
                    _logger.Debug("Deactivation ID received: " + _DeactivationId.ToString());
                }
                catch (Exception ex)
                {
                    // Without a GUI, the failure is wrapped in a ConnectionSettingsException,
                    // which the outer catch of this handler logs and reports.
                    if (!_showGUI)
                    {
                        AllowDeactivate = false;
                        throw new ConnectionSettingsException(PLM["PSS_LDP_WEB_SERVICE_CONNECTION_ERROR"] + " [102]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + @"Logs", ex);
                    }
                    _logger.ErrorException("Error occurred while communicating with the PSS Licensing Web Service.", ex);
                    MessageBox.Show(PLM["PSS_LDP_WEB_SERVICE_CONNECTION_ERROR"] + " [102]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + @"Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    AllowDeactivate = false;
                    return;
                }


                // Manual activations have no serial to check in, so once the web service accepts
                // them, deactivation is allowed.
                if (!_AutomatedActivated)
                {
                    AllowDeactivate = true;
                    return;
                }
          
                _logger.Debug("Communicating with the CP");

                try
                {
                    // Applies the proxy settings from the preferences for the check-in; if they
                    // cannot be applied, the exception goes to the catch below.
                    SetCommunicationSettings(false);

                    Int32 nRet = -1;

                    SSCP.SNCheckInBySN(serial_number, out nRet);

                    // Only a successful check-in lets the method reach the final allow; each
                    // failure code becomes an exception with a message for the user.
                    switch ((RETURNCODES)nRet)
                    {
                        case RETURNCODES.CP_SUCCESS_SNBI:
                            _logger.Debug("Successfully checked-in via CP");
                            break;
                        case RETURNCODES.CP_NO_SERIAL_NO:
                            throw (new Exception(PLM["PSS_LDP_WEB_SERVER_INVALID_SERIAL_NUMBER"]));
                        case RETURNCODES.CP_CONNECTION_FAILED:
                            throw (new Exception(PLM["PSS_LDP_WEB_SERVER_CONNECTION_ERROR"] + " [103]\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + PDFUtils.PDFSnSAppDataPath + @"Logs"));
                        default:

                            // For unknown codes, the protector's own message text is appended to
                            // the generic error.
                            string contractErrorMessage = "";
                            SSCP.ReturnCodeToMessage(nRet, out contractErrorMessage);
                            throw (new Exception(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + contractErrorMessage));
                    }

                }
                catch (Exception ex)
                {
                    _logger.ErrorException("Error occurred while communicating with the PSS Licensing Server.", ex);
                    MessageBox.Show(ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    AllowDeactivate = false;
                    return;
                }
                finally
                {
                    // Clears the checkpoint URL whether the check-in succeeded or threw.
                    ResetCommunicationSettings();
                }

                AllowDeactivate = true;

            }
            catch (ConnectionSettingsException ex)
            {
                // Catches the wrapped connection error from the non-GUI path above and reports its
                // message as an error.
                AllowDeactivate = false;
                _logger.ErrorException("Error occurred while deactivating the License.", ex);
                MessageBox.Show(ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.ErrorException("Error occurred while deactivating the License.", ex);
                MessageBox.Show(PLM["PSS_LDP_WEB_SERVER_UNKNOWN_ERROR"] + " " + ex.Message, PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                AllowDeactivate = false;
            }

        }

        /// <summary>
        /// Prepares the protector for an online call: it sets the checkpoint URL, when allowed, and
        /// a proxy taken either from the system (IE) settings or from the saved preferences. If the
        /// protector rejects the proxy, the URL is cleared and a localized exception is thrown, so
        /// callers that continue must call ResetCommunicationSettings afterwards.
        /// </summary>
        void SetCommunicationSettings(bool overrideIE)
        {
            string szCheckPointURL;

            if (_SetCheckPointURL)
            {
                szCheckPointURL = "https://www.dallanix.com/licensing2/checkpointservice.asmx";
                SSCP.SetCheckPointURL(szCheckPointURL);
            }

            int nPort;
            Boolean bUseProxy, bByPass, bAuthentication, bProxySet;
            string szHost, szUsername, szPassword;

            if (overrideIE)
            {
                GetproxyServerDetailsFromIE(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication, out szUsername, out szPassword);
            }
            else
            {
                GetProxyServerDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication, out szUsername, out szPassword);
            }

            // The bypass flag is computed but not passed; the protector receives only the
            // use-proxy flag, host, port and credentials.
            SSCP.SetProxyServerInfo(bUseProxy, szHost, nPort, bAuthentication, szUsername, szPassword, out bProxySet);

            if (bProxySet == false)
            {
                SSCP.SetCheckPointURL("");
                throw new Exception(PLM["MSG_ERROR_CONFIGURING_COMMUNICATION_SETTINGS"]);
            }
        }
        /// <summary>
        /// Same as SetCommunicationSettings, but with no proxy at all, so the protector connects
        /// directly.
        /// </summary>
        void SetCommunicationSettingsDirect()
        {
            string szCheckPointURL;

            if (_SetCheckPointURL)
            {
                szCheckPointURL = "https://www.dallanix.com/licensing2/checkpointservice.asmx";
                SSCP.SetCheckPointURL(szCheckPointURL);
            }

            int nPort;
            Boolean bUseProxy = false, bByPass = false, bAuthentication = false, bProxySet;
            string szHost, szUsername, szPassword;
           
            // Always yields no proxy and empty credentials; it also reloads the preference file
            // into _connection_settings.
            GetDirectConnectionDetails(out bUseProxy, out szHost, out nPort, out bByPass, out bAuthentication, out szUsername, out szPassword);

            SSCP.SetProxyServerInfo(bUseProxy, szHost, nPort, bAuthentication, szUsername, szPassword, out bProxySet);

            if (bProxySet == false)
            {
                SSCP.SetCheckPointURL("");
                throw new Exception(PLM["MSG_ERROR_CONFIGURING_COMMUNICATION_SETTINGS"]);
            }
        }
        /// <summary>
        /// Undoes the URL part of the communication settings; the proxy information given to the
        /// protector is not changed here.
        /// </summary>
        void ResetCommunicationSettings()
        {
            if (_SetCheckPointURL)
            {
                SSCP.SetCheckPointURL("");
            }
        }
        /// <summary>
        /// Reads the system default web proxy for the licensing host. The use-proxy output is
        /// always true, and credentials are taken from the proxy's Basic credential, if it has one.
        /// </summary>
        void GetproxyServerDetailsFromIE(out Boolean bUseProxy, out string szHost, out Int32 nPort, out Boolean bByPass, out Boolean bAuthentication, out string szUsername, out string szPassword)
        {
            // DefaultWebProxy reflects the system (IE) proxy configuration on .NET Framework.
            IWebProxy proxyObj = WebRequest.DefaultWebProxy;
            Uri destinationUri = new Uri("http://www.dallanix.com");
            Uri proxyUri = proxyObj.GetProxy(destinationUri);

            bUseProxy = true;
            bByPass = bAuthentication = false;

            // GetProxy returns the destination itself when no proxy applies, so inequality means a
            // proxy is in use.
            if (proxyUri != destinationUri)
            {
                szHost = proxyUri.Host;
                nPort = proxyUri.Port;
                bByPass = proxyObj.IsBypassed(destinationUri);

                if (proxyObj.Credentials != null)
                {
                    // Only a Basic credential is looked up; if one is found, the method returns at
                    // once with the proxy host, port and credentials filled in.
                    NetworkCredential nwCred = proxyObj.Credentials.GetCredential(destinationUri, "Basic");
                    if (nwCred != null)
                    {
                        bAuthentication = true;
                        szUsername = nwCred.UserName;
                        szPassword = nwCred.Password;
                        return;
                    }
                }
            }

            szHost = "";
            nPort = 0;
            szUsername = "";
            szPassword = "";

        }
        /// <summary>
        /// Reloads the preferences like the other detail methods, but ignores them and reports a
        /// direct connection with empty host, port 0 and no authentication.
        /// </summary>
        void GetDirectConnectionDetails(out Boolean bUseProxy, out string szHost, out Int32 nPort, out Boolean bByPass, out Boolean bAuthentication, out string szUsername, out string szPassword)
        {
            XmlSerializer connection_setiings_xml_ser = new XmlSerializer(typeof(ConnectionSettings));
            XmlDocument doc = new XmlDocument();
            doc.Load(PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml");

            _connection_settings = (ConnectionSettings)connection_setiings_xml_ser.Deserialize(new XmlNodeReader(doc.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));

            // Every out parameter must be assigned before returning, so each is set to its empty
            // or false value.
            szHost = szUsername = szPassword = "";
       
            nPort = 0;
            bByPass = bAuthentication = bUseProxy = false;
            
        }

        /// <summary>
        /// Builds proxy details from the saved preferences. With the proxy turned off, it returns
        /// after the defaults; with the IE type, it reads the system proxy and any Basic
        /// credential; with a custom proxy, it copies address, port, bypass and authentication
        /// values from the file.
        /// </summary>
        void GetProxyServerDetails(out Boolean bUseProxy, out string szHost, out Int32 nPort, out Boolean bByPass, out Boolean bAuthentication, out string szUsername, out string szPassword)
        {
            XmlSerializer connection_setiings_xml_ser = new XmlSerializer(typeof(ConnectionSettings));
            XmlDocument doc = new XmlDocument();
            doc.Load(PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml");

            _connection_settings = (ConnectionSettings)connection_setiings_xml_ser.Deserialize(new XmlNodeReader(doc.SelectSingleNode("/PDFSnSPreferences/ConnectionSettings")));

          
            // Defaults are assigned first so that the early returns still leave every out
            // parameter with a value.
            szHost = szUsername = szPassword = "";
            nPort = 0;
            bByPass = bAuthentication = bUseProxy = false;

            bUseProxy = _connection_settings.UseProxy;
            if (!bUseProxy)
                return;

            // The IE type reads the system proxy; any other type uses the custom settings stored
            // in the file.
            if (_connection_settings.Proxy.Type == ProxyType.IE)
            {
                IWebProxy proxyObj = WebRequest.DefaultWebProxy;
                Uri destinationUri = new Uri("http://www.dallanix.com");
                Uri proxyUri = proxyObj.GetProxy(destinationUri);

                // When no proxy applies to the destination, host stays empty and port 0, while
                // use-proxy remains true from the preferences.
                if (proxyUri != destinationUri)
                {
                    szHost = proxyUri.Host;
                    nPort = proxyUri.Port;
                    bByPass = proxyObj.IsBypassed(destinationUri);

                    if (proxyObj.Credentials != null)
                    {
                        NetworkCredential nwCred = proxyObj.Credentials.GetCredential(destinationUri, "Basic");
                        if (nwCred != null)
                        {
                            bAuthentication = true;
                            szUsername = nwCred.UserName;
                            szPassword = nwCred.Password;
                            return;
                        }

                    }

                }
                
            }
            else
            {
                // The custom values are copied exactly as deserialized, including credentials,
                // even when authentication is disabled.
                szHost = _connection_settings.Proxy.CustomSettings.Address;
                nPort = _connection_settings.Proxy.CustomSettings.Port;
                bByPass = _connection_settings.Proxy.CustomSettings.ByPassProxy;
                bAuthentication = _connection_settings.Proxy.CustomSettings.Authentication.Enabled;
                szUsername = _connection_settings.Proxy.CustomSettings.Authentication.UserId;
                szPassword = _connection_settings.Proxy.CustomSettings.Authentication.Password;
            }
            
        }

        /// <summary>
        /// Central interpreter for protector return codes. A full-license success marks the license
        /// Activated. Trial and expiry codes either succeed at once during activation or
        /// registration, show the trial dialog, or fill _licenseDetails when the GUI is off. A
        /// connection failure opens a dialog offering proxy setup, manual activation or exit. Most
        /// other codes become exceptions with localized messages, and unrecognized codes include
        /// the numeric code in the message.
        /// </summary>
        private bool HandleReturnCode(int return_code)
        {
            _logger.Info("Handling the return code. Return code:" + return_code.ToString());

            ConnectionErrorMsgBox connectionErrMsgBox;
            PDFSnSLicenseProxyFrm licenseProxyFrm;

            switch ((RETURNCODES)return_code)
            {
                // Only this code marks the license Activated and clears the evaluation flag.
                case RETURNCODES.CP_SUCCESS_VALIDATE:
                    _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.Activated;
                    _IsEvaluation = false;
                    return true;

                // An upgrade validation is treated the same way as a trial: the license stays in
                // evaluation mode.
                case RETURNCODES.CP_SUCCESS_VALIDATE_EVAL:
                case RETURNCODES.CP_SUCCESS_VALIDATE_AFTER_UPGRADE:
                    _IsEvaluation = true;
                    // During activation, the trial code confirms that the protector call
                    // succeeded; the flag is cleared so that a later validation shows the trial
                    // dialog again.
                    if (_FromActivation)
                    {
                        _FromActivation = false;
                        return true;
                    }
                    // With a GUI, the trial dialog's result becomes the validation result; without
                    // one, the trial details are recorded and validation passes.
                    if (_showGUI)
                        return Release(false);
                    else
                    {
                        SetLicenseDetails(false);
                        return true;
                    }

                case RETURNCODES.CP_SUCCESS_CHANGED_PROPERTIES:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.MA_SUCCESS_CONFIGURED_FOR_PRODUCT_CODE:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                // These activation and check-in successes return true without changing the license
                // status or the evaluation flag.
                case RETURNCODES.CP_SUCCESS_ACTIVATED:
                    return true;

                case RETURNCODES.CP_SUCCESS_SNBI:
                    return true;

                case RETURNCODES.CP_INSTALLATION_VALIDATION_FAILED:
                    throw (new Exception(PLM["MSG_INSTALL_DATE_INVALID"]));

                case RETURNCODES.CP_FALSE_NOT_CONFIGURED_FOR_PRODUCT_CODE:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.MACHINE_FINGER_PRINT_MISMATCH:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                // While registering, an expired code is accepted so that the registration can go
                // on. Otherwise, with a GUI, the expired-trial dialog decides the result; without
                // one, the expired details are recorded and validation fails.
                case RETURNCODES.CP_EXPIRED_VALIDATION_FAILED:
                case RETURNCODES.CP_EXPIRED_VALIDATION_FAILED_DUE_CON_INFO:
                    if (RegisteringProduct)
                    {
                        return true;
                    }
                    if (_showGUI)
                        return Release(true);
                    else
                    {
                        SetLicenseDetails(true);
                        return false;
                    }


                case RETURNCODES.CP_MISSING_MACHINE_LICENSE_FILE:
                    throw (new Exception(PLM["MSG_MISSING_MAIN_LF"]));

                case RETURNCODES.CP_CORRUPTED_SYSTEM:
                    _logger.Info("License file corrupted.");
                    throw (new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]));

                case RETURNCODES.CP_INCORRECT_PASSWORD:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                // Running out of serials and an unfinalized state are both accepted as true here;
                // the status is not changed.
                case RETURNCODES.CP_FALSE_OUTOF_SERIALNO:
                    return true;

                case RETURNCODES.CP_FALSE_NOT_FINALIZED:
                    return true;

                // A deactivated license fails validation. The same confirmation text is kept in
                // ErrorMessage so that callers without a GUI can still show it.
                case RETURNCODES.CP_SUCCESS_DEACTIVATED:
                    
                    _logger.Info("License status is: Deactivated");

                    if (_showGUI)
                    {
                        MessageBox.Show(PLM["PSS_LDP_CONFIRMED_MESSAGE_1"] + "\r\n\r\n" +
                                            PLM["PSS_LDP_CONFIRMED_MESSAGE_2"] + "\r\n\r\n" +
                                            PLM["PSS_LDP_CONFIRMED_MESSAGE_3"],
                                            PLM["MSG_TITLE"],
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    }


                    _licenseDetails.ErrorMessage = PLM["PSS_LDP_CONFIRMED_MESSAGE_1"] + "\r\n\r\n" +
                                        PLM["PSS_LDP_CONFIRMED_MESSAGE_2"] + "\r\n\r\n" +
                                        PLM["PSS_LDP_CONFIRMED_MESSAGE_3"];
                    return false;

                case RETURNCODES.CP_SUCCESS_DEACTIVATED_ALREADY:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                // A full license found on a machine it was not activated for is reported as not
                // authorized.
                case RETURNCODES.CP_SUCCESS_NEED_REVOCATION:
                    _logger.Info("Full version license has been copied to another machine without deactivating the license.");
                    throw (new Exception(PLM["MSG_SYSTEM_NOT_AUTHORIZED"]));

                case RETURNCODES.CP_SUCCESS_NEED_REVOCATION_ALREADY:
                    throw (new Exception(PLM["MSG_LICENSE_NEEDS_RECOVERY"]));

                case RETURNCODES.CP_SUCCESS_NOT_DEACTIVATED:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_INVALID:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));


                case RETURNCODES.CP_REMOTELY_DEACTIVATED:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_REMOTELY_DEACTIVATED_ALREADY:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));


                case RETURNCODES.CP_WEB_ERROR_80070005:
                    throw (new Exception(PLM["MSG_MLF_ACCESS_DENIED"]));

                case RETURNCODES.CP_WEB_ERROR_80070021:
                    throw (new Exception(PLM["MSG_MLF_READONLY"]));

                case RETURNCODES.CP_AUTO_ACTIV_OPERATION_PENDING:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIV_CONTRACT_DOWNLOADED:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIVATION_FAILED:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIV_FAILED_TO_START:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIV_FAILED_TO_END:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIV_FAILED_SEND_REQ_TO_SRVR:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_WEB_ERROR_80072EFD:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_WEB_ERROR_80072F19:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIV_FAILED_NO_SERIAL_NO:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_AUTO_ACTIV_FAILED_NO_MAC_FP:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_CORRUPT_TIMESTAMP:
                    throw (new Exception(PLM["MSG_FALSE_CLOCK_TURNED_BACK"]));

                case RETURNCODES.CP_INVALID_PASSWORD:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.CP_NO_SERIAL_NO:
                    throw (new Exception(PLM["MSG_NO_SERIAL_NUMBER_PROVIDED"]));

                case RETURNCODES.CP_INVALID_SERIAL_NO:
                    throw (new Exception(PLM["MSG_INVALID_SERIAL_NO"]));

                case RETURNCODES.CP_NO_CHECKPOINT_URL:
                    throw (new Exception(PLM["MSG_NO_CS_URL"]));

                // Connection failures are handled interactively, except when an automatic key-file
                // registration is in progress, which throws with the code's name added.
                case RETURNCODES.CP_CONNECTION_FAILED:
                    if (IsSerialNumberFileExists())
                    {
                        throw new Exception(PLM["MSG_FAIL_AUTO_ACTIV"] + " " + RETURNCODES.CP_CONNECTION_FAILED + ".");
                    }
                    // The error message is recorded before the dialog, so it remains set whatever
                    // the user chooses.
                    _licenseDetails.ErrorMessage = PLM["MSG_NO_CONNECTION_TO_SERVER"];
                    connectionErrMsgBox = new ConnectionErrorMsgBox();
                    connectionErrMsgBox.Operation = _LicenseOperation;

                    // Closing the connection dialog without OK means give up, and false is
                    // returned.
                    if (connectionErrMsgBox.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    switch (connectionErrMsgBox.DialogAction)
                    {
                        // After the proxy form closes, the method returns false; the caller has to
                        // retry for the new settings to be used.
                        case ConnectionErrorMsgBox.Action.ConfigureProxy:

                            licenseProxyFrm = new PDFSnSLicenseProxyFrm();
                            licenseProxyFrm.ShowDialog();
                            break;
                        // Requests two codes from the protector, one for the copy-protection
                        // release and one for releasing all expiration, and shows them on the
                        // manual activation form; an OK there counts as a successful registration.
                        case ConnectionErrorMsgBox.Action.ManualActivation:

                            PSSManualActivationFrm licenseActivationFrm = new PSSManualActivationFrm();
                            string szRCPAuthorizationCode = "";
                            int nCode = 0;
                            SSCP.RequestActivation(AUTHID_RELEASE_COPY_PRO, out szRCPAuthorizationCode, out nCode);
                            
                            string szFVAuthorizationCode = "";
                            SSCP.RequestActivation(AUTHID_RELEASE_ALL_EXPIRATION, out szFVAuthorizationCode, out nCode);
                            
                            licenseActivationFrm.LicenseManager = this;
                            licenseActivationFrm.RCPAuthorizationCode = szRCPAuthorizationCode;
                            licenseActivationFrm.FVAuthorizationCode = szFVAuthorizationCode;
                            if (licenseActivationFrm.ShowDialog() == DialogResult.OK)
                            {
                                // Tells RegisterProduct that the manual path has completed the
                                // registration.
                                ProductRegisteredManually = true;
                                return true;
                            }
                            break;

                        case ConnectionErrorMsgBox.Action.Exit:
                            return false;
                    }
                    // Reached after proxy setup, or after a cancelled manual activation; both
                    // count as failure for this attempt.
                    return false;

                case RETURNCODES.CP_FALSE_NO_ACTIVATIONS:

                    throw (new Exception(PLM["MSG_FALSE_NO_ACTIVATIONS"]));

                case RETURNCODES.MA_INVALID_ACTIVATION_CODE:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                case RETURNCODES.MA_SUCCESS_ACTIVATED:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));

                default:
                    throw (new Exception(PLM["MSG_UNKNOWN_ERROR"] + PLM["MSG_VENDOR_ERROR_CODE"] + return_code.ToString()));
            }
        }

        /// <summary>
        /// Returns the decrypted serial from the key file, or an empty string when the file is
        /// missing. A file that cannot be read, decoded from Base64 or decrypted is logged and
        /// reported with a localized exception.
        /// </summary>
        private string GetSerialNumberFromFile()
        {
            if (!File.Exists(AutoActivateLicenseFileName))
            {
                return string.Empty;
            }
            try
            {
                var encryptedSerialNumber = File.ReadAllText(AutoActivateLicenseFileName);
                // The file holds Base64 text that is decoded to bytes before decryption.
                return EncryptUtils.Decrypt(Convert.FromBase64String(encryptedSerialNumber));
            }
            catch (Exception ex)
            {
                _logger.ErrorException("Error occurred while decrypting serial number from file", ex);

                throw new Exception(PLM["MSG_FAIL_AUTO_ACTIV_INVLD_SRL"]);
            }
        }

        /// <summary>
        /// A named mutex, initially unowned, shared by every process that opens the same name, so
        /// license-file calls are serialized system-wide.
        /// </summary>
        private static Mutex s_MTXLicenseManager = new Mutex(false, "###@@@@LicenseManager@@@###");
        /// <summary>
        /// A product code other than the expected one returns false straight away, without touching
        /// the license or changing _showGUI.
        /// </summary>
        public bool ValidateLicense(bool showDialogs, string productCode)
        {
            if (!productCode.Equals("perceIveD_:_tyson_UNDERBIDS"))
            {
                return false;
            }

            // The dialog setting persists after this call and also applies to later operations on
            // this instance.
            _showGUI = showDialogs;
            return ValidateLicense();
        }

        /// <summary>
        /// Opens the license file and lets HandleReturnCode decide: true for an activated license,
        /// or for a trial the user goes on with; false, or a localized exception, otherwise. A call
        /// made while a validation is still running (from one of its dialogs) returns false.
        /// </summary>
        public bool ValidateLicense()
        {
            // The flag is reset in the finally block, so an exception does not leave validation
            // blocked.
            if (_validating)
                return false;
            _validating = true;
            try
            {
                _logger.Info("Validating the license file.");
                _LicenseOperation = LicenseOperation.Validating;

                int return_code = -1;
                // The mutex is held only for the protector call; the return code is interpreted
                // afterwards, outside the lock.
                s_MTXLicenseManager.WaitOne();
                SSCP.ValidateLicenseFile(MainLicenseFileName, MainLicenseFilePassword, GlobalAuthorizationCodePassword, FingerPrintOptionsCode, out return_code);
                s_MTXLicenseManager.ReleaseMutex();

                // The protector may change the floating-point control word: the saved exception
                // masks and rounding mode (_MCW_EM | _MCW_RC) are put back.
                if (DefaultCW != 0)
                    _controlfp(DefaultCW, 0x8031F);

                // HandleReturnCode may open dialogs or throw; _validating stays true throughout,
                // so a nested ValidateLicense call returns false.
                return HandleReturnCode(return_code);
            }
            finally
            {
                _validating = false;
            }
        }

        /// <summary>
        /// Records trial status without dialogs: TrialExpire or Trial depending on the flag, plus
        /// the period length and days used, computed as in Release. For example, a limit of 14 with
        /// 4 whole days left records 10 days used.
        /// </summary>
        private void SetLicenseDetails(bool bLicenseExpired)
        {
            int ExecutionLimit, ExecutionPerformed, nTemp, year, month, day, hour, minute;
            bool b;

            SSCP.GetExpireDate(out year, out month, out day, out hour, out minute, out b);
            SSCP.GetExpirePeriodDate(out nTemp, out nTemp, out nTemp, out nTemp, out nTemp, out b);

            SSCP.GetExpirePeriodDuration(out ExecutionLimit, out nTemp);
            DateTime dtNow = DateTime.Now.ToUniversalTime();
            DateTime dtExpireDate = new DateTime(year, month, day, hour, minute, 0, DateTimeKind.Utc);

            TimeSpan ts = dtExpireDate.Subtract(dtNow);
            nTemp = ts.Days;
            // Same truncating subtraction as in Release; a past expiry date makes the days-used
            // value larger than the limit.
            ExecutionPerformed = ExecutionLimit - nTemp;

            if (bLicenseExpired == true)
            {
                _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.TrialExpire;
            }
            else
            {
                _licenseDetails.LicenseStatus = PDFSnSLicenseStatus.Trial;
            }


            // Only the status, limit and days used are written; ErrorMessage is not changed.
            _licenseDetails.ExecutionLimit = ExecutionLimit;
            _licenseDetails.ExceutionPerformed = ExecutionPerformed;

        }
        #endregion
        #region New Licensing Implementation
        /// <summary>
        /// msvcrt's floating-point control function: it returns the control word after setting the
        /// bits selected by the mask to those of the new value.
        /// </summary>
        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int _controlfp(int IN_New, int IN_Mask);
        /// <summary>
        /// Control word saved by the constructor; 0 means it could not be read, and ValidateLicense
        /// then skips the restore.
        /// </summary>
        int DefaultCW;
        #endregion
    }
}
