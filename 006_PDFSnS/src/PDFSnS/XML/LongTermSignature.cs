using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using System.Xml.XPath;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class LongTermSignature
    {
        private bool padespart4;

        private bool embedTimeStampsField;

        private bool abortSigningOnTSAFailure;

        private bool embedRevocationInfoField;

        private int maxCRLEmbedSizeKBs;

        public bool PAdESPart4
        {
            get
            {
                return padespart4;
            }

            set
            {
                padespart4 = value;
            }
        }

        public bool EmbedTimeStamps
        {
            get
            {
                return embedTimeStampsField;
            }

            set
            {
                embedTimeStampsField = value;
            }
        }

        public bool EmbedRevocationInfo
        {
            get
            {
                return embedRevocationInfoField;
            }

            set
            {
                embedRevocationInfoField = value;
            }
        }

        public bool AbortSigningOnTSAFailure
        {
            get
            {
                return abortSigningOnTSAFailure;
            }

            set
            {
                abortSigningOnTSAFailure = value;
            }
        }

        public int MaxCRLEmbedSizeKBs
        {
            get
            {
                return maxCRLEmbedSizeKBs;
            }

            set
            {
                maxCRLEmbedSizeKBs = value;
            }
        }
    }

}
