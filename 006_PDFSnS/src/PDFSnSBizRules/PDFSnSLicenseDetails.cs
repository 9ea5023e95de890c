namespace PDFSnSBizRules
{
    public enum PDFSnSLicenseStatus
    {
        Notset,
        Activated,
        Trial,
        TrialExpire
    }

    /// <summary>
    /// The license state that PDFSnSLicenseManager records for callers running without GUI.
    /// </summary>
    public class PDFSnSLicenseDetails
    {
        public PDFSnSLicenseStatus LicenseStatus { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>The days of the trial period.</summary>
        public int ExecutionLimit { get; set; }

        /// <summary>The days of the trial period used.</summary>
        public int ExceutionPerformed { get; set; }
    }
}
