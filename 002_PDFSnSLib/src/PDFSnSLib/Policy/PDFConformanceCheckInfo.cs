namespace PDFSnSLib.Policy
{
    /// <summary>
    /// 校验内容
    /// </summary>
    public class PDFConformanceCheckInfo
    {
        /// <summary>
        /// PDF/A 校验等级 是否启用
        /// </summary>
        private bool enablePdfA;
        /// <summary>
        /// 是否报告错误
        /// </summary>
        private bool reportError;
        /// <summary>
        /// 校验等级
        /// </summary>
        private PDFConformanceLeave conformanceLevel;

        /// <summary>
        /// 校验等级
        /// </summary>
        public PDFConformanceLeave ConformanceLevel
        {
            get { return conformanceLevel; }
            set { conformanceLevel = value; }
        }

        /// <summary>
        /// 是否报告错误
        /// </summary>
        public bool ReportError
        {
            get { return reportError; }
            set { reportError = value; }
        }

        /// <summary>
        /// PDF/A 校验等级 是否启用
        /// </summary>
        public bool EnablePDFA
        {
            get { return enablePdfA; }
            set { enablePdfA = value; }
        }
    }
}
