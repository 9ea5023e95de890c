using System.Drawing;
using System.Windows.Forms;

namespace PDFSnS
{
    partial class PopupNoteControl
    {
        #region Variables

        private bool dragging = false;
        private bool resizing = false;

        private Point startPoint = Point.Empty;
        private Size startSize  = Size.Empty;

        private PSSLanguageManager PLM = PSSLanguageManager.Instance;
        private PDFSnSLib.MarkupAnnotation _annotation;        
        private Control _parentAnnotationControl;        

        public PDFSnSLib.MarkupAnnotation Annotation
        {
            get { return this._annotation; }
            set { this._annotation = value; }
        }
        public string Author
        {
            get { return this.lblAuthor.Text; }
            set { this.lblAuthor.Text = value; }            
        }
        public string Subject
        {
            get { return this.lblSubject.Text; }
            set { this.lblSubject.Text = value; }
        }
        #endregion

        #region Constructor and Destructors

        public PopupNoteControl()
        {
            InitializeComponent();
        }
        public PopupNoteControl(Control parentAnnotationControl, PDFSnSLib.MarkupAnnotation annotation) :this()
        {
            this._parentAnnotationControl = parentAnnotationControl;
            this._annotation = annotation;
            
        }

        #region Overrides
        
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            DoubleBuffered = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            
            if (this._annotation.Existing)
            {
                this.BackColor = this._annotation.BackColor;

                // Update Popup Note based on the values from the Markup Annotation
                if (this._annotation.Popup != null)
                {
                    this.Location = new Point(
                        (int)_annotation.Popup.Bounds.Left,
                        (int)_annotation.Popup.Bounds.Top);

                    this.Size = new Size(
                        (int)_annotation.Popup.Bounds.Width,
                        (int)_annotation.Popup.Bounds.Height);

                    this.lblSWGripper.Location = new Point(2, this.Bounds.Height - 14);
                    this.lblSEGripper.Location = new Point(this.Bounds.Width - 11, this.Bounds.Height - 14);
                }
            }

            // Hide the popup note and show it only when the parent HMS is clicked.
            this.Visible = false;

            // Bring to the front of the control so that it doesn't hide behind the parent HMS
            this.BringToFront();

            this.lblAuthor.Text = this.Annotation.Author;  
            this.lblSubject.Text = this.Annotation.Subject;
            this.lblDate.Text = PDFSnSUtils.FromDateToString(this.Annotation.ModificationDate); 
            this.lblOptions.Text= PLM["CTRL_POPUP_NOTE_LBL_OPTIONS"];

            this.rtxtComments.TextChanged -= new System.EventHandler(this.rtxtComments_TextChanged);
            this.rtxtComments.Text = this.Annotation.Contents;
            this.rtxtComments.TextChanged += new System.EventHandler(this.rtxtComments_TextChanged);
        }
        #endregion
        #region Draggging minimum size methods

        /// <summary>
        /// Allows the periodic noteimage to be dragged
        /// </summary>
        private void StickyNoteControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            this.dragging = true;
            this.startPoint = e.Location;
        }

        /// <summary>
        /// Allows the periodic noteimage to be dragged
        /// </summary>
        private void StickyNoteControl_MouseUp(object sender, MouseEventArgs e)
        {
            this.dragging = false;
        }

        private void StickyNoteControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.dragging)
            {
                return;
            }

            Point diff = new Point(e.X - startPoint.X, e.Y - startPoint.Y);
            
            int changedLeft = this.Left + diff.X;
            int changedTop = this.Top + diff.Y;
            
            changedLeft = changedLeft < 0 ? 0 : changedLeft + this.Width > this.Parent.ClientRectangle.Width ? this.Parent.ClientRectangle.Width - this.Width : changedLeft;
            changedTop = changedTop < 0 ? 0 : changedTop + this.Height > this.Parent.ClientRectangle.Height ? this.Parent.ClientRectangle.Height - this.Height : changedTop;

            this.Location = new Point(changedLeft, changedTop);
           
        }

        #endregion

        #region Resizing methods

        //south east
        private void lblSEGripper_MouseEnter(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.SizeNWSE;
        }
        private void lblSEGripper_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        //south west
        private void lblSWGripper_MouseEnter(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.SizeNESW;
        }
        private void lblSWGripper_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void HideGrippers()
        {
            this.lblSEGripper.Visible = false;
            this.lblSWGripper.Visible = false;
        }
        private void ShowGrippers()
        {
            this.lblSEGripper.Visible = true;
        }

        private void RelocateGrippers()
        {
            this.lblSEGripper.Location = new Point(
                this.Width - this.lblSEGripper.Width - 2,
                this.Height - this.lblSEGripper.Height - 2);
            this.lblSWGripper.Location = new Point( 
                2,
                this.Height - this.lblSWGripper.Height - 2);                       
        }

        private void lblSEGripper_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            this.resizing = true;
            this.startSize = this.Size;
            HideGrippers();
        }

        private void lblSEGripper_MouseUp(object sender, MouseEventArgs e)
        {
            this.resizing = false;
            RelocateGrippers();
            ShowGrippers();
        }

        private void lblSEGripper_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.resizing)
            {
                return;
            }

            this.Size = new Size(this.startSize.Width + e.X, this.startSize.Height + e.Y);
        }

        private void lblSWGripper_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            this.resizing = true;
            this.startPoint = this.Location;
            this.startSize = this.Size;
            HideGrippers();
        }

        private void lblSWGripper_MouseUp(object sender, MouseEventArgs e)
        {
            this.resizing = false;
            RelocateGrippers();
            ShowGrippers();            
        }

        private void lblSWGripper_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.resizing)
            {
                return;
            }

            this.SetBounds(startPoint.X + e.X,
           this.Top, startSize.Width - e.X, startSize.Height + e.Y);
        }
        

        #endregion

        private void lblOptions_Click(object sender, System.EventArgs e)
        {
            // Show the Context Menu Strip of the parent control, so that basic options are available
            this._parentAnnotationControl.ContextMenuStrip.Tag = this._parentAnnotationControl;
            this._parentAnnotationControl.ContextMenuStrip.Show(MousePosition.X, MousePosition.Y);
        }

        private void lblOptionsMenu_Click(object sender, System.EventArgs e)
        {
            // Show the Context Menu Strip of the parent control, so that basic options are available
            this._parentAnnotationControl.ContextMenuStrip.Tag = this._parentAnnotationControl;
            this._parentAnnotationControl.ContextMenuStrip.Show(MousePosition.X, MousePosition.Y);
        }

        private void lblCloseButton_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        private void rtxtComments_TextChanged(object sender, System.EventArgs e)
        {
            this.Annotation.Contents = this.rtxtComments.Text;
            if (this.Annotation.Existing)
            {
                ((PDFViewer)this._parentAnnotationControl.Parent.Parent).PdfDocument.AnnotationEdited = true;
            }
        }
        #endregion

        #region Overridden methods

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (!this.Visible)
                return;

            this.lblAuthor.Text = this.Annotation.Author;
            this.lblSubject.Text = this.Annotation.Subject;
            this.lblDate.Text = PDFSnSUtils.FromDateToString(this.Annotation.ModificationDate);

            this.rtxtComments.TextChanged -= new System.EventHandler(this.rtxtComments_TextChanged);
            this.rtxtComments.Text = this.Annotation.Contents;
            this.rtxtComments.TextChanged += new System.EventHandler(this.rtxtComments_TextChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rtxtComments = new System.Windows.Forms.RichTextBox();
            this.lblSubject = new System.Windows.Forms.Label();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.lblSEGripper = new System.Windows.Forms.Label();
            this.lblSWGripper = new System.Windows.Forms.Label();
            this.lblOptions = new System.Windows.Forms.Label();
            this.lblOptionsMenu = new System.Windows.Forms.Label();
            this.lblCloseButton = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rtxtComments
            // 
            this.rtxtComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxtComments.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtxtComments.Location = new System.Drawing.Point(6, 30);
            this.rtxtComments.Name = "rtxtComments";
            this.rtxtComments.Size = new System.Drawing.Size(231, 110);
            this.rtxtComments.TabIndex = 0;
            this.rtxtComments.Text = "";
            this.rtxtComments.TextChanged += new System.EventHandler(this.rtxtComments_TextChanged);
            // 
            // lblSubject
            // 
            this.lblSubject.AutoSize = true;
            this.lblSubject.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubject.Location = new System.Drawing.Point(6, 2);
            this.lblSubject.MaximumSize = new System.Drawing.Size(112, 12);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(64, 12);
            this.lblSubject.TabIndex = 1;
            this.lblSubject.Text = "Sticky Note";
            // 
            // lblAuthor
            // 
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAuthor.Location = new System.Drawing.Point(6, 13);
            this.lblAuthor.MaximumSize = new System.Drawing.Size(130, 12);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Size = new System.Drawing.Size(33, 12);
            this.lblAuthor.TabIndex = 2;
            this.lblAuthor.Text = "Author";
            // 
            // lblSEGripper
            // 
            this.lblSEGripper.AutoSize = true;
            this.lblSEGripper.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSEGripper.Image = global::PDFSnS.Properties.Resources.SEGripper;
            this.lblSEGripper.Location = new System.Drawing.Point(231, 146);
            this.lblSEGripper.Name = "lblSEGripper";
            this.lblSEGripper.Size = new System.Drawing.Size(9, 12);
            this.lblSEGripper.TabIndex = 8;
            this.lblSEGripper.Text = "  ";
            this.lblSEGripper.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSEGripper.MouseLeave += new System.EventHandler(this.lblSEGripper_MouseLeave);
            this.lblSEGripper.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblSEGripper_MouseMove);
            this.lblSEGripper.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblSEGripper_MouseDown);
            this.lblSEGripper.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblSEGripper_MouseUp);
            this.lblSEGripper.MouseEnter += new System.EventHandler(this.lblSEGripper_MouseEnter);
            // 
            // lblSWGripper
            // 
            this.lblSWGripper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSWGripper.AutoSize = true;
            this.lblSWGripper.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSWGripper.Image = global::PDFSnS.Properties.Resources.SWGripper;
            this.lblSWGripper.Location = new System.Drawing.Point(2, 146);
            this.lblSWGripper.Name = "lblSWGripper";
            this.lblSWGripper.Size = new System.Drawing.Size(9, 12);
            this.lblSWGripper.TabIndex = 7;
            this.lblSWGripper.Text = "  ";
            this.lblSWGripper.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSWGripper.Visible = false;
            this.lblSWGripper.MouseLeave += new System.EventHandler(this.lblSWGripper_MouseLeave);
            this.lblSWGripper.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lblSWGripper_MouseMove);
            this.lblSWGripper.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblSWGripper_MouseDown);
            this.lblSWGripper.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblSWGripper_MouseUp);
            this.lblSWGripper.MouseEnter += new System.EventHandler(this.lblSWGripper_MouseEnter);
            // 
            // lblOptions
            // 
            this.lblOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOptions.AutoSize = true;
            this.lblOptions.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOptions.Location = new System.Drawing.Point(189, 13);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(37, 12);
            this.lblOptions.TabIndex = 4;
            this.lblOptions.Text = "Options";
            this.lblOptions.Click += new System.EventHandler(this.lblOptions_Click);
            // 
            // lblOptionsMenu
            // 
            this.lblOptionsMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOptionsMenu.AutoSize = true;
            this.lblOptionsMenu.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblOptionsMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOptionsMenu.Image = global::PDFSnS.Properties.Resources.down;
            this.lblOptionsMenu.Location = new System.Drawing.Point(228, 13);
            this.lblOptionsMenu.Name = "lblOptionsMenu";
            this.lblOptionsMenu.Size = new System.Drawing.Size(9, 12);
            this.lblOptionsMenu.TabIndex = 6;
            this.lblOptionsMenu.Text = "  ";
            this.lblOptionsMenu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblOptionsMenu.Click += new System.EventHandler(this.lblOptionsMenu_Click);
            // 
            // lblCloseButton
            // 
            this.lblCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCloseButton.AutoSize = true;
            this.lblCloseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCloseButton.Image = global::PDFSnS.Properties.Resources.Close;
            this.lblCloseButton.Location = new System.Drawing.Point(226, 2);
            this.lblCloseButton.Name = "lblCloseButton";
            this.lblCloseButton.Size = new System.Drawing.Size(11, 12);
            this.lblCloseButton.TabIndex = 5;
            this.lblCloseButton.Text = "   ";
            this.lblCloseButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblCloseButton.Click += new System.EventHandler(this.lblCloseButton_Click);
            // 
            // lblDate
            // 
            this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.Location = new System.Drawing.Point(124, 2);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(25, 12);
            this.lblDate.TabIndex = 3;
            this.lblDate.Text = "Date";
            // 
            // PopupNoteControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkOrange;
            this.Controls.Add(this.lblSEGripper);
            this.Controls.Add(this.lblSWGripper);
            this.Controls.Add(this.lblOptionsMenu);
            this.Controls.Add(this.lblCloseButton);
            this.Controls.Add(this.lblOptions);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblAuthor);
            this.Controls.Add(this.lblSubject);
            this.Controls.Add(this.rtxtComments);
            this.DoubleBuffered = true;
            this.MinimumSize = new System.Drawing.Size(121, 80);
            this.Name = "PopupNoteControl";
            this.Size = new System.Drawing.Size(242, 160);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.StickyNoteControl_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StickyNoteControl_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.StickyNoteControl_MouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RichTextBox rtxtComments;
        private Label lblSubject;
        private Label lblAuthor;
        private Label lblSWGripper;
        private Label lblSEGripper;
        private Label lblOptions;
        private Label lblOptionsMenu;
        private Label lblCloseButton;
        private Label lblDate;
    }
}
