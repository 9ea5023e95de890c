namespace PDFSnSLib.Policy
{
    /// <summary>
    /// provides some methods to set the OCSP tolerence info
    /// </summary>
    public class OCSPRespTolerenceInfo
    {
        private int ThisUpdateValue = 0;
        private int NextUpdateValue = 0;
        private int producedAtValue = 0;
        /// <summary>
        /// allowed time difference between the response’s thisUpdate and currentTime in (+/-) Minutes
        /// </summary>
        public int ThisUpdate
        {
            get { return ThisUpdateValue; }
            set { ThisUpdateValue = value; }
        }
        /// <summary>
        /// allowed time difference between the response’s nextUpdate and currentTime in (+/-) Minutes
        /// </summary>
        public int NextUpdate
        {
            get { return NextUpdateValue; }
            set { NextUpdateValue = value; }
        }
        /// <summary>
        /// allowed time difference between the response’s producedAt and currentTime in (+/-) Minutes
        /// </summary>
        public int ProducedAt
        {
            get { return producedAtValue; }
            set { producedAtValue = value; }
        }
    }
}
