using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using PDFSnSBizRules;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// The form fields on the page panels: the document's own fields, to fill in, and the fields
    /// drawn in draw-field mode (the Create*Clicked flags), which FormManager keeps until the
    /// document is saved.
    /// </summary>
    public partial class PDFViewer
    {
        private Point _fieldDrawStart;
        private bool _fieldDrawing;

        private bool DrawFieldClicked
        {
            get
            {
                return CreateTextFieldClicked || CreateCheckBoxClicked || CreateRadioBoxClicked || CreateComboBoxClicked
                    || CreateListBoxClicked || CreateButtonClicked || CreateSigFieldClicked;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PanelEx page = e.Control as PanelEx;
            if (page == null)
                return;
            page.MouseDown += FieldPage_MouseDown;
            page.MouseUp += FieldPage_MouseUp;
            page.Resize += FieldPage_Resize;
            foreach (Control field in PageFields(page))
            {
                ButtonAdapter button = field as ButtonAdapter;
                MDIChildForm child = ChildForm;
                if (button != null && child != null)
                {
                    button.Click -= child.FormField_Click;
                    button.Click += child.FormField_Click;
                }
                page.Controls.Add(field);
            }
        }

        /// <summary>
        /// Takes the fields off a page that goes, so that they outlive its disposal.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            PanelEx page = e.Control as PanelEx;
            if (page == null)
                return;
            foreach (Control field in PageFields(page))
                page.Controls.Remove(field);
        }

        /// <summary>
        /// The document's fields on the page (a signed signature field is drawn with the page, a
        /// blank one as its box) and the drawn ones not yet saved.
        /// </summary>
        private List<Control> PageFields(PanelEx page)
        {
            int pageNumber = (int)page.Tag + 1;
            List<Control> fields = new List<Control>();
            if (PdfDocument != null && PdfDocument.FormFields != null && PdfDocument.FormFields.ContainsKey(pageNumber))
                fields.AddRange(PdfDocument.FormFields[pageNumber].Where(c => !(c is SignatureAdapter)));
            if (FormManager != null && FormManager.Fields.ContainsKey(pageNumber))
                fields.AddRange(FormManager.Fields[pageNumber]);
            return fields;
        }

        /// <summary>
        /// Places the fields at the page's zoom: their bounds at 100 % are in their Tag (a
        /// PdfFormFieldInfo for the document's fields, a Rectangle for drawn ones and for the
        /// buttons of a radio group, relative to the group).
        /// </summary>
        private void FieldPage_Resize(object sender, EventArgs e)
        {
            PanelEx page = (PanelEx)sender;
            if (_defaultRectPages == null || page.Width == 0 || page.Height == 0)
                return;
            RectangleF pageRect = _defaultRectPages[(int)page.Tag];
            foreach (Control control in page.Controls)
            {
                PlaceField(control, pageRect, page);
                foreach (Control button in control.Controls.OfType<RadioButtonAdapter>())
                    PlaceField(button, pageRect, page);
            }
        }

        private void PlaceField(Control control, RectangleF pageRect, PanelEx page)
        {
            PdfFormFieldInfo info = control.Tag as PdfFormFieldInfo;
            if (info != null)
                control.Bounds = GetSizeAccordingToZoomFactor(info.Bounds, pageRect, page);
            else if (control.Tag is Rectangle)
                control.Bounds = GetSizeAccordingToZoomFactor((Rectangle)control.Tag, pageRect, page);
        }

        private void FieldPage_MouseDown(object sender, MouseEventArgs e)
        {
            if (!DrawFieldClicked || e.Button != MouseButtons.Left)
                return;
            _fieldDrawing = true;
            _fieldDrawStart = e.Location;
        }

        /// <summary>
        /// Makes the field of the chosen type in the dragged rectangle (a click gives one of the
        /// type's usual size), then goes back to the hand tool.
        /// </summary>
        private void FieldPage_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_fieldDrawing)
                return;
            _fieldDrawing = false;
            PanelEx page = (PanelEx)sender;
            Rectangle rect = Rectangle.FromLTRB(Math.Min(_fieldDrawStart.X, e.X), Math.Min(_fieldDrawStart.Y, e.Y),
                Math.Max(_fieldDrawStart.X, e.X), Math.Max(_fieldDrawStart.Y, e.Y));
            bool small = CreateCheckBoxClicked || CreateRadioBoxClicked;
            if (rect.Width < 5 || rect.Height < 5)
                rect.Size = small ? new Size(15, 15) : CreateListBoxClicked || CreateSigFieldClicked ? new Size(150, 60) : new Size(150, 20);

            if (FormManager == null)
            {
                FormManager = new FormFieldsManager();
                // The document's own field names are taken: drawn fields get other names.
                if (PdfDocument != null)
                    foreach (Control documentField in PdfDocument.FormFields.Values.SelectMany(f => f))
                        FormManager.FieldNames[documentField.Name] = documentField.Name;
            }
            int pageNumber = (int)page.Tag + 1;
            Control field;
            if (CreateTextFieldClicked)
                field = new TextBoxControl { PageNumber = pageNumber, Name = FormManager.GetNewName(FormFieldType.TextBox) };
            else if (CreateCheckBoxClicked)
                field = new CheckBoxControl { PageNumber = pageNumber, Name = FormManager.GetNewName(FormFieldType.CheckBox) };
            else if (CreateRadioBoxClicked)
            {
                string name = FormManager.GetNewName(FormFieldType.RadioBox);
                field = new RadioButtonControl { PageNumber = pageNumber, Name = name, GroupName = name };
            }
            else if (CreateComboBoxClicked)
                field = new ComboBoxControl { PageNumber = pageNumber, Name = FormManager.GetNewName(FormFieldType.ComboBoix) };
            else if (CreateListBoxClicked)
                field = new ListBoxControl { PageNumber = pageNumber, Name = FormManager.GetNewName(FormFieldType.ListBox) };
            else if (CreateButtonClicked)
            {
                string name = FormManager.GetNewName(FormFieldType.Button);
                field = new ButtonControl { PageNumber = pageNumber, Name = name, Text = name };
            }
            else
                field = NewBlankSignatureControl(pageNumber);

            ChildForm.SetHandToolCursor();
            if (field == null)
                return;
            field.Tag = PDFSnSUtils.GetBoundsAccordingToZoomFactor(rect, _defaultRectPages[pageNumber - 1], page);
            field.Bounds = rect;
            page.Controls.Add(field);
            FormManager.Add(field);
        }

        /// <summary>
        /// Asks for the signature field's name and pages; null when the dialog is cancelled.
        /// </summary>
        private BlankSignatureControl NewBlankSignatureControl(int pageNumber)
        {
            using (PDFSnSAddSignatureFieldfrm dialog = new PDFSnSAddSignatureFieldfrm())
            {
                dialog.PdfPages = PDFRenderer.PageCount;
                // Page n is item n + 2, after First, Last and All.
                dialog.CurrentPage = pageNumber + 2;
                dialog.FormFields = PdfDocument != null ? PdfDocument.FormFields : null;
                dialog.FormFieldsManager = FormManager;
                dialog.SignatureAppearances = PreferencesSingleton.Instance.Preferences.SigningSettings.PDFSignatureSettings.SignatureAppearances;
                dialog.SignatureName = FormManager.GetNewName(FormFieldType.SigField);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return null;
                BlankSignatureControl field = new BlankSignatureControl();
                field.Name = dialog.SignatureName;
                field.PageNumber = pageNumber;
                field.Pages = dialog.SelectedPageNumber.ToArray();
                field.IsPreffered = dialog.IsPreffered;
                field.PrefferedSignatureInfo = dialog.IsPreffered ? dialog.prefferedSigLocInfo : null;
                field.PageOptionsIndex = dialog.selectedIndex;
                return field;
            }
        }
    }
}
