using System.Web.Services;
using System.Web.Services.Protocols;

namespace UpgradeClasses
{
    /// <summary>Client of the upgrade web service (SOAP); its address is the preferences' SoftwareUpdateService link.</summary>
    [WebServiceBinding(Name = "UpgradeServiceSoap", Namespace = "http://tempuri.org/")]
    public class UpgradeService : SoapHttpClientProtocol
    {
        /// <summary>Tells the service that the upgrade was taken.</summary>
        [SoapDocumentMethod("http://tempuri.org/FinalizeUpgrade", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public bool FinalizeUpgrade(long upgradeId)
        {
            return (bool)Invoke("FinalizeUpgrade", new object[] { upgradeId })[0];
        }
    }
}
