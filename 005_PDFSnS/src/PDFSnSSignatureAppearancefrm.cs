/*
 * Lets the user manage a SignatureAppearances collection: pick, add, edit and remove appearances
 * and choose the default. On load, the collection is serialized to XML as a snapshot, and FillList
 * draws one list row per appearance in list order. The button handlers change the collection
 * directly and then redraw through FillList, so the selected row index always maps back to an
 * appearance (see Current). When the form closes without OK, the snapshot is deserialized and its
 * contents are copied back into the same object. signatureAppearances must be assigned before the
 * dialog is shown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Size = System.Drawing.Size;
using System.Windows.Forms;
using PDFSnS.XML;

namespace PDFSnS
{
    /// <summary>
    /// The list of signature appearances, to pick, add, edit and remove them and to choose the
    /// default one. The list is edited in place; OK leaves the appearance picked in
    /// SelectedAppearance.
    /// </summary>
    public class PDFSnSSignatureAppearancefrm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private ListBox lstAppearances;
        private Button btnAdd, btnEdit, btnRemove, btnDefault, btnOk, btnCancel;

        public PDFSnSSignatureAppearancefrm()
        {
            InitializeComponent();
            // The Load handler takes the snapshot, so it sees whatever signatureAppearances holds
            // at the time of ShowDialog, not at construction.
            Load += PDFSnSSignatureAppearancefrm_Load;
            FormClosed += PDFSnSSignatureAppearancefrm_FormClosed;
        }

        /// <summary>
        /// The list as it was given, put back when the dialog is cancelled.
        /// </summary>
        private string _original;

        /// <summary>
        /// Edited in place; on cancel only its Appearances and Default are replaced from the
        /// snapshot, so the caller's reference to this object stays valid.
        /// </summary>
        public SignatureAppearances signatureAppearances { get; set; }

        /// <summary>
        /// Read at load to choose the first selected row; on OK it is overwritten with the selected
        /// row's appearance, or null when nothing is selected.
        /// </summary>
        public SignatureAppearance SelectedAppearance { get; set; }

        public string DefaultReason { get; set; }

        /// <summary>
        /// Enter and Escape map to OK and Cancel; a double-click on the list reuses the Edit
        /// handler; OK both sets DialogResult and runs btnOk_Click, so SelectedAppearance is filled
        /// before the form closes.
        /// </summary>
        private void InitializeComponent()
        {
            Text = PLM["SA_TTL"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 250);
            lstAppearances = new ListBox { Location = new Point(12, 12), Size = new Size(270, 225), IntegralHeight = false };
            lstAppearances.DoubleClick += btnEdit_Click;
            btnAdd = NewButton("SA_BTN_ADD", 12, btnAdd_Click);
            btnEdit = NewButton("SA_BTN_EDIT", 43, btnEdit_Click);
            btnRemove = NewButton("SA_BTN_REMOVE", 74, btnRemove_Click);
            btnDefault = NewButton("SA_BTN_DEFAULT", 105, btnDefault_Click);
            btnOk = NewButton("CSA_BTN_OK", 181, btnOk_Click);
            btnOk.DialogResult = DialogResult.OK;
            btnCancel = NewButton("CSA_BTN_CANCEL", 212, null);
            btnCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lstAppearances, btnAdd, btnEdit, btnRemove, btnDefault, btnOk, btnCancel });
        }

        /// <summary>
        /// Buttons sit in one column at x=292 and the caller picks each row's y; a null handler
        /// leaves the button to act only through its DialogResult, as Cancel does.
        /// </summary>
        private Button NewButton(string key, int y, EventHandler click)
        {
            Button button = new Button { Text = PLM[key], Location = new Point(292, y), Size = new Size(96, 25) };
            if (click != null)
                button.Click += click;
            return button;
        }

        private void PDFSnSSignatureAppearancefrm_Load(object sender, EventArgs e)
        {
            StringWriter writer = new StringWriter();
            // XML serialization produces a copy that later in-place edits cannot touch.
            new XmlSerializer(typeof(SignatureAppearances)).Serialize(writer, signatureAppearances);
            _original = writer.ToString();
            FillList(SelectedAppearance);
        }

        /// <summary>
        /// Lists the appearances by name, the default one marked, and selects the given one.
        /// </summary>
        private void FillList(SignatureAppearance selected)
        {
            lstAppearances.Items.Clear();
            foreach (SignatureAppearance appearance in signatureAppearances.Appearances)
                lstAppearances.Items.Add(appearance.Name == signatureAppearances.Default ? appearance.Name + " " + PLM["SA_LBL_DEFAULT"] : appearance.Name);
            // Selection falls back in order: the given appearance by reference, then the default
            // by name, then the last row; e.g. three rows and no default match give index 2, and
            // an empty list gives -1, which clears the selection.
            int index = selected == null ? -1 : signatureAppearances.Appearances.IndexOf(selected);
            if (index < 0)
                index = signatureAppearances.Appearances.FindIndex(a => a.Name == signatureAppearances.Default);
            lstAppearances.SelectedIndex = index < 0 ? lstAppearances.Items.Count - 1 : index;
        }

        private SignatureAppearance Current
        {
            // Valid only while the rows mirror Appearances one-to-one in order, which FillList
            // guarantees after every change.
            get { return lstAppearances.SelectedIndex < 0 ? null : signatureAppearances.Appearances[lstAppearances.SelectedIndex]; }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AppearanceEditorForm editor = new AppearanceEditorForm();
            if (editor.ShowDialog(this) != DialogResult.OK)
                return;
            // The editor's result is converted to its XML form, appended at the end and selected.
            SignatureAppearance appearance = editor.SignatureAppearance.GetXMLEncoded();
            signatureAppearances.Appearances.Add(appearance);
            FillList(appearance);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            SignatureAppearance appearance = Current;
            if (appearance == null)
                return;
            // The wrapper decides whether the appearance is read-only, and read-only ones are
            // refused before the editor opens.
            PreferedSigAppearance.SignatureAppearance appr = new PreferedSigAppearance.SignatureAppearance(appearance);
            if (appr.isReadOnly)
            {
                MessageBox.Show(PLM["SA_MSG_READ_ONLY"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The old name is kept because the default is stored by name and may have to follow a
            // rename.
            string name = appearance.Name;
            AppearanceEditorForm editor = new AppearanceEditorForm(appr);
            if (editor.ShowDialog(this) != DialogResult.OK)
                return;
            // Writes the edited values back into the appearance, which is passed by ref.
            appr.GetXMLEncoded(ref appearance);
            // The default follows its appearance when it is renamed.
            if (signatureAppearances.Default == name)
                signatureAppearances.Default = appearance.Name;
            FillList(appearance);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            SignatureAppearance appearance = Current;
            if (appearance == null)
                return;
            // Read-only here is taken straight from the XML value, and only the exact string
            // "true" blocks removal.
            if (appearance.AppearanceReadOnly != null && appearance.AppearanceReadOnly.Value == "true")
            {
                MessageBox.Show(PLM["SA_MSG_READ_ONLY"], PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            signatureAppearances.Appearances.Remove(appearance);
            // The default must name an appearance that exists: the first one takes its place.
            if (signatureAppearances.Default == appearance.Name)
                signatureAppearances.Default = signatureAppearances.Appearances.Count > 0 ? signatureAppearances.Appearances[0].Name : null;
            // Passing null lets FillList select the new default, or the last row if there is none.
            FillList(null);
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            SignatureAppearance appearance = Current;
            if (appearance == null)
                return;
            signatureAppearances.Default = appearance.Name;
            FillList(appearance);
        }

        private void PDFSnSSignatureAppearancefrm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // OK keeps the edits; a null snapshot means Load never ran, so there is nothing to
            // restore.
            if (DialogResult == DialogResult.OK || _original == null)
                return;
            SignatureAppearances original = (SignatureAppearances)new XmlSerializer(typeof(SignatureAppearances)).Deserialize(new StringReader(_original));
            signatureAppearances.Appearances = original.Appearances;
            signatureAppearances.Default = original.Default;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Runs before the form closes, because the button's DialogResult closes it only after
            // Click handlers finish.
            SelectedAppearance = Current;
        }
    }
}
