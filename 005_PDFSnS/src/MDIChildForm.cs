/*
 * Holds the state of a multi-document child window that displays a PDF: a central viewer, dockable
 * panes (a signature ListView, a thumbnail viewer, a bookmark TreeView, a blank-field TreeView and
 * a comments AdvTree), and the context menu, image lists and tooltip that go with them. It also
 * holds the background workers, the events the window publishes, and the fields for document,
 * page, zoom, docking and signing state. The class is partial, derives from Office2007Form and
 * implements ITabForm. Dispose is its one method here; it releases the components container before
 * handing off to the base form.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Net.Security;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using PDFSnSLib;

using PDFSnSBizRules;
using Microsoft.Office.Interop.Outlook;
using iTextSharp.text;
using System.Collections.Generic;

using iTextSharp.text.pdf;
using DevComponents.AdvTree;
using DevComponents.Editors.Rich.Commands;


namespace PDFSnS
{
    public partial class MDIChildForm : DevComponents.DotNetBar.Office2007Form, ITabForm
    {
        /// <summary>
        /// The fields are protected rather than private, so derived forms can reach the viewer and
        /// every pane directly.
        /// </summary>
        protected PDFViewer pnlPDFViewer;
        protected DevComponents.DotNetBar.DotNetBarManager barManager;
        protected DevComponents.DotNetBar.DockSite dockSiteBottom;
        protected DevComponents.DotNetBar.Bar barSignatures;
        protected DevComponents.DotNetBar.PanelDockContainer panelDockSignatures;
        protected DevComponents.DotNetBar.DockContainerItem dockConSignatures;
        protected DevComponents.DotNetBar.DockSite dockSiteLeft;
        protected DevComponents.DotNetBar.Bar barThumbnails;
        protected DevComponents.DotNetBar.PanelDockContainer panelDockThumbnails;
        protected DevComponents.DotNetBar.DockContainerItem dockConThumbnails;
        /// <summary>
        /// The numbered dock sites carry no role in their names, unlike dockSiteBottom and
        /// dockSiteLeft.
        /// </summary>
        protected DevComponents.DotNetBar.DockSite dockSite2;
        protected DevComponents.DotNetBar.DockSite dockSite3;
        protected DevComponents.DotNetBar.DockSite dockSite5;
        protected DevComponents.DotNetBar.DockSite dockSite6;
        protected DevComponents.DotNetBar.DockSite dockSite7;
        protected DevComponents.DotNetBar.DockSite dockSite8;
        /// <summary>
        /// The signature list has columns for status, signer, time, revocation info, visibility,
        /// field name, reason, location and contact info; imageListSigatureStatus is the image list
        /// declared for it.
        /// </summary>
        protected System.Windows.Forms.ListView lstSignatures;
        protected System.Windows.Forms.ColumnHeader colhdStatus;
        protected System.Windows.Forms.ColumnHeader colhdSigner;
        protected System.Windows.Forms.ColumnHeader colhdDateTime;
        protected System.Windows.Forms.ColumnHeader colhdRevocationInfoEmbedded;
        protected System.Windows.Forms.ColumnHeader colhdSignatureName;
        protected PDFThumbnailViewer lstThumbnails;
        protected System.Windows.Forms.ImageList imageListSigatureStatus;
        protected System.Windows.Forms.ContextMenuStrip cxtMenuSignatures;
        protected System.Windows.Forms.ToolStripMenuItem miSigningReason;
        protected System.Windows.Forms.ToolStripMenuItem miSigningLocation;
        protected System.Windows.Forms.ToolStripMenuItem miContactInfo;
        protected System.Windows.Forms.ToolStripMenuItem miSignerName;
        protected System.Windows.Forms.ToolStripMenuItem miSigningTime;
        protected System.Windows.Forms.ToolStripMenuItem miRevStatusEmbedded;
        protected System.Windows.Forms.ToolStripMenuItem miFieldName;
        protected System.Windows.Forms.ColumnHeader colhdSigningReason;
        protected System.Windows.Forms.ColumnHeader colhdSigningLocation;
        protected System.Windows.Forms.ColumnHeader colhdContactInfo;
        /// <summary>
        /// Each BackgroundWorker raises its progress and completion events on the thread that
        /// started it, so when run from the UI thread, handlers can touch these controls without
        /// marshalling.
        /// </summary>
        protected System.ComponentModel.BackgroundWorker PSSOperationsWorker;
        protected System.ComponentModel.BackgroundWorker VerifySignaturesWorker;
        protected DevComponents.DotNetBar.PanelDockContainer panelDockBookMarks;
        protected DevComponents.DotNetBar.DockContainerItem dockConBookMarks;
        protected System.Windows.Forms.TreeView tvBookMarks;
        protected System.Windows.Forms.ImageList imglstBookmarks;
        protected System.ComponentModel.BackgroundWorker verifyPdfOnlineWorker;
        protected DevComponents.DotNetBar.DockContainerItem dockContainerItem1;
        protected DevComponents.DotNetBar.PanelDockContainer pnlDockConBlankSigFields;
        protected System.Windows.Forms.TreeView tvBlankSigFields;
        protected DevComponents.DotNetBar.DockContainerItem dockConBlankSigFields;
        protected DevComponents.DotNetBar.SuperTooltip superTooltip;

        protected PanelDockContainer pnlDockConComments;
        protected DocumentMessageBarControl oMessageBarPanel;
        protected DockContainerItem dockConComments;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.ToolStripButton tsbtnExpandAll;
        protected System.Windows.Forms.ToolStripButton tsbtnCollapseAll;
        protected System.Windows.Forms.ToolStripButton tsbtnDelete;
        protected System.Windows.Forms.ToolStripDropDownButton tsddbtnGroupBy;
        protected System.Windows.Forms.ToolStripMenuItem tsmiDate;
        protected System.Windows.Forms.ToolStripMenuItem tsmiAuthor;
        protected System.Windows.Forms.ToolStripMenuItem tsmiPage;
        protected System.Windows.Forms.ToolStripMenuItem tsmiType;
        protected System.Windows.Forms.ImageList imglstComments;
        protected DevComponents.AdvTree.AdvTree advtreeComments;
        protected DevComponents.AdvTree.NodeConnector nodeConnector1;
        protected DevComponents.DotNetBar.ElementStyle elementStyle1;
        protected DevComponents.AdvTree.ColumnHeader chText;
        protected DevComponents.AdvTree.ColumnHeader chAuthor;
        protected DevComponents.AdvTree.ColumnHeader chSubject;
        protected DevComponents.AdvTree.ColumnHeader chModified;
        protected System.ComponentModel.BackgroundWorker deleteAnnotationWorker;
        protected System.ComponentModel.BackgroundWorker pdfLoadWorker;
        protected System.Windows.Forms.ColumnHeader colhdVisible;
        /// <summary>
        /// This container may stay null if no component needing disposal was added to it, which is
        /// why Dispose tests for null.
        /// </summary>
        protected System.ComponentModel.IContainer components;

        #region Delegate Defined
        protected PasswordRetrievalDelegate passRetrievalCallbak;
        #endregion

        #region member variables

        /// <summary>
        /// Each event field stays null until a handler is attached, so any raise must check for
        /// null first.
        /// </summary>
        public event PageChanged OnPageChanged;

        public event VisiblePageChangedEventHandler OnVisiblePageChanged;

        public event AutoHideChangedEventHandler OnAutoHideChanged;
        
        protected PDFSnSLib.PdfDocument _pdf_document;
        protected PDFRenderer _pdf_renderer;

        protected string _filename;
        protected int _CurrentPage;

        /// <summary>
        /// Reference fields like this list and _updatedPages start as null, not empty, until code
        /// assigns them.
        /// </summary>
        protected List<SignatureFieldProperties> _PDFSignatures;
        
        /// <summary>
        /// Two separate float zoom fields exist; both start at 0, so a zoom must be assigned before
        /// either is used as a scale.
        /// </summary>
        protected float _zoomFactor;
        protected float _Zoom;
        
        private bool _useCurrentZoomFactor;
        protected bool _dockThumbnails;
        protected bool _dockSignatures;
        protected bool _dockBookmarks;
        protected SignatureColumnSorter signatureColumnSorter;
        
        /// <summary>
        /// Public and writable, so other classes can read or set this flag without going through
        /// the form.
        /// </summary>
        public bool FormClosingCanceled;
        protected ShowProgressBarForm _progressBar;
        public bool SaveCalled;
        protected bool bOperationSuccess;
        protected int[] _updatedPages;

        /// <summary>
        /// These mouse-down coordinates default to 0 until set.
        /// </summary>
        protected int _mouseDownX;
        protected int _mouseDownY;

        protected bool _signing;
        protected bool _saveAsClicked;

        /// <summary>
        /// Static, so one value is shared by every instance of this form in the process; it starts
        /// false.
        /// </summary>
        protected static bool licenseValidated = false;
        #endregion

        /// <summary>
        /// This delegate takes a single object argument, the same shape as the callback
        /// ThreadPool.QueueUserWorkItem expects.
        /// </summary>
        public delegate void QueueUserWorkItemCallback(object x);

        #region dispose method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer, and managed objects such
            // as the container must not be touched then.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs in both paths, so the form's own window and resources are
            // released even when the container was null.
            base.Dispose(disposing);
        }
        #endregion
    }
}
