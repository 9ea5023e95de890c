using System.Drawing;
using System.Windows.Forms;
using PSSManager.Model;

namespace EXControls
{
    /// <summary>
    /// A details list view that draws its rows itself: state sub-items as their state's image
    /// (taken from their column), control sub-items as the control they host, the rest as text.
    /// </summary>
    public class EXListView : ListView
    {
        /// <summary>Space between a cell's edge and the control it hosts.</summary>
        public int ControlPadding { get; set; }

        /// <summary>Sorting by column click: this list view offers none.</summary>
        public bool EnableSorting { get; set; }

        public EXListView()
        {
            OwnerDraw = true;
            View = View.Details;
        }

        /// <summary>Hosts the control in the sub-item's cell.</summary>
        public void AddControlToSubItem(Control control, EXControlListViewSubItem subItem)
        {
            subItem.MyControl = control;
            control.Visible = false;
            Controls.Add(control);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            EXControlListViewSubItem controlItem = e.SubItem as EXControlListViewSubItem;
            EXDocumentStateListViewSubItem stateItem = e.SubItem as EXDocumentStateListViewSubItem;
            EXDocumentStateColumnHeader stateColumn = Columns[e.ColumnIndex] as EXDocumentStateColumnHeader;
            if (controlItem != null && controlItem.MyControl != null)
            {
                Rectangle r = e.Bounds;
                r.Inflate(-ControlPadding, -ControlPadding);
                controlItem.MyControl.Bounds = r;
                controlItem.MyControl.Visible = true;
            }
            else if (stateItem != null && stateColumn != null)
            {
                e.DrawBackground();
                Image image = stateColumn.ImageFor(stateItem.Value);
                if (image != null)
                {
                    int size = System.Math.Min(16, System.Math.Min(e.Bounds.Width, e.Bounds.Height));
                    e.Graphics.DrawImage(image, e.Bounds.X + (e.Bounds.Width - size) / 2, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
                }
            }
            else
            {
                e.DrawDefault = true;
            }
            base.OnDrawSubItem(e);
        }
    }

    public class EXColumnHeader : ColumnHeader
    {
        public EXColumnHeader(string text, int width)
        {
            Text = text;
            Width = width;
        }
    }

    /// <summary>The column of a document's state: one image per state.</summary>
    public class EXDocumentStateColumnHeader : EXColumnHeader
    {
        public bool Editable { get; set; }
        public Image WaitingImage { get; set; }
        public Image WorkingImage { get; set; }
        public Image SuccessImage { get; set; }
        public Image ErrorImage { get; set; }

        public EXDocumentStateColumnHeader(string text, int width) : base(text, width) { }

        public Image ImageFor(DocumentStates state)
        {
            switch (state)
            {
                case DocumentStates.InProgress: return WorkingImage;
                case DocumentStates.Success: return SuccessImage;
                case DocumentStates.Error: return ErrorImage;
                default: return WaitingImage;
            }
        }
    }

    public class EXListViewSubItem : ListViewItem.ListViewSubItem
    {
        public EXListViewSubItem() { }

        public EXListViewSubItem(string text)
        {
            Text = text;
        }
    }

    /// <summary>A cell that hosts a control.</summary>
    public class EXControlListViewSubItem : EXListViewSubItem
    {
        public Control MyControl { get; set; }
    }

    /// <summary>A cell that shows a document's state; its text is the state's name.</summary>
    public class EXDocumentStateListViewSubItem : EXListViewSubItem
    {
        private DocumentStates _value;

        public EXDocumentStateListViewSubItem(DocumentStates value)
        {
            Value = value;
        }

        public DocumentStates Value
        {
            get { return _value; }
            set { _value = value; Text = value.ToString(); }
        }
    }
}
