using System.Collections.Generic;

namespace PDFSnSLib
{
    /// <summary>
    /// 长期签名设置
    /// </summary>
    public class LongTermSigningInfo
    {
        /// <summary>
        /// MaxCRLEmbedSizeKBs
        /// </summary>
        private int maxCrlEmbedSizeKBs;
        /// <summary>
        /// EmbedTimestamp
        /// </summary>
        private bool embedTimestamp;
        private bool abortSigningOnTsaFailure;
        private List<TimestampingAuthorityInfo> timestampingAuthorities;
        private bool embedSignerRevInfo;

        /// <summary>
        /// The maximum size in KB of a CRL to embed.
        /// </summary>
        public int MaxCRLEmbedSizeKBs
        {
            get
            {
                return maxCrlEmbedSizeKBs;
            }
            set
            {
                maxCrlEmbedSizeKBs = value;
            }
        }

        /// <summary>
        /// Should timestamp signatures, by default false
        /// </summary>
        public bool EmbedTimestamp
        {
            get
            {
                return embedTimestamp;
            }
            set
            {
                embedTimestamp = value;
            }
        }

        public bool AbortSigningOnTSAFailure
        {
            get
            {
                return abortSigningOnTsaFailure;
            }
            set
            {
                abortSigningOnTsaFailure = value;
            }
        }

        /// <summary>
        /// The timestamping authorities.
        /// </summary>
        public List<TimestampingAuthorityInfo> TimestampingAuthorities
        {
            get
            {
                return timestampingAuthorities;
            }
            set
            {
                timestampingAuthorities = value;
            }
        }

        /// <summary>
        /// Whether revocation info of the signer cert is embedded in the signature contents
        /// </summary>
		public bool EmbedSignerRevInfo
        {
            get
            {
                return embedSignerRevInfo;
            }
            set
            {
                embedSignerRevInfo = value;
            }
        }

		public LongTermSigningInfo()
        { }

        /// <param name="embedTimestamp"></param>
        /// <param name="timestampingAuthorities"></param>
		public LongTermSigningInfo(bool embedTimestamp, List<TimestampingAuthorityInfo> timestampingAuthorities)
        {
            this.embedTimestamp = embedTimestamp;
            this.timestampingAuthorities = timestampingAuthorities;
        }
    }
}
