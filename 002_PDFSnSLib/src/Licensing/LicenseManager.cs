/*
 * Wraps an SSCProt.SSCProtectorClass protector to work out the licence state, activate a serial
 * number and request deactivation. InitializeProtector must run before anything else that uses the
 * protector: it creates a fresh protector, loads the fingerprint and applies the licence state.
 * ValidateActivationResult turns protector return codes into licenseState and isEvaluation, and
 * the expiration check, serial registration and copy-protection release all share it.
 * Auto-activation calls go through PrepareProtectorConnection, which sets the checkpoint URL and
 * system proxy, and are followed by ResetCheckPointUrl. A static Mutex serialises the
 * ValidateExpiration and RequestDeactivation calls.
 */
using NLog;
using PDFSnSLib;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
namespace Licensing
{
    internal partial class LicenseManager
    {
        /// <summary>
        /// The stages stored in State: the constructor sets Validating, ReleaseCopyProtection sets
        /// ReleasingCopyProtection and RegisterSerial sets Registring.
        /// </summary>
        internal enum ActivationState
        {
            Validating,
            ReleasingCopyProtection,
            Registring
        }
        private const string ProtectionKey = "<protection-key>";
        private const string ProtectionPassword = "<protection-password>";
        private const int ProductId = 49271;
        private const int ProductCodeLow = 0;
        private const int ProductCodeHigh = 3;
        /// <summary>
        /// Static, so one path is shared by every LicenseManager instance.
        /// </summary>
        private static string licenseFilePath;
        /// <summary>
        /// Starts at its default, NotSet after InitializeProtector; written by InitializeProtector,
        /// ApplyLicenseState, ValidateActivationResult, InitializeLicenseMode and GetLicenseMode.
        /// </summary>
        private LicenseState licenseState;
        internal LicenseManager.ActivationState State;
        /// <summary>
        /// Starts at -1 and is the id Deactivate passes to FinalizeDeactivationProcess.
        /// </summary>
        private long deactivationId = -1L;
        /// <summary>
        /// Chooses which of two exception messages Deactivate throws after return code 509.
        /// </summary>
        private bool serverDeactivationEnabled = true;
        /// <summary>
        /// When true, RegisterSerial returns true right after the copy-protection release and does
        /// not auto-activate the serial.
        /// </summary>
        private bool alreadyRegistered;
        private bool registrationAttempted;
        private string serialNumber = StringLookup.auh("");
        private string machineFingerprint = StringLookup.auh("");
        /// <summary>
        /// Null until InitializeProtector runs and replaced on every later call, so
        /// ActivateWithSerial, InitializeLicenseMode, GetLicenseMode and CheckLicense each create
        /// it before using it.
        /// </summary>
        private SSCProt.SSCProtectorClass protector;
        /// <summary>
        /// The constructor sets this to true; only the activated return codes in
        /// ValidateActivationResult clear it.
        /// </summary>
        private bool isEvaluation;
        /// <summary>
        /// When true, PrepareProtectorConnection and ResetCheckPointUrl set the checkpoint URL
        /// around each auto-activation; the constructor turns it on.
        /// </summary>
        private bool useCheckPointUrl;
        /// <summary>
        /// Static and shared by all instances, so expiration checks and deactivation requests from
        /// different instances do not overlap.
        /// </summary>
        private static Mutex protectorMutex = new Mutex(false, StringLookup.auh(""));
        internal static Logger Log;
        /// <summary>
        /// Holds the control word read in the constructor; calling _controlfp with a mask of 0
        /// reads the current word without changing it.
        /// </summary>
        private int fpuControlWord;
        /// <summary>
        /// Cached so Deactivate builds the delegate once and installs the same instance each time.
        /// </summary>
        private static RemoteCertificateValidationCallback certificateValidationCallback;
        [DllImport("msvcrt.dll", EntryPoint = "_controlfp")]
        internal static extern int _controlfp(int newControl, int mask);
        public static string LicenseFilePath
        {
            get
            {
                return LicenseManager.licenseFilePath;
            }
            set
            {
                LicenseManager.licenseFilePath = value;
            }
        }
        internal string MachineFingerPrint
        {
            get
            {
                return this.machineFingerprint;
            }
        }
        internal bool IsEvaluation
        {
            get
            {
                return this.isEvaluation;
            }
        }
        internal bool SetCheckPointURL
        {
            set
            {
                this.useCheckPointUrl = value;
            }
        }
        internal LicenseManager(Logger logger)
        {
            this.State = LicenseManager.ActivationState.Validating;
            this.useCheckPointUrl = true;
            LicenseManager.Log = logger;
            this.isEvaluation = true;
            try
            {
                // Both arguments are 0, so the call only reads the control word and changes
                // nothing.
                this.fpuControlWord = LicenseManager._controlfp(0, 0);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No msvcrt _controlfp (Mono on Linux): the FPU control word has no meaning there
            }
        }
        /// <summary>
        /// Fetches every serial number as one string and keeps the single serial that
        /// ExtractSerialNumber cuts out of it; protector must already exist.
        /// </summary>
        internal void LoadSerialNumbers()
        {
            string value = StringLookup.auh("");
            this.protector.GetAllSerialNumbers(out value);
            this.serialNumber = this.ExtractSerialNumber(value);
        }
        /// <summary>
        /// Only the integer out value is stored, as its decimal text; the string out value is
        /// dropped.
        /// </summary>
        internal void LoadMachineFingerprints()
        {
            int num = -1;
            string text = StringLookup.auh("");
            this.protector.GetHostMachineFingerPrints(out num, out text);
            this.machineFingerprint = num.ToString();
        }
        /// <summary>
        /// Returns the protector's raw code without passing it through ValidateActivationResult, so
        /// licenseState and isEvaluation stay as they were.
        /// </summary>
        internal int ApplyActivationCode(string activationCode)
        {
            int result;
            this.protector.InputActivationCode(activationCode, out result);
            return result;
        }
        /// <summary>
        /// Returns false only for code 510. Code 509 tries to finalise the deactivation on the
        /// server and then always throws, and any other code throws with the code appended. The
        /// outer catch also catches these throws, logs them and rethrows a plain Exception that
        /// carries only the prefixed message.
        /// </summary>
        internal bool Deactivate()
        {
            try
            {
                LicenseManager.Log.Debug(StringLookup.auh(""));
                LicenseManager.Log.Debug(StringLookup.auh(""));
                LicenseManager.Log.Debug(StringLookup.auh(""));
                // The callback is created once and kept in the static field.
                bool flag = LicenseManager.certificateValidationCallback == null;
                if (flag)
                {
                    LicenseManager.certificateValidationCallback = new RemoteCertificateValidationCallback(LicenseManager.ValidateServerCertificate);
                }
                // ServicePointManager is process-wide, so this check applies to every HTTPS
                // request that goes through it, not just the licensing client.
                ServicePointManager.ServerCertificateValidationCallback = LicenseManager.certificateValidationCallback;
                // The mutex is held only around RequestDeactivation, so the code in text is read
                // after it is released.
                LicenseManager.protectorMutex.WaitOne();
                string text;
                int num;
                this.protector.RequestDeactivation(out text, out num);
                LicenseManager.protectorMutex.ReleaseMutex();
                switch (num)
                {
                    case 509:
                        LicenseManager.Log.Debug(StringLookup.auh(""));
                        try
                        {
                            LicenseManager.Log.Debug(StringLookup.auh(""));
                            LicensingServiceClient client = new LicensingServiceClient();
                            bool useProxy;
                            string proxyHost;
                            int proxyPort;
                            bool bypassOnLocal;
                            bool useCredentials;
                            string userName;
                            string password;
                            // Uses the same system proxy lookup as PrepareProtectorConnection, so
                            // the service client and the protector go out the same way.
                            this.GetSystemProxySettings(out useProxy, out proxyHost, out proxyPort, out bypassOnLocal, out useCredentials, out userName, out password);
                            bool flag5 = useProxy;
                            if (flag5)
                            {
                                WebProxy webProxy = new WebProxy(proxyHost, proxyPort);
                                webProxy.BypassProxyOnLocal = bypassOnLocal;
                                bool flag6 = useCredentials;
                                if (flag6)
                                {
                                    NetworkCredential networkCredential = new NetworkCredential(userName, password);
                                    // Default credentials are turned off so the explicit user name
                                    // and password are used.
                                    webProxy.UseDefaultCredentials = false;
                                    webProxy.Credentials = networkCredential;
                                }
                                client.Proxy = webProxy;
                            }
                            // Any failure here is logged by the catch below and does not stop the
                            // throw that follows.
                            client.FinalizeDeactivationProcess(this.deactivationId);
                        }
                        catch (Exception ex)
                        {
                            LicenseManager.Log.ErrorException(StringLookup.auh(""), ex);
                        }
                        LicenseManager.Log.Debug(StringLookup.auh(""));
                        // Both branches throw; the flag only picks the message.
                        bool flag7 = this.serverDeactivationEnabled;
                        if (flag7)
                        {
                            throw new Exception(StringLookup.auh(""));
                        }
                        throw new Exception(StringLookup.auh(""));
                    case 510:
                        return false;
                }
                // Any code other than 509 or 510 ends here, with the numeric code appended to the
                // message.
                throw new Exception(StringLookup.auh("") + num.ToString());
            }
            catch (Exception ex2)
            {
                LicenseManager.Log.ErrorException(StringLookup.auh(""), ex2);
                // Wraps every failure, including the 509 and unknown-code exceptions above, so the
                // original exception type is lost.
                throw new Exception(StringLookup.auh("") + ex2.Message);
            }
        }
        /// <summary>
        /// Never returns normally; it always throws TrialExpireException after logging.
        /// </summary>
        private bool OnTrialExpired()
        {
            LicenseManager.Log.Info(StringLookup.auh(""));
            throw new TrialExpireException(StringLookup.auh(""));
        }
        /// <summary>
        /// Releases copy protection first, then auto-activates serialNumber unless
        /// alreadyRegistered is set. The result goes through ValidateActivationResult, which also
        /// updates licenseState.
        /// </summary>
        private bool RegisterSerial()
        {
            this.registrationAttempted = true;
            LicenseManager.Log.Info(StringLookup.auh(""));
            // flag starts true, so ReleaseCopyProtection always runs, and its failure returns
            // false before the serial is used.
            bool flag = true;
            LicenseManager.Log.Info(StringLookup.auh(""));
            bool flag2 = flag;
            if (flag2)
            {
                bool flag3 = this.ReleaseCopyProtection();
                if (!flag3)
                {
                    LicenseManager.Log.Info(StringLookup.auh(""));
                    return false;
                }
                flag = false;
            }
            bool flag4 = this.alreadyRegistered;
            if (flag4)
            {
                return true;
            }
            this.State = LicenseManager.ActivationState.Registring;
            int num = -1;
            string value = this.serialNumber;
            LicenseManager.Log.Info(StringLookup.auh(""));
            this.PrepareProtectorConnection();
            LicenseManager.Log.Info(StringLookup.auh(""));
            // The raw code in num is checked below only after the checkpoint URL has been reset.
            this.protector.AutoActivateSerialNumber(value, out num);
            LicenseManager.Log.Info(StringLookup.auh(""));
            this.ResetCheckPointUrl();
            bool result;
            try
            {
                // For code 623 the method returns ValidateActivationResult's verdict directly and
                // skips the success log.
                bool flag5 = num == 623;
                if (flag5)
                {
                    result = this.ValidateActivationResult(num);
                    return result;
                }
                bool flag6 = !this.ValidateActivationResult(num);
                if (flag6)
                {
                    result = false;
                    return result;
                }
                LicenseManager.Log.Info(StringLookup.auh(""));
                result = true;
            }
            catch (Exception ex)
            {
                LicenseManager.Log.ErrorException(StringLookup.auh(""), ex);
                // Only the message survives the rethrow; the original type and stack trace are
                // dropped.
                throw new Exception(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Picks an edition-specific string for Server or Desktop and auto-activates it the same
        /// way RegisterSerial does. For NotSet, text stays string.Empty and is still passed. A
        /// successful code also sets licenseState through ValidateActivationResult.
        /// </summary>
        private bool ReleaseCopyProtection()
        {
            this.State = LicenseManager.ActivationState.ReleasingCopyProtection;
            LicenseManager.Log.Info(StringLookup.auh(""));
            int num = -1;
            string text = string.Empty;
            LicenseEdition edition = this.GetLicenseEdition();
            switch (edition)
            {
                case LicenseEdition.Server:
                    text = StringLookup.auh("");
                    break;
                case LicenseEdition.Desktop:
                    text = StringLookup.auh("");
                    break;
            }
            LicenseManager.Log.Info(StringLookup.auh(""));
            this.PrepareProtectorConnection();
            LicenseManager.Log.Info(StringLookup.auh(""));
            this.protector.AutoActivateSerialNumber(text, out num);
            LicenseManager.Log.Info(StringLookup.auh(""));
            this.ResetCheckPointUrl();
            bool flag = this.ValidateActivationResult(num);
            bool result;
            if (flag)
            {
                LicenseManager.Log.Info(StringLookup.auh(""));
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Ignores code and always sets the same looked-up message.
        /// </summary>
        private void GetErrorMessage(string code, out string message)
        {
            message = StringLookup.auh("");
        }
        /// <summary>
        /// Returns the looked-up fallback for null input or a missing marker. Otherwise it skips
        /// the two characters at the marker and takes 19 characters when the second search,
        /// starting at the marker, finds a match, or the rest of the string when it does not. For
        /// example, a marker at index 5 gives characters 7 to 25. Substring throws
        /// ArgumentOutOfRangeException if fewer than 19 characters remain.
        /// </summary>
        private string ExtractSerialNumber(string serialNumbers)
        {
            if (serialNumbers == null)
            {
                return StringLookup.auh("");
            }
            int num = serialNumbers.IndexOf(StringLookup.auh(""));
            if (num < 0)
            {
                return StringLookup.auh("");
            }
            int num2 = serialNumbers.IndexOf(StringLookup.auh(""), num);
            if (num2 >= 0)
            {
                return serialNumbers.Substring(num + 2, 19);
            }
            return serialNumbers.Substring(num + 2);
        }
        /// <summary>
        /// Always reports online.
        /// </summary>
        private void GetOfflineMode(out bool offline)
        {
            offline = false;
        }
        /// <summary>
        /// Hands the system proxy to the protector. If the protector rejects it, the checkpoint URL
        /// is set again and an exception is thrown, so the auto-activation never runs. The bypass
        /// flag is read but not passed on.
        /// </summary>
        private void PrepareProtectorConnection()
        {
            bool flag = this.useCheckPointUrl;
            if (flag)
            {
                this.protector.SetCheckPointURL(StringLookup.auh(""));
            }
            bool useProxy;
            string proxyHost;
            int proxyPort;
            bool bypassOnLocal;
            bool useCredentials;
            string userName;
            string password;
            bool proxyAccepted;
            this.GetSystemProxySettings(out useProxy, out proxyHost, out proxyPort, out bypassOnLocal, out useCredentials, out userName, out password);
            this.protector.SetProxyServerInfo(useProxy, proxyHost, proxyPort, useCredentials, userName, password, out proxyAccepted);
            if (!proxyAccepted)
            {
                this.protector.SetCheckPointURL(StringLookup.auh(""));
                throw new Exception(StringLookup.auh(""));
            }
        }
        private void ResetCheckPointUrl()
        {
            bool flag = this.useCheckPointUrl;
            if (flag)
            {
                this.protector.SetCheckPointURL(StringLookup.auh(""));
            }
        }
        /// <summary>
        /// Outputs default to empty strings, 0 and false, while useProxy is always true.
        /// IWebProxy.GetProxy returns the destination itself when no proxy applies, so host and
        /// port change only when a different URI comes back.
        /// </summary>
        private void GetSystemProxySettings(out bool useProxy, out string host, out int port, out bool bypassed, out bool useCredentials, out string userName, out string password)
        {
            host = (userName = (password = StringLookup.auh("")));
            port = 0;
            bypassed = (useCredentials = false);
            useProxy = true;
            IWebProxy defaultWebProxy = WebRequest.DefaultWebProxy;
            Uri destination = new Uri(StringLookup.auh(""));
            Uri proxy = defaultWebProxy.GetProxy(destination);
            // Uri's != compares the URIs by value, not by reference.
            bool flag = proxy != destination;
            if (flag)
            {
                host = proxy.Host;
                port = proxy.Port;
                bypassed = defaultWebProxy.IsBypassed(destination);
                ICredentials credentials = defaultWebProxy.Credentials;
                if (credentials != null)
                {
                    ICredentials credentials2 = defaultWebProxy.Credentials;
                    // Credentials are reported only when the default proxy has some for the
                    // destination; otherwise useCredentials stays false.
                    NetworkCredential credential = credentials2.GetCredential(destination, StringLookup.auh(""));
                    bool flag2 = credential != null;
                    if (flag2)
                    {
                        useCredentials = true;
                        userName = credential.UserName;
                        password = credential.Password;
                    }
                }
            }
        }
        /// <summary>
        /// Reads three Int32 values joined by a looked-up separator as the version and one Int64 as
        /// the build. build starts null, and concatenating null with a string gives just the
        /// string. A short file raises EndOfStreamException, an IOException, which is replaced by a
        /// plain Exception. The finally block closes both objects, but a failure in File.OpenRead
        /// propagates before the try.
        /// </summary>
        private void ReadVersionInfo(out string version, out string build)
        {
            version = null;
            build = null;
            FileStream fileStream = File.OpenRead(AppDomain.CurrentDomain.ActivationContext + StringLookup.auh(""));
            BinaryReader binaryReader = new BinaryReader(fileStream);
            try
            {
                try
                {
                    version = binaryReader.ReadInt32().ToString() + StringLookup.auh("");
                    version = version + binaryReader.ReadInt32().ToString() + StringLookup.auh("");
                    version += binaryReader.ReadInt32().ToString();
                    build = build + binaryReader.ReadInt64().ToString();
                }
                catch (IOException)
                {
                    throw new Exception(StringLookup.auh(""));
                }
            }
            finally
            {
                binaryReader.Close();
                fileStream.Close();
            }
        }
        /// <summary>
        /// Creates a fresh protector, stores the caller's serial and runs the full registration.
        /// </summary>
        internal bool ActivateWithSerial(string serial)
        {
            this.InitializeProtector();
            this.serialNumber = serial;
            return this.RegisterSerial();
        }
        /// <summary>
        /// When mode equals the looked-up string, no protector is created and the outputs are fixed
        /// at Licensed and Server. Any other mode initialises the protector and reports its state
        /// and edition.
        /// </summary>
        internal void InitializeLicenseMode(string mode, out LicenseState state, out LicenseEdition edition)
        {
            bool flag = StringLookup.auh("") != mode;
            if (flag)
            {
                LicenseManager.Log.Info(StringLookup.auh(""));
                this.InitializeProtector();
                state = this.licenseState;
                edition = this.GetLicenseEdition();
                LicenseManager.Log.Info(StringLookup.auh("") + state.ToString(), StringLookup.auh("") + edition.ToString());
            }
            else
            {
                this.licenseState = LicenseState.Licensed;
                state = LicenseState.Licensed;
                edition = LicenseEdition.Server;
            }
        }
        /// <summary>
        /// InitializeProtector already applies the state, so a true result checks expiration a
        /// second time. A false result, including TrialExpired, is overwritten with NotSet.
        /// </summary>
        internal LicenseState GetLicenseMode()
        {
            bool flag = this.InitializeProtector();
            if (flag)
            {
                this.ApplyLicenseState();
                return this.licenseState;
            }
            this.licenseState = LicenseState.NotSet;
            return LicenseState.NotSet;
        }
        /// <summary>
        /// Returns what Deactivate returns, which is false only for code 510; every other outcome
        /// throws.
        /// </summary>
        internal bool CheckLicense()
        {
            this.InitializeProtector();
            return this.Deactivate();
        }
        /// <summary>
        /// Creates the copy-protection object, reads the machine fingerprint and applies the licence
        /// state. Returns true when the protector holds a valid (activated or trial) licence.
        /// </summary>
        private bool InitializeProtector()
        {
            // Reset first so a state left from an earlier protector cannot count toward the return
            // value.
            this.licenseState = LicenseState.NotSet;
            this.protector = new SSCProt.SSCProtectorClass();
            this.LoadMachineFingerprints();
            this.ApplyLicenseState();
            return this.licenseState == LicenseState.Activated || this.licenseState == LicenseState.Trial;
        }
        /// <summary>
        /// Sets the licence state from the protector's validation of the licence file.
        /// </summary>
        private void ApplyLicenseState()
        {
            int result;
            LicenseManager.protectorMutex.WaitOne();
            this.protector.ValidateExpiration(out result);
            LicenseManager.protectorMutex.ReleaseMutex();
            // ValidateActivationResult sets TrialExpired for an expired code, so that state is
            // kept; any other failed code falls back to NotSet.
            if (!this.ValidateActivationResult(result) && this.licenseState != LicenseState.TrialExpired)
            {
                this.licenseState = LicenseState.NotSet;
            }
        }
        /// <summary>
        /// Maps a protector return code: true when it activated or validated the licence (the state
        /// is set from it), false for any other code.
        /// </summary>
        private bool ValidateActivationResult(int result)
        {
            LicenseManager.Log.Info("Protector return code: " + result.ToString());
            // Unlisted codes return false and leave licenseState and isEvaluation unchanged.
            switch ((SSCProt.RETURNCODES)result)
            {
                case SSCProt.RETURNCODES.CP_SUCCESS_ACTIVATED:
                case SSCProt.RETURNCODES.CP_SUCCESS_VALIDATE:
                case SSCProt.RETURNCODES.MA_SUCCESS_ACTIVATED:
                    this.isEvaluation = false;
                    this.licenseState = LicenseState.Activated;
                    return true;
                case SSCProt.RETURNCODES.CP_SUCCESS_VALIDATE_EVAL:
                    this.isEvaluation = true;
                    this.licenseState = LicenseState.Trial;
                    return true;
                case SSCProt.RETURNCODES.CP_EXPIRED_VALIDATION_FAILED:
                    this.licenseState = LicenseState.TrialExpired;
                    return false;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Reads user-defined string slot 0. A null value, or one that matches neither looked-up
        /// string, gives NotSet.
        /// </summary>
        private LicenseEdition GetLicenseEdition()
        {
            string text = string.Empty;
            this.protector.GetUDString(0, out text);
            if (text == null)
            {
                return LicenseEdition.NotSet;
            }
            if (text == StringLookup.auh(""))
            {
                return LicenseEdition.Desktop;
            }
            if (text == StringLookup.auh(""))
            {
                return LicenseEdition.Server;
            }
            return LicenseEdition.NotSet;
        }
        /// <summary>
        /// Accepts a server certificate only when there are no SSL policy errors at all.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
