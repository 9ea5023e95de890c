/*
 * Builds a fixed-size modal dialog, labels it in the current language, then lists the template
 * PDFs by name for the caller to read from SelectedFile after an OK result. Templates are copied
 * into the per-user folder only when that folder does not yet exist, so files later removed from
 * it are not restored.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PDFSnS
{
    /// <summary>
    /// Picks the template that a new document starts from: the PDFs of the Template folder in the
    /// application's data folder, which the first use fills from the templates shipped beside the
    /// program.
    /// </summary>
    public class TemplateSelectionForm : Form
    {
        private PSSLanguageManager _language_mgr = PSSLanguageManager.Instance;
        private Label lblTemplates;
        private ListBox lstTemplates;
        private Button btnOk;
        private Button btnCancel;

        public TemplateSelectionForm()
        {
            // The controls must exist before their texts are set and the list is filled.
            InitializeComponent();
            SetLanguageSpecificData();
            LoadTemplates();
        }

        /// <summary>
        /// The template's name, without folder and extension.
        /// </summary>
        public string SelectedFile { get; set; }

        private void InitializeComponent()
        {
            lblTemplates = new Label();
            lstTemplates = new ListBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblTemplates.AutoSize = true;
            lblTemplates.Location = new Point(12, 12);
            lstTemplates.Bounds = new Rectangle(12, 32, 300, 160);
            lstTemplates.Sorted = true;
            lstTemplates.DoubleClick += lstTemplates_DoubleClick;
            btnOk.Bounds = new Rectangle(156, 204, 75, 25);
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += btnOk_Click;
            btnCancel.Bounds = new Rectangle(237, 204, 75, 25);
            btnCancel.DialogResult = DialogResult.Cancel;

            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 241);
            Controls.Add(lblTemplates);
            Controls.Add(lstTemplates);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }

        private void SetLanguageSpecificData()
        {
            Text = _language_mgr["TSF_TITLE"];
            lblTemplates.Text = _language_mgr["TSF_LBL_TEMPLATES"];
            btnOk.Text = _language_mgr["CSA_BTN_OK"];
            btnCancel.Text = _language_mgr["CSA_BTN_CANCEL"];
        }

        private void LoadTemplates()
        {
            // Plain concatenation relies on PDFSnSAppDataPath ending in a separator.
            string folder = PDFSnSUtils.PDFSnSAppDataPath + "Template\\";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                foreach (string shipped in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template"), "*.pdf"))
                    File.Copy(shipped, folder + Path.GetFileName(shipped));
            }
            // The list is Sorted, so names appear alphabetically whatever order GetFiles returns,
            // and index 0 is the first name alphabetically.
            foreach (string template in Directory.GetFiles(folder, "*.pdf"))
                lstTemplates.Items.Add(Path.GetFileNameWithoutExtension(template));
            if (lstTemplates.Items.Count > 0)
                lstTemplates.SelectedIndex = 0;
            // With no templates OK stays disabled and SelectedFile is left unset.
            btnOk.Enabled = lstTemplates.Items.Count > 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk's DialogResult closes the form after this handler runs; the as cast yields
            // null when nothing is selected.
            SelectedFile = lstTemplates.SelectedItem as string;
        }

        private void lstTemplates_DoubleClick(object sender, EventArgs e)
        {
            if (lstTemplates.SelectedItem == null)
                return;
            SelectedFile = (string)lstTemplates.SelectedItem;
            // Setting DialogResult on a modal form closes it, so a double-click acts as OK.
            DialogResult = DialogResult.OK;
        }
    }
}
