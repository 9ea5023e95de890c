/*
 * Mirrors an iTextSharp PDF push-button field as a Windows Forms Button, copying the field's name,
 * image and actions so the UI can show and handle them. PdfFormFieldInfo is a separate holder for
 * a field's bounds and font size.
 */
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Licensing;
using System.Drawing;


namespace PDFSnSLib
{
    public class ButtonAdapter : Button
    {
        string name;
        AcroFields form;
        /// <summary>
        /// Resolved once in the constructor, so assigning Form later does not update it.
        /// </summary>
        AcroFields.Item item; 
        PushbuttonField bf;
        List<FormFieldAction> actions;
        int pageNumber;
        /// <summary>
        /// The constructors never set these flags or Tooltip, so they keep these defaults until the
        /// caller assigns them.
        /// </summary>
        bool readOnly = false;
        bool visibleButNotPrint = false;
        string tooltip = null;

        public iTextSharp.text.pdf.AcroFields Form
        {
            set { this.form = value; }
            get { return this.form; }
        }

        public bool VisibleButNotPrint
        {
            set { this.visibleButNotPrint = value; }
            get {  return this.visibleButNotPrint; }
        }

        public bool ReadOnly
        {
            set { this.readOnly = value; }
            get { return this.readOnly; }
        }

        public int PageNumber
        {
            set { this.pageNumber = value; }
            get { return this.pageNumber; }
        }

        public string Tooltip
        {
            set { this.tooltip = value; }
            get { return this.tooltip; }
        }

        public List<FormFieldAction> Actions
        {
            set { this.actions = value; }
            get { return this.actions; }
        }

        public ButtonAdapter()
        {

        }

        public ButtonAdapter(String name, PushbuttonField bf, iTextSharp.text.pdf.AcroFields form)
        {
            this.name = name;
            this.form = form;
            // The field must exist in form, because item is dereferenced below without a null
            // check.
            item = form.GetFieldItem(name);

            this.Name = name;
            this.bf = bf;

            iTextSharp.text.Image img = bf.Image;
            // Only raw image data is converted, and any other kind of image leaves the button
            // without one.
            if (img != null && img.IsImgRaw())
            {
                this.Image = Image.FromStream(new MemoryStream(img.RawData));
            }
            if (this.item.Actions != null)
            {
                foreach (PdfAction action in this.item.Actions)
                {
                    // The list is created lazily, so Actions stays null, not empty, for a field
                    // with no actions.
                    if (actions == null)
                        actions = new List<FormFieldAction>();
                    actions.Add(PdfHelpers.ToAction(action));
                }
            }
        }

        void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ButtonAdapter
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ResumeLayout(false);

        }
    }

    public class PdfFormFieldInfo
    {
        private RectangleF bounds;
        private float fontSize;

        public float FontSize
        {
            set { this.fontSize = value; }
            get { return this.fontSize; }
        }

        public RectangleF Bounds
        {
            set { this.bounds = value; }
            get { return this.bounds; }
        }
    }
}
