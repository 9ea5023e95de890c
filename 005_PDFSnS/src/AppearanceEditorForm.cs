/*
 * Edits one PreferedSigAppearance.SignatureAppearance in a dialog. The constructor puts the
 * Control of each non-null object on a white canvas sized to the appearance. The add buttons
 * append reason, date, contact or image objects to both ApperanceObjects and the canvas, and
 * Remove takes the selected one out of both. Clicking a control loads it into the property grid
 * and a left-button drag moves it; clicking the bare canvas loads the appearance itself. OK needs
 * a non-blank name and copies the name and canvas size back; object changes go straight into the
 * appearance, so Cancel does not undo them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDFSnS.PreferedSigAppearance;

namespace PDFSnS
{
    /// <summary>
    /// The editor of one signature appearance: its name, and the reason, date, contact and image
    /// fields laid out on the appearance's box (dragged with the mouse, their properties in the
    /// grid). OK leaves the edited appearance in SignatureAppearance.
    /// </summary>
    public class AppearanceEditorForm : Form
    {
        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private TextBox txtName;
        private Panel pnlCanvas;
        private PropertyGrid pgProperties;
        private Button btnReason, btnDate, btnContact, btnImage, btnRemove, btnOk, btnCancel;
        private ErrorProvider errName;
        /// <summary>
        /// The object shown in the property grid, or null while the grid shows the appearance;
        /// Remove and the property-change handler depend on it.
        /// </summary>
        private ApperanceObject _selected;
        /// <summary>
        /// The grab point in the pressed control's own coordinates, recorded on MouseDown; drag
        /// moves are measured from it.
        /// </summary>
        private Point _dragStart;

        public AppearanceEditorForm()
            : this(new PreferedSigAppearance.SignatureAppearance())
        {
        }

        public AppearanceEditorForm(PreferedSigAppearance.SignatureAppearance signatureAppearance)
        {
            SignatureAppearance = signatureAppearance;
            // InitializeComponent must run before the lines below, which use the name box, canvas
            // and grid it creates.
            InitializeComponent();
            txtName.Text = signatureAppearance.ApperanceName;
            pnlCanvas.ClientSize = signatureAppearance.Size;
            foreach (ApperanceObject obj in signatureAppearance.ApperanceObjects)
                if (obj != null)
                    ShowObject(obj);
            // Selecting nothing puts the appearance in the grid and disables Remove.
            SelectObject(null);
        }

        public PreferedSigAppearance.SignatureAppearance SignatureAppearance { get; set; }

        private void InitializeComponent()
        {
            Text = PLM["SIGNING_OUTER_APPEARANCE"];
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(720, 420);
            errName = new ErrorProvider();

            Label lblName = new Label { Text = PLM["AE_LBL_NAME"], Location = new Point(12, 15), AutoSize = true };
            txtName = new TextBox { Location = new Point(130, 12), Width = 250 };
            pnlCanvas = new Panel { Location = new Point(12, 80), BackColor = Color.White, BorderStyle = BorderStyle.FixedSingle, AutoScroll = false };
            pnlCanvas.MouseDown += delegate { SelectObject(null); };
            pgProperties = new PropertyGrid { Location = new Point(440, 12), Size = new Size(268, 360), ToolbarVisible = false };
            pgProperties.PropertyValueChanged += pgProperties_PropertyValueChanged;

            btnReason = NewButton("AE_BTN_REASON", 12, btnReason_Click);
            btnDate = NewButton("AE_BTN_DATE", 97, btnDate_Click);
            btnContact = NewButton("AE_BTN_CONTACT", 182, btnContact_Click);
            btnImage = NewButton("AE_BTN_IMAGE", 267, btnImage_Click);
            btnRemove = NewButton("AE_BTN_REMOVE", 352, btnRemove_Click);
            btnOk = new Button { Text = PLM["CSA_BTN_OK"], Location = new Point(552, 385), Size = new Size(75, 25) };
            btnOk.Click += btnOk_Click;
            btnCancel = new Button { Text = PLM["CSA_BTN_CANCEL"], Location = new Point(633, 385), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblName, txtName, btnReason, btnDate, btnContact, btnImage, btnRemove, pnlCanvas, pgProperties, btnOk, btnCancel });
        }

        private Button NewButton(string key, int x, EventHandler click)
        {
            // Every toolbar button is 80 by 25 on the row at y 45; the callers space them 85 apart
            // starting at x 12.
            Button button = new Button { Text = PLM[key], Location = new Point(x, 45), Size = new Size(80, 25) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Puts a field on the appearance and on the canvas, selected.
        /// </summary>
        private void AddObject(ApperanceObject obj)
        {
            // The object goes into the appearance's list as well as onto the canvas, so the data
            // and the view stay paired.
            SignatureAppearance.ApperanceObjects.Add(obj);
            ShowObject(obj);
            SelectObject(obj);
        }

        private void ShowObject(ApperanceObject obj)
        {
            // The text fields build their shown text (label, value, date) when it is read.
            TextObject text = obj as TextObject;
            if (text != null)
                _ = text.Text;
            // Tag carries the object so the mouse handlers can get from the control back to it.
            obj.Control.Tag = obj;
            obj.Control.Cursor = Cursors.SizeAll;
            obj.Control.MouseDown += Object_MouseDown;
            obj.Control.MouseMove += Object_MouseMove;
            pnlCanvas.Controls.Add(obj.Control);
        }

        private void SelectObject(ApperanceObject obj)
        {
            _selected = obj;
            // The cast gives both branches of the conditional a common type.
            pgProperties.SelectedObject = obj == null ? (object)SignatureAppearance : obj;
            btnRemove.Enabled = obj != null;
        }

        private void Object_MouseDown(object sender, MouseEventArgs e)
        {
            SelectObject((ApperanceObject)((Control)sender).Tag);
            // e.Location is relative to the control, so it stays the same grab point while the
            // control moves under the mouse.
            _dragStart = e.Location;
        }

        private void Object_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Control control = (Control)sender;
            // Grabbed at (10,5) with the mouse now at (14,3) in the control, the control moves 4
            // right and 2 up, which keeps the grab point under the cursor.
            control.Location = new Point(control.Left + e.X - _dragStart.X, control.Top + e.Y - _dragStart.Y);
        }

        private void pgProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            TextObject text = _selected as TextObject;
            // Re-reading Text makes an edited property show on the canvas at once.
            if (text != null)
                _ = text.Text;
            // With nothing selected the grid is editing the appearance, whose Size may have
            // changed, so the canvas follows it.
            if (_selected == null)
                pnlCanvas.ClientSize = SignatureAppearance.Size;
        }

        private void btnReason_Click(object sender, EventArgs e)
        {
            AddObject(new ReasonObject());
        }

        private void btnDate_Click(object sender, EventArgs e)
        {
            AddObject(new DateObject());
        }

        private void btnContact_Click(object sender, EventArgs e)
        {
            AddObject(new ContactInfoObject());
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                AddImage(dialog.FileName);
            }
        }

        /// <summary>
        /// Adds the image file as an image field; saving the appearance copies it into the
        /// settings folder.
        /// </summary>
        private void AddImage(string fileName)
        {
            Directory.CreateDirectory(PDFSnSUtils.PDFSnSAppDataPath + "Configurations\\Appearances");
            ImageObject image = new ImageObject { ImageName = fileName };
            // The picture's own size, made smaller to fit on the appearance.
            float scale = Math.Min(1f, Math.Min((float)pnlCanvas.ClientSize.Width / image.Image.Width, (float)pnlCanvas.ClientSize.Height / image.Image.Height));
            // A 400 by 100 image on a 200 by 150 canvas gets scale min(1, 0.5, 1.5) = 0.5 and
            // becomes 200 by 50. Images that already fit keep their size, and Max(1, …) stops a
            // side from rounding down to 0.
            image.Size = new Size(Math.Max(1, (int)(image.Image.Width * scale)), Math.Max(1, (int)(image.Image.Height * scale)));
            AddObject(image);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (_selected == null)
                return;
            // The object leaves both the list and the canvas, and then the grid returns to the
            // appearance.
            SignatureAppearance.ApperanceObjects.Remove(_selected);
            pnlCanvas.Controls.Remove(_selected.Control);
            SelectObject(null);
        }

        /// <summary>
        /// Takes the fields off the canvas: a field's control on a closed dialog would read as
        /// hidden when the appearance is saved.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            pnlCanvas.Controls.Clear();
            base.OnFormClosed(e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Appearances are found by their name, so one is needed.
            if (string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                errName.SetError(txtName, PLM["AE_ERR_NAME_EMPTY"]);
                return;
            }
            // The name is stored trimmed, which is the same text the check above tested.
            SignatureAppearance.ApperanceName = txtName.Text.Trim();
            // The canvas, whose size the grid can change through Size, gives the appearance its
            // final size.
            SignatureAppearance.Size = pnlCanvas.ClientSize;
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
