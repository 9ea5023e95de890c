/*
 * A ListView that shows a PDF's pages as thumbnail images, drawn by the PDFRenderer assigned to
 * the control. LoadThumbnails empties the list and starts a background worker that renders every
 * page at 15% of a letter-size page, draws a one-pixel black border on each, and hands each image
 * to the UI thread through SetThumbnail, which appends it together with an item labelled with the
 * one-based page number. UpdateThumbnails runs a second worker that re-renders the given one-based
 * pages and replaces their existing images in place through UpdateImage. Thumbnails load only
 * after ShowThumbnails is true and a renderer is set, and each worker ignores a new request while
 * it is still busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PDFSnSBizRules;
using System.Drawing.Imaging;
namespace PDFSnS
{
    public class PDFThumbnailViewer : ListView
    {
        
        /// <summary>
        /// Scale of a thumbnail relative to the letter page size, in percent; 15 turns 612 x 792
        /// into 91 x 118 after truncation.
        /// </summary>
        const double _percentage = 15d;
        private delegate void SetThumbnailDelegate(Image image, int pagecount);
        private delegate void UpdateImageDelegate(int index, Image imgThumbnail);

        private BackgroundWorker _add_thumbnails_worker = new BackgroundWorker();
        private BackgroundWorker _update_thumbnails_worker = new BackgroundWorker();

        private PDFRenderer _pdf_renderer = null;
        /// <summary>
        /// Every page is rendered to the same fixed letter-sized box, whatever its real size, so
        /// all thumbnails share one image size.
        /// </summary>
        private readonly Size Letter = new Size(612, 792);

        private bool _show_thumbnails = false;
        public bool ShowThumbnails
        {
            get { return _show_thumbnails; }
            set { _show_thumbnails = value; }
        }
        public PDFThumbnailViewer()
        {
            InitializeComponent();

            ImageList _imgs = new ImageList();
            _imgs.ColorDepth = ColorDepth.Depth32Bit;
            this.LargeImageList = _imgs;

            // Both workers can be cancelled, but neither DoWork handler checks for cancellation,
            // so a started run keeps going until the last page or the first rendering failure.
            _update_thumbnails_worker.WorkerSupportsCancellation = true;
            _update_thumbnails_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(bwUpdateImages_DoWork);

            _add_thumbnails_worker.WorkerSupportsCancellation = true;
            _add_thumbnails_worker.DoWork += new System.ComponentModel.DoWorkEventHandler(bwLoadImages_DoWork);

            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            // This runs after InitializeComponent, which sets OwnerDraw to true, so this later
            // assignment wins and the list is drawn by the default ListView painting.
            this.OwnerDraw = false;
            
        }
        /// <summary>
        /// Replaces an existing thumbnail; index is zero-based and must already exist in
        /// LargeImageList, which in practice means LoadThumbnails has already added that page.
        /// </summary>
        private void UpdateImage(int index, Image imgThumbnail)
        {
            if (imgThumbnail == null || index < 0)
                return;
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the update worker waits here until the UI thread has
                // swapped the image before it renders the next page.
                this.Invoke(new UpdateImageDelegate(UpdateImage), index, imgThumbnail);
            }
            else
            {
                if (LargeImageList == null)
                    return;
                // BeginUpdate/EndUpdate keep the list from redrawing while the image is being
                // replaced.
                this.BeginUpdate();
                
                this.LargeImageList.Images[index] = imgThumbnail;
                
                this.EndUpdate();
            }
        }
        /// <summary>
        /// Entries in the argument are one-based page numbers; page 5, for example, is rendered as
        /// renderer page 4 and stored at image index 4.
        /// </summary>
        private void bwUpdateImages_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int[] pagesToBeUpdated = (int[])e.Argument;

            using (Pen borderPen = new Pen(Color.Black, 1))
            {

                // loop through all the pages, generatin thumbnail images
                foreach (int i in pagesToBeUpdated)
                {
                    // Pauses the worker for 200 ms before page numbers that are multiples of 10,
                    // such as 10 and 20, based on the page value and not on its position in the
                    // array.
                    if (i > 0 && i % 10 == 0)
                    {
                        System.Threading.Thread.Sleep(200);

                    }
                    


                    // setup size
                    Size myThumbRenderSize = GetThumbnailSize(Letter, _percentage);
                    // render pdf page at given size
                    Image objThumbnail;
                    try
                    {
                        objThumbnail = _pdf_renderer.RenderPage(i - 1,myThumbRenderSize);
                    }
                    catch (PDFRenderingException)
                    {
                        // A rendering failure ends the whole run; pages already updated keep their
                        // new images and the rest keep their old ones.
                        break;
                    }
                    // draw a border and display on screen
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(objThumbnail);
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    
                    graphics.DrawRectangle(borderPen,0, 0, objThumbnail.Width - 1, objThumbnail.Height - 1);
                    this.UpdateImage(i - 1, objThumbnail);



                }

            }
               
        }

        
        /// <summary>
        /// A request made while an earlier update is still running is dropped, not queued.
        /// </summary>
        public void UpdateThumbnails(int[] pagesToBeUpdated)
        {
            // bail if the background worker is busy
            if (_update_thumbnails_worker.IsBusy)
                return;

            // update the images displayed on the pages
            _update_thumbnails_worker.RunWorkerAsync(pagesToBeUpdated);

        }
        
        protected override void OnNotifyMessage(Message m)
        {
            // Notification of message 0x14 is kept from the base handler; every other message is
            // passed on unchanged.
            if (m.Msg != 0x14)
            {
                base.OnNotifyMessage(m);
            }
        }


        public void LoadThumbnails()
        {
            if (!_show_thumbnails)
                return;

            // bail if the background worker is busy
            if (_add_thumbnails_worker.IsBusy)
                return;

            // Image size is set before any image is added, so every thumbnail the worker adds is
            // shown at the rendered size.
            LargeImageList.ImageSize = GetThumbnailSize(Letter, _percentage);

            // Items and images are both cleared so that item N and image N start in step;
            // SetThumbnail relies on this pairing.
            if (this.Items.Count > 0)
                Items.Clear();
            if (this.LargeImageList.Images.Count > 0)
                LargeImageList.Images.Clear();

            if (_add_thumbnails_worker != null)
            {
                try
                {
                    // The IsBusy check above normally prevents this, but an exception from
                    // starting a worker that is already running is ignored.
                    _add_thumbnails_worker.RunWorkerAsync();
                }
                catch (System.InvalidOperationException)
                {
                    //this happens if worker is currently running
                }
            }

        }
        public PDFRenderer PDFRenderer
        {
            get { return _pdf_renderer; }
            set { _pdf_renderer = value; }
        }

        /// <summary>
        /// Scales both sides by percentage/100 and truncates; with 15 and 612 x 792 this gives
        /// (int)91.8 = 91 and (int)118.8 = 118.
        /// </summary>
        Size GetThumbnailSize(SizeF pageSize, double percentage)
        {
            // get display size - make "thumbnails"
            double _Percentage = percentage / 100;
            return new Size((int)(_Percentage * pageSize.Width), (int)(_Percentage * pageSize.Height));
        }
        /// <summary>
        /// Handles DoWork event from the background worker; does the actual work of rendering thumbnail images.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bwLoadImages_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.IsDisposed)
                return;
            if (_pdf_renderer == null)
                return;

            // Page indexes passed to RenderPage are zero-based here, from 0 to PageCount - 1.
            int totalPages = _pdf_renderer.PageCount;

            // setup
            using (Pen borderPen = new Pen(Color.Black, 1))
            {
                for (int i = 0; i < totalPages; i++)
                {
                    // Pauses for 200 ms before the 10th, 20th and later pages, counting from zero.
                    if (i > 0 && i % 10 == 0)
                    {
                        System.Threading.Thread.Sleep(200);

                    }

                    // setup size
                    Size myThumbRenderSize = GetThumbnailSize(Letter, _percentage);
                    // render pdf page at given size; if it fails, break out
                    Image objThumbnail;
                    try
                    {
                        objThumbnail = _pdf_renderer.RenderPage(i, myThumbRenderSize);
                    }
                    catch (PDFRenderingException)
                    {
                        // Stops at the first page that fails to render; thumbnails added before it
                        // stay in the list.
                        break;
                    }
                    // draw a border and add the thumbnail
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(objThumbnail);
                    graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
                    graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                    graphics.DrawRectangle(borderPen, 0, 0, objThumbnail.Width - 1, objThumbnail.Height - 1);
                    SetThumbnail(objThumbnail,i);

                    
                }
            }
            
        }

        /// <summary>
        /// pagecount arrives as the zero-based page index and is shown as one-based; page index 2
        /// becomes item "3".
        /// </summary>
        private void SetThumbnail(Image image, int pagecount)
        {
            if (this.IsDisposed)
                return;
            if (InvokeRequired)
            {
                try
                {
                    SetThumbnailDelegate method = new SetThumbnailDelegate(SetThumbnail);
                    // Any exception from marshalling to the UI thread is discarded, so the worker
                    // goes on to the next page.
                    this.Invoke(method, image, pagecount);
                }
                catch (Exception)
                {

                }
            }
            else
            {
                LargeImageList.Images.Add(image);
                // Items.Count is taken before this item is added, and it equals the index of the
                // image just appended because both lists were cleared together.
                Items.Add((++pagecount).ToString(),Items.Count);
                
            }
        }

    #region IDisposable
        private System.ComponentModel.IContainer components;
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
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.SuspendLayout();
            // 
            // PDFThumbnailViewer
            // 
            this.OwnerDraw = true;
            this.ResumeLayout(false);

    }

    #endregion

    }
}
