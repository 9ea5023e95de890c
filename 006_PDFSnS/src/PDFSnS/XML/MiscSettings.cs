using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace PDFSnS.XML
{
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class MiscSettings
    {
        private bool maintainActionHistoryField;

        private bool openPDFAfterOperationField;

        private bool showResultWindowField;

        private bool enableDebugLogField;

        private bool instantOperationField;

        private bool autoCloseProgressWindowField;

        private bool autoCloseFile;

        private bool rightToLeft;

        private string rightToLeftFontName;

        private bool showInformationPanel;

        private bool enablePDFA;

        private bool enablePdfA1A;

        private bool enablePdfA1B;

        private bool reportErrorMessage;

        private bool enableWacom;

        public bool EnableWacom
        {
            get
            {
                return enableWacom;
            }

            set
            {
                enableWacom = value;
            }
        }

        public bool ReportErrorMessage
        {
            get
            {
                return reportErrorMessage;
            }

            set
            {
                reportErrorMessage = value;
            }
        }

        public bool EnablePdfA1B
        {
            get
            {
                return enablePdfA1B;
            }

            set
            {
                enablePdfA1B = value;
            }
        }

        public bool EnablePdfA1A
        {
            get
            {
                return enablePdfA1A;
            }

            set
            {
                enablePdfA1A = value;
            }
        }

        public bool EnablePDFA
        {
            get
            {
                return enablePDFA;
            }

            set
            {
                enablePDFA = value;
            }
        }

        public bool ShowInformationPanel
        {
            get
            {
                return showInformationPanel;
            }

            set
            {
                showInformationPanel = value;
            }
        }

        public bool AutoCloseFile
        {
            get
            {
                return autoCloseFile;
            }

            set
            {
                autoCloseFile = value;
            }
        }

        public bool MaintainActionHistory
        {
            get
            {
                return maintainActionHistoryField;
            }
            set
            {
                maintainActionHistoryField = value;
            }
        }

        public bool OpenPDFAfterOperation
        {
            get
            {
                return openPDFAfterOperationField;
            }
            set
            {
                openPDFAfterOperationField = value;
            }
        }

        public bool ShowResultWindow
        {
            get
            {
                return showResultWindowField;
            }
            set
            {
                showResultWindowField = value;
            }
        }

        public bool EnableDebugLog
        {
            get
            {
                return enableDebugLogField;
            }

            set
            {
                enableDebugLogField = value;
            }
        }

        public bool InstantOperation
        {
            get
            {
                return instantOperationField;
            }

            set
            {
                instantOperationField = value;
            }
        }

        public bool AutoCloseProgressWindow
        {
            get
            {
                return autoCloseProgressWindowField;
            }

            set
            {
                autoCloseProgressWindowField = value;
            }
        }

        public bool RightToLeft
        {
            get
            {
                return rightToLeft;
            }

            set
            {
                rightToLeft = value;
            }
        }

        public string RightToLeftFontName
        {
            get
            {
                return rightToLeftFontName;
            }

            set
            {
                rightToLeftFontName = value;
            }
        }
    }

}
