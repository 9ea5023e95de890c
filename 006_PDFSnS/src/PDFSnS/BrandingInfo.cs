using System.Drawing;
using PDFSnSBizRules;

namespace PDFSnS
{
    /// <summary>The vendor's names, links and images that the programs show. An unbranded copy carries the maker's own.</summary>
    public class BrandingInfo
    {
        private static readonly BrandingInfo instance = new BrandingInfo();

        public static BrandingInfo Instance
        {
            get { return instance; }
        }

        /// <summary>True for a copy branded for a reseller.</summary>
        public bool Brand { get { return false; } }

        public string CompanyName { get { return PDFUtils.CompanyName; } }

        public string CopyRights { get { return "Copyright (C) " + CompanyName; } }

        public Image CompanyLogo { get { return null; } }

        public Image BannerImage { get { return null; } }

        public string WebSiteLink { get { return "http://www.dallanix.example"; } }

        public string FreeCertficate { get { return WebSiteLink + "/freecertificate"; } }

        public string FeedBack { get { return WebSiteLink + "/feedback"; } }

        public string OrderingInformnation { get { return WebSiteLink + "/order"; } }

        public string RequestOtherLanguages { get { return WebSiteLink + "/languages"; } }

        public string SupportAddress { get { return "support@dallanix.example"; } }
    }
}
