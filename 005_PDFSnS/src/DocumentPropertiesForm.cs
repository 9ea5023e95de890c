/*
 * Fills two lists once, in the constructor, from the PdfDocument it receives. One list holds name
 * and value rows for the file and the document's properties, and the other holds one row per font
 * with its name, type and encoding. Some values are localised by building a resource key from a
 * document value. The only button serves both as accept and as cancel.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Shows a document's properties: its file, its information entries, pages, version and
    /// security, and the fonts that it uses.
    /// </summary>
    public class DocumentPropertiesForm : Form
    {
        private PdfDocument _pdfDocument;
        private PSSLanguageManager _language_mgr = PSSLanguageManager.Instance;
        private ListView lstProperties;
        private ListView lstFonts;
        private Button btnOk;

        /// <summary>
        /// The document is read at once in the constructor, so it must be non-null and open;
        /// language texts are set before the lists are filled.
        /// </summary>
        public DocumentPropertiesForm(PdfDocument pdfDocument)
        {
            _pdfDocument = pdfDocument;
            InitializeComponent();
            SetLanguageSpecificData();
            PopulateProperties();
        }

        /// <summary>
        /// Fixed positions; the property list has no header, and the font list's header texts are
        /// filled in later by SetLanguageSpecificData.
        /// </summary>
        private void InitializeComponent()
        {
            lstProperties = new ListView();
            lstFonts = new ListView();
            btnOk = new Button();
            SuspendLayout();

            lstProperties.View = View.Details;
            lstProperties.FullRowSelect = true;
            lstProperties.HeaderStyle = ColumnHeaderStyle.None;
            lstProperties.Columns.Add("", 140);
            lstProperties.Columns.Add("", 300);
            lstProperties.Bounds = new Rectangle(12, 12, 460, 220);

            lstFonts.View = View.Details;
            lstFonts.FullRowSelect = true;
            lstFonts.Columns.Add("", 220);
            lstFonts.Columns.Add("", 110);
            lstFonts.Columns.Add("", 110);
            lstFonts.Bounds = new Rectangle(12, 242, 460, 130);

            btnOk.Bounds = new Rectangle(397, 382, 75, 25);
            btnOk.DialogResult = DialogResult.OK;

            AcceptButton = btnOk;
            CancelButton = btnOk;
            ClientSize = new Size(484, 419);
            Controls.Add(lstProperties);
            Controls.Add(lstFonts);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        private void SetLanguageSpecificData()
        {
            Text = _language_mgr["MF_DOC_PROPERTY_TT_HEADER"];
            lstFonts.Columns[0].Text = _language_mgr["DP_COL_FONT"];
            lstFonts.Columns[1].Text = _language_mgr["DP_COL_FONT_TYPE"];
            lstFonts.Columns[2].Text = _language_mgr["DP_COL_FONT_ENCODING"];
            btnOk.Text = _language_mgr["CSA_BTN_OK"];
        }

        private void PopulateProperties()
        {
            // Both rows split one path, e.g. C:\docs\a.pdf gives a.pdf and C:\docs.
            AddProperty("DP_LBL_FILE", Path.GetFileName(_pdfDocument.Filename));
            AddProperty("DP_LBL_LOCATION", Path.GetDirectoryName(_pdfDocument.Filename));
            AddProperty("DP_LBL_TITLE", _pdfDocument.Title);
            AddProperty("DP_LBL_AUTHOR", _pdfDocument.Author);
            AddProperty("DP_LBL_CREATOR", _pdfDocument.Creator);
            AddProperty("DP_LBL_PRODUCER", _pdfDocument.Producer);
            AddProperty("DP_LBL_CREATED", _pdfDocument.CreationDate);
            AddProperty("DP_LBL_MODIFIED", _pdfDocument.ModificationDate);
            AddProperty("DP_LBL_PAGES", _pdfDocument.NumberOfPages.ToString());
            // PDFVersion holds only the number after "1.", so 7 is shown as 1.7.
            AddProperty("DP_LBL_VERSION", "1." + _pdfDocument.PDFVersion);
            // The encryption type and the certification level are appended to fixed prefixes to
            // form keys, so every value they can take needs a matching text entry.
            AddProperty("DP_LBL_SECURITY", _language_mgr["DP_SECURITY_" + _pdfDocument.EncryptionType]);
            AddProperty("DP_LBL_CERTIFICATION", _language_mgr["DP_CERTIFY_" + _pdfDocument.CertificationLevel]);
            AddProperty("DP_LBL_SIGNATURES", _pdfDocument.SignatureFields.Count.ToString());

            foreach (FontProperties font in _pdfDocument.GetDocumentFonts())
                lstFonts.Items.Add(new ListViewItem(new string[] { font.FontName, font.FontType, font.Encoding }));
        }

        private void AddProperty(string key, string value)
        {
            // A null value, such as a missing title, shows as an empty cell rather than failing.
            lstProperties.Items.Add(new ListViewItem(new string[] { _language_mgr[key], value ?? "" }));
        }
    }
}
