/*
 * Runs an upgrade check that the user starts. It stops early unless the process has administrator
 * rights and an upgrade service URL is set. It then collects the version, build, machine
 * fingerprint, licensee name, serial number, company name and IP address into fields that
 * read-only properties expose. Next it hands itself to PSSCheckForUpgradeForm, and on a dialog
 * result of OK it either opens PSSUpgradeForm with the offered download or maps the form's
 * ReturnCode to a log entry and a localized message box. FinalizeUpgrade reports a finished
 * upgrade to the same service URL. The constructor that takes a license manager has to run first,
 * because it sets the logger and fills the serial number and fingerprint that UpgradePSS reads.
 */
using System;
using System.Windows.Forms;
using UpgradeClasses;
using System.Net;
using System.Security.Principal;
using PDFSnS;
using System.IO;
using NLog;

namespace PDFSnSBizRules.Upgrade
{
    /// <summary>
    /// Holds the details gathered for one upgrade check, and the fields behind the read-only
    /// properties stay null until UpgradePSS fills them.
    /// </summary>
    public class PSSUpgradeManager
    {
        /// <summary>
        /// The logger
        /// </summary>
        static Logger _logger;

        /// <summary>
        /// The PDFSnS License Manager. Used for communication with the server.
        /// </summary>
        PDFSnSLicenseManager _licenseManager;

        /// <summary>
        /// PDF Sign&Seal version.
        /// </summary>
        string _PSSVersion;

        /// <summary>
        /// PDF Sign&Seal version.
        /// </summary>
        public string PSSVersion
        {
            get
            {
                return this._PSSVersion;
            }
        }

        /// <summary>
        /// PDF Sign&Seal build.
        /// </summary>
        string _PSSBuild;

        /// <summary>
        /// PDF Sign&Seal build.
        /// </summary>
        public string PSSBuild
        {
            get
            {
                return this._PSSBuild;
            }
        }

        /// <summary>
        /// PDF Sign&Seal fingerprint.
        /// </summary>
        string _MachineFingerPrint;

        /// <summary>
        /// PDF Sign&Seal fingerprint.
        /// </summary>
        public string MachineFingerPrint
        {
            get
            {
                return this._MachineFingerPrint;
            }
        }

        /// <summary>
        /// PDF Sign&Seal user.
        /// </summary>
        string _UserName;

        /// <summary>
        /// PDF Sign&Seal user.
        /// </summary>
        public string UserName
        {
            get
            {
                return this._UserName;
            }
        }

        /// <summary>
        /// PDF Sign&Seal license serial number.
        /// </summary>
        string _LicenseSerialNumber;

        /// <summary>
        /// PDF Sign&Seal license serial number.
        /// </summary>
        public string LicenseSerialNumber
        {
            get
            {
                return this._LicenseSerialNumber;
            }
        }

        /// <summary>
        /// PDF Sign&Seal company name.
        /// </summary>
        string _CompanyName;

        /// <summary>
        /// PDF Sign&Seal company name.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return this._CompanyName;
            }
        }

        /// <summary>
        /// PLM variable
        /// </summary>
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        /// <summary>
        /// The URL of the upgrade web service.
        /// </summary>
        string _UpgradeWebServiceLink = "";

        /// <summary>
        /// The URL of the upgrade web service.
        /// </summary>
        public string UpgradeWebServiceLink
        {
            get
            {
                return this._UpgradeWebServiceLink;
            }
            set
            {
                // An empty URL makes UpgradePSS stop with code 211, and FinalizeUpgrade sends its
                // request to whatever value is set here.
                this._UpgradeWebServiceLink = value;
            }
        }

        /// <summary>
        /// The IP Address of the user's machine.
        /// </summary>
        string _IPAddress;

        /// <summary>
        /// The IP Address of the user's machine.
        /// </summary>
        public string IPAddress
        {
            get
            {
                return this._IPAddress;
            }
            set
            {
                this._IPAddress = value;
            }
        }

        /// <summary>
        /// Constructor for PSSUpgradeManager
        /// </summary>
        /// <param name="licenseManager"><see cref="PDFSnSLicenseManager"/> object</param>
        /// <param name="loggingConfiguration">Logging Configuration. Used for resolving logfile path etc.</param>
        public PSSUpgradeManager(PDFSnSLicenseManager licenseManager, NLog.Config.LoggingConfiguration loggingConfiguration)
        {
            // _logger is static and LogManager.Configuration is process-wide, so each construction
            // reassigns both for every instance. The parameterless constructor sets neither of
            // them, nor the license manager.
            NLog.LogManager.Configuration = loggingConfiguration;
            _logger = NLog.LogManager.GetCurrentClassLogger();

            this._licenseManager = licenseManager;
            // Both Populate calls run here so that SerialNumber and MachineFingerPrint are ready
            // when UpgradePSS reads them.
            this._licenseManager.PopulateSerialNumber();
            this._licenseManager.PopulateMachineFingerPrint();

            // UpgradePSS overwrites this only when DNS returns at least one address, so a value
            // given through the setter survives a lookup that finds nothing.
            _IPAddress = "";
        }

        /// <summary>
        /// Constructor for PSSUpgradeManager
        /// </summary>
        public PSSUpgradeManager()
        {

        }

        /// <summary>
        /// Call this method to start the upgrade process.
        /// </summary>
        public void UpgradePSS()
        {
            #region Sanity Checks
                _logger.Info("----------------------------------");
                _logger.Info("User initiated the upgrade of PSS.");
                _logger.Info("----------------------------------");

                //Check for administrative rights.
                if (!DoUserHaveAdminRights())
                {
                    // Codes 210 and 211 are raised locally here, while the codes in the switch
                    // below come from the check form's ReturnCode.
                    _logger.Error("Error Code: 210");
                    _logger.Error("Reason: User don't has administrative rights");
                    MessageBox.Show(PLM["MSG_PU_NO_ADMIN_RIGHTS"] + " [210]", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _logger.Info("User has administrative rights");

                //Read Upgrade URL
                if (String.IsNullOrEmpty(_UpgradeWebServiceLink))
                {
                    _logger.Error("Error Code: 211");
                    _logger.Error("Reason: Upgrade URL not found.");
                    MessageBox.Show(PLM["MSG_PU_NO_UPGRADE_CONFIGURED"] + " [211]" + "\r\n\r\n" + PLM["MSG_PU_CONTACT_VENDOR"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _logger.Info("Upgrade URL found.");
            #endregion

            #region Collect user information
                _logger.Info("Currently PSS has following details:");
                //Get PSS version & build
                PDFUtils.GetVersionIfo(out _PSSVersion, out _PSSBuild);

                _logger.Info("PSS Version: " + _PSSVersion);
                _logger.Info("PSS Build: " + _PSSBuild);

                //Get fingerprint
                _MachineFingerPrint = _licenseManager.MachineFingerPrint;
                _logger.Info("Machine Fingerprint: " + _MachineFingerPrint);

                //Get user name.
                _UserName = System.IO.File.ReadAllText(PDFUtils.InstallPath + "\\License\\LicenseTo.dat");
                // The logged name is the whole text of LicenseTo.dat, including any trailing
                // newline.
                _logger.Info("User Name: " + _UserName);

                //Get Serial Number
                _LicenseSerialNumber = _licenseManager.SerialNumber;
                // An empty serial number is read as manual activation, and the log says so instead
                // of printing a blank.
                _logger.Info("License Serial Number: " + (_LicenseSerialNumber != "" ? _LicenseSerialNumber : "No serial number as product was activated manually."));

                //Get Company Name.
                BrandingInfo brandingInfo = BrandingInfo.Instance;
                _CompanyName = brandingInfo.CompanyName;
                _logger.Info("Company Name: " + _CompanyName);

                //Get IP Address.
                string strHostName = System.Net.Dns.GetHostName();
                // Only the first address returned for the host name is kept, so it may be IPv6 or
                // IPv4 depending on the order DNS gives.
                System.Net.IPAddress[] arrayIP = System.Net.Dns.GetHostAddresses(strHostName);
                if (arrayIP.Length > 0)
                {
                    _IPAddress = arrayIP[0].ToString();
                }
                _logger.Info("IP Address: " + _IPAddress);
            #endregion

            #region Check for upgrade and show the form.
                //Instantiate the form.
                PSSCheckForUpgradeForm checkForUpgradeForm = new PSSCheckForUpgradeForm();

                // The check form receives this manager, which gives it the details collected above
                // and the service URL through the public properties.
                checkForUpgradeForm.UpgradeManager = this;

                PSSUpgradeForm upgradeForm;
                Uri uri;

                // OK means the form reached the server. Any other result is only logged as no
                // upgrade, and no message is shown.
                if (checkForUpgradeForm.ShowDialog() == DialogResult.OK)
                {
                    _logger.Info("Successfully communicated with the server");

                    if (checkForUpgradeForm.HasUpgrade)
                    {
                        _logger.Info("New upgrade is available.");
                        _logger.Info("Upgrade Details: " + checkForUpgradeForm.WebServiceUpgradeMessage);

                        upgradeForm = new PSSUpgradeForm(); 
                        
                        upgradeForm.UpgradeMessage = checkForUpgradeForm.WebServiceUpgradeMessage;
                        uri = new Uri(checkForUpgradeForm.DownloadURL);
                        upgradeForm.DownloadURL = uri.AbsoluteUri;
                        upgradeForm.UpgradeID = checkForUpgradeForm.UpgradeID;

                        upgradeForm.ShowDialog();
                    }
                    else
                    {
                        _logger.Info("No upgrade found for version: " + _PSSVersion);

                        // Only the listed codes show a message, so any other ReturnCode leaves
                        // just the log line above.
                        switch (checkForUpgradeForm.ReturnCode)
                        {
                            #region Upgrade not configured (202, 203 or 207)
                            case 202:
                            case 203:
                            case 207:
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                MessageBox.Show(PLM["MSG_PU_NO_UPGRADE_CONFIGURED"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_CONTACT_VENDOR"], PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            #endregion
                            #region Server message (204)
                            case 204:
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                // For 204 the server's own message text is shown in place of a
                                // localized one.
                                MessageBox.Show(checkForUpgradeForm.WebServiceUpgradeMessage + " [" + checkForUpgradeForm.ReturnCode + "]", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            #endregion
                            #region Latest version installed (205)
                            case 205:
                                _logger.Info("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Info("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                // 205 is informational, so it logs at Info level and uses the
                                // Information icon.
                                MessageBox.Show(PLM["MSG_PU_INFO_LATEST_VERSION"] + " [" + checkForUpgradeForm.ReturnCode + "]", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                                break;
                            #endregion
                            #region Internal Service Errors (208 or 209)
                            case 208:
                            case 209:
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: " + checkForUpgradeForm.WebServiceUpgradeMessage);
                                // Service and connection failures also point the user to the Logs
                                // folder, built by appending "Logs" directly to PDFSnSAppDataPath,
                                // so that value has to end with a separator.
                                MessageBox.Show(PLM["MSG_PU_SERVER_INTERNAL_ERROR"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            #endregion
                            #region Connection Failure due Proxy (213)
                            case 213:
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: Ensure you are connected to the Internet and proxy settings (if any) are configured in PDF Sign&Seal.");
                                MessageBox.Show(PLM["MSG_PU_CONNECTION_FAILURE_PROXY"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            #endregion
                            #region Connection Failure (212 or 214)
                            case 212:
                            case 214:
                                _logger.Error("Return Code: " + checkForUpgradeForm.ReturnCode);
                                _logger.Error("Reason: Failed to communicate with the License Server");
                                MessageBox.Show(PLM["MSG_PU_CONNECTION_FAILURE"] + " [" + checkForUpgradeForm.ReturnCode + "]" + "\r\n\r\n" + PLM["MSG_PU_LOGS_PATH"] + " " + PDFUtils.PDFSnSAppDataPath + "Logs", PLM["MSG_TITLE"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            #endregion
                        }
                    }
                }
                else 
                {
                    //No Upgrade.
                    _logger.Info("No upgrade found.");
                }
            #endregion
        }

        /// <summary>
        /// This method is called by the PSS Upgrade management to determine if the user using the application has administrative rights.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool DoUserHaveAdminRights()
        {
            // Makes Thread.CurrentPrincipal in this AppDomain a WindowsPrincipal, and the role
            // test below builds its own principal from the current Windows identity.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);

            WindowsPrincipal pricipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());

            // Tests the token of the running process, so under UAC a member of Administrators who
            // has not elevated gets false.
            return pricipal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// This method finalizes the upgrade of PSS.
        /// </summary>
        /// <param name="upgradeId">The ID for the upgrade data being finalized.</param>
        /// <returns>true if Service call succeeds, false if there is any error in the service call.</returns>
        public bool FinalizeUpgrade(long upgradeId)
        {
            // A new service proxy is made on each call and aimed at _UpgradeWebServiceLink, so the
            // URL must be set first. The method returns the service's own result, and exceptions
            // from the call are not caught here.
            UpgradeService upgradeService = new UpgradeService();
            upgradeService.Url = _UpgradeWebServiceLink;
            return upgradeService.FinalizeUpgrade(upgradeId);
        }
    }
}
