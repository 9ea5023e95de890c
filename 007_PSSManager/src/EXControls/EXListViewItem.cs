/*
 * Three ListViewItem subclasses attach extra data to a list row: the base one keeps a string value
 * next to its display text, and two derived ones add either one Image or an ArrayList of images.
 * Constructors and properties only store what they are given and draw nothing, so the code that
 * renders the list must read MyImage or MyImages itself.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;


namespace EXControls
{
    /// <summary>
    /// To use listview item with text and value.
    /// </summary>
    public class EXListViewItem : ListViewItem
    {
        /// <summary>
        /// Kept apart from Text; it stays null until MyValue is set or a three-argument subclass
        /// constructor fills it.
        /// </summary>
        private string _value;

        public EXListViewItem()
            : base()
        {
        }

        public EXListViewItem(string text):base(text)
        {}

        public string MyValue
        {
            set
            {
                _value = value;
            }
            get
            {
                return _value;
            }
        }
    
    }



    /// <summary>
    /// To use listview item with image.
    /// </summary>
    public class EXImageListViewItem : EXListViewItem
    {
        private Image _image;

        public EXImageListViewItem() : base() {}

        public EXImageListViewItem(string text)
            : base(text)
        { }

        /// <summary>
        /// Text keeps the base default here; only the image is stored.
        /// </summary>
        public EXImageListViewItem(Image image)
            : base()
        {
            _image = image;
        }

        /// <summary>
        /// Calls the empty base constructor and assigns Text afterwards, which gives the same text
        /// as passing it to the base.
        /// </summary>
        public EXImageListViewItem(string text, Image image)
            : base()
        {
            _image = image;
            this.Text = text;
        }

        public EXImageListViewItem(string text, Image image, string value)
            : base()
        {
            Text = text;
            _image = image;
            MyValue = value;
        }
        
        public Image MyImage
        {
            set
            {
                _image = value;
            }
            get
            {
                return _image;
            }
        }


    }


    /// <summary>
    /// To use listview item with multiple images.
    /// </summary>
    public class EXMultipleImagesListViewItem : EXListViewItem
    {
        /// <summary>
        /// Assignment keeps the caller's list by reference, so later changes to that ArrayList also
        /// show in this item.
        /// </summary>
        private ArrayList _images;

        public EXMultipleImagesListViewItem() : base() {}

        public EXMultipleImagesListViewItem(string text)
            : base(text)
        { }

        public EXMultipleImagesListViewItem(ArrayList images)
            : base()
        {
            _images = images;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images)
            : base()
        {
            _images = images;
            this.Text = text;
        }

        public EXMultipleImagesListViewItem(string text, ArrayList images, string value)
            : base()
        {
            Text = text;
            _images = images;
            MyValue = value;
        }

        
        /// <summary>
        /// ArrayList is untyped, so readers must cast each entry before use.
        /// </summary>
        public ArrayList MyImages
        {
            set
            {
                _images = value;
            }
            get
            {
                return _images;
            }
        }


    }




}
