/*
 * Drives a copy-protection library object (SSCP) to validate, register, revalidate and deactivate
 * the product license. It turns the library's integer return codes into a LicenseStatus, an
 * evaluation flag and user-facing exceptions. Registration first activates a copy-protection
 * serial chosen by the license type, read from the library, and then activates the user's serial.
 * Each activation call sits between SetCommunicationSettings and ResetCommunicationSettings, which
 * set and clear the check-point URL and hand the system's default proxy details to the library.
 * Library calls for revalidation and deactivation are serialized by a named mutex, and one static
 * logger records each step for every instance.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Security;

using System.ComponentModel;
using System.Security.Policy;
using System.Net;

using NLog;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace PDFSnSLib
{
    using System.Threading;

    internal class PDFSnSLicenseManager
    {
        /// <summary>
        /// Marks the step in progress: it starts at Validating, ReleaseCopyProtection sets
        /// ReleasingCopyProtection, and RegisterProduct sets Registring once the release has
        /// succeeded.
        /// </summary>
        internal enum LicenseOperation
        {
            Validating,
            ReleasingCopyProtection,
            Registring
        };

        #region Variables
        private const string MainLicenseFilePassword = "floors_[_humuses_TUNERS";
        private const string GlobalAuthorizationCodePassword = "annotates_MOVED_SHORTSTOP";
        private const int FingerPrintOptionsCode = 49271;

        //product codes and id
        private const int AUTHID_RELEASE_COPY_PRO = 0;
        private const int AUTHID_RELEASE_ALL_EXPIRATION = 3;


        /// <summary>
        /// Starts at -1 and is sent unchanged to the licensing web service when a deactivation is
        /// finalized.
        /// </summary>
        private long _DeactivationId = -1;
        /// <summary>
        /// Chooses which of two messages DeactivateLicense throws after the library reports a
        /// completed deactivation.
        /// </summary>
        private bool _AutomatedActivated = true;

        /// <summary>
        /// Static, so every instance shares the same path through LicenseFilePath.
        /// </summary>
        private static string _licenseFilePath;

        private LicenseStatus _licenseStatus;
        internal LicenseOperation _licenseOperation = LicenseOperation.Validating;

        /// <summary>
        /// When true, RegisterProduct returns success right after the copy-protection release and
        /// skips activating the user's serial.
        /// </summary>
        private bool productRegisteredManually = false;
        private bool registeringProduct = false;

        private string _SerialNumber = "";
        private string _MachineFingerPrint = "";

        /// <summary>
        /// Every license operation goes through this library object, so it must be assigned before
        /// any method that calls it.
        /// </summary>
        private SSCProt.SSCProtectorClass SSCP;
        /// <summary>
        /// Set to true by the constructor and stays true until a success code from revalidation or
        /// HandleReturnCode clears it.
        /// </summary>
        private bool _IsEvaluation = false;
        /// <summary>
        /// A named mutex is visible across processes on the machine. It is created unowned, so the
        /// first WaitOne acquires it, and each WaitOne here is paired with one ReleaseMutex after
        /// the library call.
        /// </summary>
        static private Mutex s_MTXLicenseManager = new Mutex(false, "###@@@@SDKLicenseManager@@@###");

        /// <summary>
        /// Defaults to true and decides whether communication setup sets the check-point URL and
        /// whether the reset clears it again.
        /// </summary>
        private bool _SetCheckPointURL = true;

        /// <summary>
        /// Floating-point control word read at construction.
        /// </summary>
        private int DefaultCW;

        /// <summary>
        /// The C runtime's _controlfp; calling it with a zero mask, as the constructor does,
        /// returns the current control word without changing it.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "_controlfp")]
        internal static extern Int32 _controlfp(Int32 IN_New, Int32 IN_Mask);

        #endregion Variables

        #region Properties
        public static string LicenseFilePath
        {
            get { return _licenseFilePath; }
            set { _licenseFilePath = value; }
        }

        internal string MachineFingerPrint
        {
            get { return _MachineFingerPrint; }
        }

        internal bool IsEvaluation
        {
            get { return _IsEvaluation; }

        }

        internal bool SetCheckPointURL
        {
            set { _SetCheckPointURL = value; }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// The logger goes into a static field, so constructing another instance replaces the
        /// logger for all instances. Evaluation mode is assumed until a check reports otherwise.
        /// </summary>
        internal PDFSnSLicenseManager(Logger logger)
        {
            _logger = logger;
            _IsEvaluation = true;
            DefaultCW = _controlfp(0, 0);
        }
        #endregion Constructor

        #region Public methods
        /// <summary>
        /// Get all serial numbers incuding hidden
        /// </summary>
        internal void PopulateSerialNumber()
        {
            string lpAllSNs = "";
            // The library returns every serial number in one string; ExtractSerialNumber keeps
            // only the entry tagged "3=".
            SSCP.GetAllSerialNumbers(out lpAllSNs);
            _SerialNumber = ExtractSerialNumber(lpAllSNs);
        }

        /// <summary>
        /// Populates hash of the fingerprints
        /// </summary>
        internal void PopulateMachineFingerPrint()
        {
            int nMachineFingerPrint = -1;
            string nMachineFingerPrintEx = "";
            // Only the integer fingerprint is kept, as its decimal text; the extended fingerprint
            // string is discarded.
            SSCP.GetHostMachineFingerPrints(out nMachineFingerPrint, out nMachineFingerPrintEx);
            this._MachineFingerPrint = nMachineFingerPrint.ToString();
        }

        /// <summary>
        /// Activates the license using authID
        /// </summary>
        /// <param name="AuthorizationID">Authorization ID</param>
        /// <returns>Returns the result code reported by the protection library</returns>
        internal int ActivateLicenseUsingAuthorizationID(string AuthorizationID)
        {
            // Returns the raw library code without passing it through HandleReturnCode, so no
            // status or evaluation flag changes here.
            int result = 0;
            this.SSCP.InputActivationCode(AuthorizationID, out result);
            return result;
        }

        /// <summary>
        /// Revalidates an already activated license
        /// </summary>
        /// <returns>Returns true on postive response or throws an exception</returns>
        internal bool RevalidateLicense()
        {
            _logger.Info("Re-Validating the license file.");
            int result = -1;

            // The lock is held only around the library call; the switch below runs after it is
            // released.
            s_MTXLicenseManager.WaitOne();
            this.SSCP.ValidateExpiration(out result);
            s_MTXLicenseManager.ReleaseMutex();

            SSCProt.RETURNCODES iretcode = (SSCProt.RETURNCODES)result;
            // Only the two success codes return true, and an elapsed trial returns false. Every
            // other code throws, and all of them except a connection failure first reset the
            // status to NotSet; a connection failure keeps the previous status.
            switch (iretcode)
            {
                //valid license file re-activated    
                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS:
                    _licenseStatus = LicenseStatus.Activated;
                    _IsEvaluation = false;
                    _logger.Info("Successfully re-validated license file.");
                    return true;
                //License set to evaluation
                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_TRIAL_MODE:
                    _IsEvaluation = true;
                    _licenseStatus = LicenseStatus.Trial;
                    _logger.Info("Successfully re-validated license file.");
                    return true;
                //license file expired
                case SSCProt.RETURNCODES.RET_SCCP_TRIALTIME_ELAPSED:
                    // The evaluation flag is left as it was, so an expired trial still reads as
                    // evaluation.
                    _licenseStatus = LicenseStatus.TrialExpired;
                    _logger.Info("License file expired.");
                    return false;
                //license file missing or corrupted so re-activate the license file
                case SSCProt.RETURNCODES.RET_SCCP_FILE_NOT_FOUND:
                    _licenseStatus = LicenseStatus.NotSet;
                    _logger.Info("License file missing.");
                    throw new Exception("Your license could not be located on the server. Please contact your software provider for further help.");

                case SSCProt.RETURNCODES.RET_SCCP_LICENSE_EXCEED:
                    _licenseStatus = LicenseStatus.NotSet;
                    _logger.Info("License file corrupted.");
                    throw new Exception("You have exceeded the number of installations allowed by your software license. Please contact your software provider for further help.");

                case SSCProt.RETURNCODES.RET_SCCP_CLOCK_TAMPERING:
                    _licenseStatus = LicenseStatus.NotSet;
                    _logger.Info("User has turned the clock back.");
                    throw new Exception("Your system clock is not set correctly. Please change it to the correct date and time and try again.");

                case SSCProt.RETURNCODES.RET_SCCP_INTERNET_ERR_FAILTOCONNECT:
                    _logger.Info("Connection failed with the license server.");
                    throw new Exception("Unable to connect with the registration server. Please check your network connection.");

                case SSCProt.RETURNCODES.RET_SCCP_FILE_ACCESS_DENIED:
                    _licenseStatus = LicenseStatus.NotSet;
                    _logger.Info("Access denied while accessing license file.");
                    throw new Exception("The user don't have sufficient privileges to access the license file.");

                case SSCProt.RETURNCODES.RET_SCCP_LIC_SEC_FILE_READONLY:
                    _licenseStatus = LicenseStatus.NotSet;
                    _logger.Info("Read only attribute is set on the license file.");
                    throw new Exception("Read only attribute is set on the license file.");

                default:
                    _licenseStatus = LicenseStatus.NotSet;
                    _logger.Info("Unknown error occurred while re-validating the SDK license. Error code: " + result.ToString());
                    throw new Exception("Error occurred while validating the license." + result.ToString());
            }
        }

        /// <summary>
        /// Deactivates the current license
        /// </summary>
        /// <returns>Returns true on success</returns>
        internal bool DeactivateLicense()
        {
            // The only exit that does not throw is a cancelled deactivation. A completed
            // deactivation also ends in an exception, and the outer catch rewraps every exception
            // with a "could not be deactivated" prefix, so callers see that prefix even after
            // success.
            try
            {
                _logger.Debug("----------------------------------------");
                _logger.Debug("User initiated the deactivation process.");
                _logger.Debug("----------------------------------------");

                s_MTXLicenseManager.WaitOne();
                string szActivationCode = "";
                int res = -1;
                // The activation code returned by the library is not used afterwards.
                SSCP.RequestDeactivation(out szActivationCode, out res);
                s_MTXLicenseManager.ReleaseMutex();
                switch ((SSCProt.RETURNCODES)res)
                {
                    case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_DEACTIVATE_COMPLETE:
                        _logger.Debug("License successfully deactivated.");

                        // A failure to reach the web service is only logged, so the local
                        // deactivation result still decides the outcome.
                        try
                        {
                            _logger.Debug("Finalizing via Licensing Web Service");
                            LicensingService objService = new LicensingService();
                            int proxyPort;
                            bool useProxy;
                            bool getDefaultProxy;
                            bool doAuthenticate;
                            string proxyServer, proxyUser, proxyPassword;
                            // Reads the system default proxy as applied to a fixed test address;
                            // credentials are set only if that proxy supplies Basic credentials.
                            GetProxyServerDetails(out useProxy, out proxyServer, out proxyPort, out getDefaultProxy, out doAuthenticate, out proxyUser, out proxyPassword);
                            if (useProxy)
                            {
                                WebProxy myProxy = new WebProxy(proxyServer, proxyPort);
                                // Receives the flag telling whether the default proxy bypasses the
                                // test address.
                                myProxy.BypassProxyOnLocal = getDefaultProxy;
                                if (doAuthenticate)
                                {
                                    NetworkCredential myPXYCred = new NetworkCredential(proxyUser, proxyPassword);
                                    myProxy.UseDefaultCredentials = false;
                                    myProxy.Credentials = myPXYCred;
                                }
                                objService.Proxy = myProxy;
                            }
                            objService.FinalizeDeactivationProcess(_DeactivationId);
                        }
                        catch (Exception ex)
                        {
                            _logger.ErrorException("Unable log the finalization of deactivation process. Reason: Failed to communicate with the PSS Licensing Web Service", ex);
                        }
                        _logger.Debug("Deactivation DONE");
                        // With the default of true, the transfer message is thrown; otherwise the
                        // contact-your-vendor message is thrown.
                        if (_AutomatedActivated == true)
                        {
                            throw new Exception("Your license file was deactivated on this machine, possibly because you wanted to transfer the license to a new machine. Note you can reactivate the application on some other machine using the original serial number or even reactivate this machine.\r\n\r\nPSS_LDP_CONFIRMED_MESSAGE_2\r\n\r\nPSS_LDP_CONFIRMED_MESSAGE_3");
                        }
                        throw new Exception("The license was successfully deactivated. Please contact your product vendor for reactivating the license.");
                    // Returns false without an exception, unlike every other outcome of this
                    // method.
                    case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_DEACTIVATE_CANCELLED:
                        return false;
                    default:
                        throw new Exception("The license could not be deactivated. Reason:  " + res.ToString());
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorException("Exception occurred while deactivating the license", ex);
                throw new Exception("The license could not be deactivated. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Never returns normally; it always throws TrialExpireException.
        /// </summary>
        private bool ActivateExpiredLicense()
        {
            _logger.Info("License file has expired so going to show the License Activation dialog.");
            throw new TrialExpireException("Your license has been expiryed");
        }

        /// <summary>
        /// Registers the product e.g. activates the license
        /// </summary>
        /// <returns>Returns the status of the registration</returns>
        private bool RegisterProduct()
        {
            //Set the value of registeringProduct to TRUE to mark that
            //the registration process is being carried out.
            registeringProduct = true;
            _logger.Info("Going to register the product.");
            // The loop body runs at most once: a failed release returns false, and a successful
            // one clears the flag so the loop ends.
            bool releaseCPFirstTime = true;

            _logger.Info("Showing the serial number dialog to get the serial number from the user.");

            while (releaseCPFirstTime)
            {
                if (!ReleaseCopyProtection())
                {
                    _logger.Info("Error occurred while releasing copy protection during product registration process.");
                    return false;
                }
                else
                {
                    releaseCPFirstTime = false;
                }
            }
            // Set elsewhere to skip the second activation; when set, success rests only on the
            // copy-protection release.
            if (productRegisteredManually)
            {
                return true;
            }
            _licenseOperation = LicenseOperation.Registring;

            int res = -1;

            // This is the serial stored by RegistorLicense before this method runs.
            string serialNumber = this._SerialNumber;
            _logger.Info("Setting the communication settings for the license file.");
            // Throws if the library rejects the proxy settings, in which case no activation is
            // attempted.
            SetCommunicationSettings();

            _logger.Info("Validating the serial number the user has provided.");
            this.SSCP.AutoActivateSerialNumber(serialNumber, out res);
            _logger.Info("Resetting the communication settings.");
            ResetCommunicationSettings();

            try
            {
                // Both branches return HandleReturnCode's result. A connection failure makes
                // HandleReturnCode throw, so the first branch ends in the catch below.
                if (res == (int)SSCProt.RETURNCODES.RET_SCCP_INTERNET_ERR_FAILTOCONNECT)
                {
                    if (HandleReturnCode(res))
                        return true;
                    else return false;
                }
                else
                {
                    if (HandleReturnCode(res))
                    {
                        _logger.Info("License has been successfully activated.");
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The rethrow keeps only the message, so a TrialExpireException from
                // HandleReturnCode reaches callers as a plain Exception.
                _logger.ErrorException("Error occurred while activating the license", ex);
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Release copy protection
        /// </summary>
        /// <returns>Returns true if copy protection is successfully released</returns>
        private bool ReleaseCopyProtection()
        {
            _licenseOperation = LicenseOperation.ReleasingCopyProtection;
            _logger.Info("Going to release the copy protection from the license.");

            int res = -1;
            string copyProtectionSerialNumber = string.Empty;
            // The license type is read from the library up to twice. For a type other than Server
            // or Desktop, the serial stays string.Empty and that is what gets sent for activation.
            if (GetLicenseType() == LicenseType.Server)
            {
                copyProtectionSerialNumber = "<SERVER_COPY_PROTECTION_SERIAL>";
            }
            else if (GetLicenseType() == LicenseType.Desktop)
            {
                copyProtectionSerialNumber = "<DESKTOP_COPY_PROTECTION_SERIAL>";
            }

            _logger.Info("Setting the communication setting for the license file.");
            SetCommunicationSettings();

            _logger.Info("Releasing the copy protection form the license file.");

            // The copy-protection serial goes through the same automatic activation call as a user
            // serial.
            this.SSCP.AutoActivateSerialNumber(copyProtectionSerialNumber, out res);


            _logger.Info("Reseting the communication setting from the license file.");
            ResetCommunicationSettings();

            // HandleReturnCode returns true or throws, so this method returns true or throws.
            if (HandleReturnCode(res))
            {
                _logger.Info("Copy protection has been successfully released.");
                return true;
            }
            return false;

        }

        #endregion Public methods

        #region Event Handlers

        /// <summary>
        /// Supplies the activation code for a copy protection release request
        /// </summary>
        /// <param name="ReleaseCPAuthRequestCode">Request key</param>
        /// <param name="szActivationCode">Activation code, always empty</param>
        private void SSCP_OnAttemptReleaseCP(string ReleaseCPAuthRequestCode, out string szActivationCode)
        {
            // The request code is ignored; every release request is answered the same way.
            szActivationCode = "";
        }

        /// <summary>
        /// Takes a fixed 19 characters after the first "3=" when a comma follows it, and the rest
        /// of the string when none does. For example, in "a,3=ABCD-EFGH-IJKL-MNOP,x" the tag is at
        /// 2 and a comma at 23, so Substring(4, 19) yields "ABCD-EFGH-IJKL-MNOP". The length does
        /// not depend on where the comma is: a shorter entry pulls in the comma and what follows,
        /// and fewer than 19 characters left after the tag makes Substring throw.
        /// </summary>
        private string ExtractSerialNumber(string allSerialNumbers)
        {
            if (allSerialNumbers == null)
                return "";

            int pos1 = allSerialNumbers.IndexOf("3=");
            if (pos1 < 0)
                return "";

            int pos2 = allSerialNumbers.IndexOf(",", pos1);
            if (pos2 < 0)
                return allSerialNumbers.Substring(pos1 + 2);

            return allSerialNumbers.Substring(pos1 + 2, 19);
        }

        /// <summary>
        /// Attempt deactivaion
        /// </summary>
        /// <param name="AllowDeactivate">Set to true if attempt is allowed</param>
        private void SSCP_OnAttemptDeactivate(out bool AllowDeactivate)
        {
            // Refuses every deactivation attempt reported through this handler.
            AllowDeactivate = false;
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Sets the communication settings for the license file.
        /// </summary>
        private void SetCommunicationSettings()
        {
            string szCheckPointURLLocal;
            // Points the library at the fixed check-point service before the proxy is configured.
            if (_SetCheckPointURL)
            {
                szCheckPointURLLocal = @"https://www.vendor.example/licensing/CheckPoint.dll/soap/ICheckPointService";
                this.SSCP.SetCheckPointURL(szCheckPointURLLocal);
            }

            int iPort;
            bool bUseProxy, bByPass, bAuthentication, seledted;
            string szHost="", szUsername="", szPassword="";
            // All proxy values come from the system default proxy. The bypass flag is read but not
            // passed to the library.
            GetProxyServerDetails(out bUseProxy, out szHost, out iPort, out bByPass, out bAuthentication, out szUsername, out szPassword);
            this.SSCP.SetProxyServerInfo(bUseProxy, szHost, iPort, bAuthentication, szUsername, szPassword, out seledted);
            // When the library rejects the proxy settings, the check-point URL set above is
            // cleared before throwing.
            if (!seledted)
            {
                this.SSCP.SetCheckPointURL("");
                throw new Exception("MSG_ERROR_CONFIGURING_COMMUNICATION_SETTINGS");
            }
        }

        /// <summary>
        /// Resets the communication settings for the license file.
        /// </summary>
        private void ResetCommunicationSettings()
        {
            // Clears the URL only under the same flag that set it; the proxy settings already
            // given to the library are left in place.
            if (_SetCheckPointURL)
            {
                this.SSCP.SetCheckPointURL("");
            }
        }

        /// <summary>
        /// Gets the default proxy server settings.
        /// </summary>
        /// <param name="bUseProxy">Always set to true</param>
        /// <param name="szHost">Host/IP of the proxy server</param>
        /// <param name="nPort">Port of the proxy server</param>
        /// <param name="bByPass">Will be set to true if the default proxy server bypasses the test address, otherwise set to false.</param>
        /// <param name="bAuthentication">Will be set to true if the default proxy server provides basic credentials, otherwise it will set to false.</param>
        /// <param name="szUsername">Default username for the proxy server</param>
        /// <param name="szPassword">Default password for the proxy server</param>
        private void GetProxyServerDetails(out bool bUseProxy, out string szHost, out int nPort, out bool bByPass, out bool bAuthentication,
                                                out string szUsername, out string szPassword)
        {
            // Defaults are in place first, so a direct connection returns an empty host, port 0
            // and no authentication, while bUseProxy is still true.
            szHost = szUsername = szPassword = "";
            nPort = 0;
            bByPass = bAuthentication = false;
            bUseProxy = true;
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            Uri testUri = new Uri("http://www.vendor.example");

            // GetProxy returns the destination itself when no proxy is used for it, and the
            // comparison below relies on that to detect a direct connection.
            Uri proxyUri = proxy.GetProxy(testUri);

            if (!proxyUri.Equals(testUri))
            {
                szHost = proxyUri.Host;
                nPort = proxyUri.Port;
                bByPass = proxy.IsBypassed(testUri);
                if (proxy.Credentials != null)
                {
                    // Only credentials for the Basic scheme at the test address count; any other
                    // kind leaves authentication off.
                    NetworkCredential creds = proxy.Credentials.GetCredential(testUri, "Basic");
                    if (creds != null)
                    {
                        bAuthentication = true;
                        szUsername = creds.UserName;
                        szPassword = creds.Password;
                    }
                }
            }
        }

        /// <summary>
        /// Handles the return code.
        /// </summary>
        /// <param name="return_code">Returned Value</param>
        /// <returns>False if some issue occurs otherwise true</returns>
        private bool HandleReturnCode(int return_code)
        {
            // Every code either returns true or throws, so no code produces false. Success sets
            // Activated and clears the evaluation flag, and the two trial codes set Trial and
            // evaluation. The already-activated, trial-already-activated, deactivated and
            // no-serial-perpetual codes return true without changing state.
            _logger.Info("Handling the return code. Return code:" + return_code.ToString());
            SSCProt.RETURNCODES iretcode = (SSCProt.RETURNCODES)return_code;
            switch (iretcode)
            {
                //all fine
                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS:
                    _licenseStatus = LicenseStatus.Activated;
                    _IsEvaluation = false;
                    return true;

                // activated in trial mode    
                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_TRIAL_MODE:
                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_TRIAL_EXTENDED:
                    _licenseStatus = LicenseStatus.Trial;
                    _IsEvaluation = true;
                    return true;

                // library could not access Secure Clock   
                case SSCProt.RETURNCODES.RET_SCCP_SECURED_CLOCK_ACCESS_ERROR:
                    throw new Exception("Internal error. Unable to proceed with activation. Please contact your software provider for further help. Internal error. Unable to proceed with activation. Please contact your software provider for further help. " + return_code.ToString());

                // internal error 
                case SSCProt.RETURNCODES.RET_SCCP_OTHER_INTERNAL_ERROR:
                    throw new Exception("Internal error. Unable to proceed with activation. Please contact your software provider for further help. Internal error. Unable to proceed with activation. Please contact your software provider for further help. " + return_code.ToString());

                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_ALREADYACTIVATED:
                    return true;

                //trial already activated
                case SSCProt.RETURNCODES.RET_SCCP_TRIAL_ALREADY_ACTIVATED:
                    return true;

                //successfully deactivated
                case SSCProt.RETURNCODES.RET_SCCP_SUCCESS_DEACTIVATED:
                    return true;

                case SSCProt.RETURNCODES.RET_SCCP_NO_SN_PERPETUAL:
                    return true;

                case SSCProt.RETURNCODES.RET_SCCP_SECURED_CLOCK_HACKED:
                    throw new Exception("Your system clock is not set correctly. Please change it to the correct date and time and try again.");

                //custom program deleted
                case SSCProt.RETURNCODES.RET_SCCP_CUSTOM_PROGRAM_NOT_READY:
                    throw new Exception("Internal error. Unable to proceed with activation.  Please contact your software provider for further help.  your vendor. Error code: " + return_code.ToString());

                //temp serial file not found.
                case SSCProt.RETURNCODES.RET_SCCP_BREAKDOWN_RECORD_MISSING:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help.  your vendor. Error code: " + return_code.ToString());

                //trial time elapsed.
                case SSCProt.RETURNCODES.RET_SCCP_TRIALTIME_ELAPSED:
                case SSCProt.RETURNCODES.RET_SCCP_TRIAL_EXPIRED:
                    // TrialExpireException is the only typed exception thrown here, so callers can
                    // catch an expired trial apart from the generic failures.
                    throw new TrialExpireException("Your license has been expiryed");

                //some other random file missing.
                case SSCProt.RETURNCODES.RET_SCCP_FILE_NOT_FOUND:
                    throw new Exception("Your license could not be located on the server.  Please contact your SDK provider for further help.");

                //too many licenses activated.
                case SSCProt.RETURNCODES.RET_SCCP_LICENSE_EXCEED:
                    throw new Exception("You have exceeded the number of installations allowed by your SDK license.  Please contact your software provider for further help. ");

                case SSCProt.RETURNCODES.RET_SCCP_REQUEST_UPGRADE_LICENSE_TO_VALIDATE:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help.  your vendor. Error code: " + return_code.ToString());

                // file already validated.
                case SSCProt.RETURNCODES.RET_SCCP_BREAKDOWN_RECORD_ALREADYVALIDATED:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());

                //system time has been turned back.
                case SSCProt.RETURNCODES.RET_SCCP_CLOCK_TAMPERING:
                    throw new Exception("Your system clock is not set correctly. Please change it to the correct date and time and try again.");

                //license deactivated.
                case SSCProt.RETURNCODES.RET_SCCP_LICENSE_DEACTIVATED:
                    throw new Exception("Your license file was deactivated on this machine, possibly because you wanted to transfer the license to a new machine. Note you can reactivate the application on some other machine using the original serial number or even reactivate this machine.\r\n\r\nHowever in order to reactivate the SDK again on this machine requires manually delete the License fil. After this, reinstall the SDK and activate in the normal way using your serial number.\r\n\r\nDeleting the license folder and re-installing SDK is a mandatory step for reactivating the license on the same machine.");

                case SSCProt.RETURNCODES.RET_SCCP_BREAKDOWN_RECORD_OK_OK:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());

                //license breakdown bad
                case SSCProt.RETURNCODES.RET_SCCP_BREAKDOWN_RECORD_BAD:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());

                //breakdown bad/missing
                case SSCProt.RETURNCODES.RET_SCCP_BREAKDOWN_RECORD_BAD_MISSING:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());
                case SSCProt.RETURNCODES.RET_SCCP_SN_ALREADY_HAS_AC:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());
                case SSCProt.RETURNCODES.RET_SCCP_LICENSE_EXCEED_BY_CUSTOMER:
                    throw new Exception("You have exceeded the number of installations allowed by your SDK license.  Please contact your software provider for further help.");
                case SSCProt.RETURNCODES.RET_SCCP_LIC_NOT_FOUND:
                    throw new Exception("Your license file cannot be found.  Please contact your software provider for further help.");
                case SSCProt.RETURNCODES.RET_SCCP_REQUEST_UPGRADE_LICENSE_MIDDLEWARE_PATCH:
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());

                case SSCProt.RETURNCODES.RET_SCCP_INTERNET_ERR_FAILTOCONNECT:
                    throw new Exception("Failed to communicate with server");
                case SSCProt.RETURNCODES.RET_SCCP_CMDLINE_MISSING_SERIALNUMBER:
                    throw new Exception("No serial number was provided to activate the license");
                case SSCProt.RETURNCODES.RET_SCCP_CMDLINE_WRONG_SERIALNUMBER:
                    throw new Exception("Invalid serial number");
                case SSCProt.RETURNCODES.RET_SCCP_CANNOT_ACCESS_RECORDFILE:
                    throw new Exception("No CheckPoint URL can be found in the license file");
                case SSCProt.RETURNCODES.RET_SCCP_SN_DUPLICATE:
                    throw new Exception("The serial number has already been consumed.");
                case SSCProt.RETURNCODES.RET_SCCP_FILE_ACCESS_DENIED:
                    throw new Exception("The user don't have sufficient privileges to access the license file.");
                case SSCProt.RETURNCODES.RET_SCCP_LIC_SEC_FILE_READONLY:
                    throw new Exception("The license file has the read-only attribute set on it.");

                default:
                    // Any code not listed, including new codes from the library, ends here with
                    // its number appended to the message.
                    throw new Exception("Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. Internal error.  Unable to proceed with activation.  Please contact your software provider for further help. " + return_code.ToString());
            }
        }

        /// <summary>
        /// Gets the version information
        /// </summary>
        /// <param name="version">Version information</param>
        /// <param name="buildNumber">Build number</param>
        private void GetVersionIfo(out string version, out string buildNumber)
        {
            // Reads, in order, three Int32 values that form the dotted version and one Int64 build
            // number: 4 + 4 + 4 + 8 = 20 bytes.
            version = null;
            buildNumber = null;
            // If ActivationContext is null, the concatenation yields just "Version.dat", resolved
            // against the current directory.
            string exePath = AppDomain.CurrentDomain.ActivationContext + "Version.dat";
            // A missing file throws here, before the try, so it is not turned into the
            // version-file message.
            FileStream fileStream = System.IO.File.OpenRead(exePath);
            BinaryReader binaryReader = new BinaryReader(fileStream);
            try
            {
                //read major, minor and revision version
                version = binaryReader.ReadInt32().ToString() + ".";
                version += binaryReader.ReadInt32().ToString() + ".";
                version += binaryReader.ReadInt32().ToString();
                //read build number
                buildNumber += binaryReader.ReadInt64().ToString();
            }
            catch (IOException)
            {
                throw new Exception("Not a valid version file");
            }
            finally
            {
                binaryReader.Close();
                fileStream.Close();
            }
        }
        #endregion Private Methods

        #region Internal Methods
        internal bool RegistorLicense(string srlNumber)
        {
            // ValidateLicense's result is ignored. The serial must be stored before
            // RegisterProduct, which reads it from _SerialNumber.
            ValidateLicense();
            this._SerialNumber = srlNumber;
            return RegisterProduct();
        }
        internal void InitializeLicense(string dallanixProductID, out LicenseStatus licenseStatus, out LicenseType licenseType)
        {
            // Every product ID except this one goes through validation; this one skips the library
            // and reports Server for both status and type.
            if ("32044c55-9c3c-44e0-9811-ae22dfc8ed83" != dallanixProductID)
            {
                PDFSnSLicenseManager._logger.Info("Validating Licensing");
                ValidateLicense();
                licenseStatus = _licenseStatus;
                licenseType = GetLicenseType();
                PDFSnSLicenseManager._logger.Info("License Status: " + licenseStatus.ToString() + ", License Type: " + licenseType.ToString());
            }
            else
            {
                this._licenseStatus = licenseStatus = LicenseStatus.Server;
                licenseType = LicenseType.Server;
            }
        }

        /// <summary>
        /// Static and shared by all instances; each constructor call overwrites it.
        /// </summary>
        internal static Logger _logger;
        internal LicenseStatus InitializeLicense()
        {
            // When validation fails, the status is forced to NotSet and returned without
            // revalidating. Otherwise RevalidateLicense sets the status or throws, its bool is
            // ignored, and an expired trial comes back as TrialExpired.
            bool validateLicense = ValidateLicense();

            if (validateLicense)
            {
                RevalidateLicense();
            }
            else
                return _licenseStatus = LicenseStatus.NotSet;

            return _licenseStatus;
        }

        internal bool Deactivate()
        {
            // Validation runs first and its result is ignored; the outcome comes from
            // DeactivateLicense, which returns false only on cancellation.
            ValidateLicense();
            return DeactivateLicense();
        }

        /// <summary>
        /// Gets the type of the license
        /// </summary>
        /// <returns></returns>
        private LicenseType GetLicenseType()
        {
            string szValue = string.Empty;
            // User-defined string slot 0 of the library holds the license type. The match is exact
            // and case-sensitive, so any other value gives NotSet.
            this.SSCP.GetUDString(0, out szValue);

            switch (szValue)
            {
                case "Desktop":
                    return LicenseType.Desktop;
                case "Server":
                    return LicenseType.Server;
                default:
                    return LicenseType.NotSet;
            }
            #endregion Internal Methods
        }

    }
}
