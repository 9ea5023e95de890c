using System.Web.Services;
using System.Web.Services.Protocols;

namespace UpgradeClasses
{
    /// <summary>Client of the upgrade web service (SOAP); its address is the preferences' SoftwareUpdateService link.</summary>
    [WebServiceBinding(Name = "UpgradeServiceSoap", Namespace = "http://tempuri.org/")]
    public class UpgradeService : SoapHttpClientProtocol
    {
        /// <summary>Asks whether an upgrade exists for this copy; the answer's ReturnCode is 201 when one does.</summary>
        [SoapDocumentMethod("http://tempuri.org/CheckForUpgrade", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public UpgradeInfo CheckForUpgrade(string version, string build, string fingerPrint, string userName, string serialNumber, string companyName, string ipAddress)
        {
            return (UpgradeInfo)Invoke("CheckForUpgrade", new object[] { version, build, fingerPrint, userName, serialNumber, companyName, ipAddress })[0];
        }

        /// <summary>Tells the service that the upgrade was taken.</summary>
        [SoapDocumentMethod("http://tempuri.org/FinalizeUpgrade", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public bool FinalizeUpgrade(long upgradeId)
        {
            return (bool)Invoke("FinalizeUpgrade", new object[] { upgradeId })[0];
        }
    }

    /// <summary>The upgrade service's answer.</summary>
    public class UpgradeInfo
    {
        public int ReturnCode { get; set; }
        public string Message { get; set; }
        public string DownloadURL { get; set; }
        public long UpgradeID { get; set; }
    }
}
