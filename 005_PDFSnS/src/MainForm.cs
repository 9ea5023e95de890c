/*
 * Holds the state of the application's main ribbon window, which derives from the DevComponents
 * Office2007RibbonForm. It declares the form's working data: a class-wide NLog logger, license and
 * most-recently-used managers, file lists, history items, settings and a startup log buffer. It
 * also declares static fields for full-screen state and the DevComponents ribbon, menu, status-bar
 * and tab controls that make up the window. Two BackgroundWorker fields run work off the UI
 * thread. Dispose releases the component container before handing off to the base form.
 */
using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ServiceProcess;
using System.Management;
using System.Security;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using System.Drawing.Imaging;
using PDFSnSLib;
using System.Security.Cryptography;
using iTextSharp.text.pdf;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using NLog;
using NLog.Config;
using PDFSnSBizRules;

namespace PDFSnS
{
    public partial class MainForm : Office2007RibbonForm
    {
        #region Defines

        /// <summary>
        /// Static, so one logger is shared by every MainForm instance. GetCurrentClassLogger names
        /// it after the enclosing class, so its entries can be filtered by that name in the NLog
        /// configuration.
        /// </summary>
        static Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Has no initializer, so it is null until assigned, and any call through it before then
        /// throws NullReferenceException.
        /// </summary>
        PDFSnSBizRules.PDFSnSLicenseManager _license_mgr;
        MRUManager _MRUManger;
        /// <summary>
        /// Starts as null, not as an empty array, so code that reads Length or loops over it must
        /// test for null first.
        /// </summary>
        string[] _PdfFiles;
        /// <summary>
        /// Starts as null like the other reference fields here; it must be given a new List before
        /// Add or Count can be used.
        /// </summary>
        List<PDFSnSBizRules.HistoryItem> _historyItems;
        ShowProgressBarForm _progressBar;
        string _lastOpenFilePath;
        /// <summary>
        /// A const is fixed at compile time and cannot change while the program runs; changing this
        /// text needs a rebuild.
        /// </summary>
        const string PreferenceVersion = "6.2.0";
        AppSettings _appSettings;
        /// <summary>
        /// Starts as null, so text can only be appended after a StringBuilder is created for it.
        /// </summary>
        StringBuilder _startUpInfoLog;
        /// <summary>
        /// A StringCollection keeps insertion order and accepts duplicate and null strings, so
        /// readers should not assume the names in it are unique or non-null.
        /// </summary>
        System.Collections.Specialized.StringCollection strFileNames;

        /// <summary>
        /// This and the next three fields are static, so all MainForm instances in the process
        /// share one full-screen flag and one saved size, position and state. The flag starts as
        /// false.
        /// </summary>
        static bool bFullscreenMode;
        /// <summary>
        /// Size is a struct, so until it is assigned it holds Size.Empty, meaning zero width and
        /// zero height.
        /// </summary>
        static Size OldTabSize;
        /// <summary>
        /// Like the Size above, this defaults to Point.Empty at 0,0 until it is written.
        /// </summary>
        static Point OldTabPosition;
        static FormState formState;

        /// <summary>
        /// An instance field, unlike the static ones above, so each form tracks it separately; it
        /// starts as false.
        /// </summary>
        bool m_ColorSelected;
        #endregion

        /// <summary>
        /// Container for components that need disposing; Dispose below releases it when it is not
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The ribbon control and the items declared after it are plain fields with no
        /// initializers, so each stays null until an instance is created and assigned to it.
        /// </summary>
        private DevComponents.DotNetBar.RibbonControl ribbonMain;
        private DevComponents.DotNetBar.RibbonPanel ribbonPnlHome;
        private DevComponents.DotNetBar.RibbonBar ribbonBarHome;
        private DevComponents.DotNetBar.ButtonItem btnOpen;
        private DevComponents.DotNetBar.ButtonItem buttonSave;
        private DevComponents.DotNetBar.ButtonItem btnSave;
        private DevComponents.DotNetBar.ButtonItem btnSaveAs;
        private DevComponents.DotNetBar.ButtonItem btnRecentFiles;
        private DevComponents.DotNetBar.ButtonItem btnPrint;
        private DevComponents.DotNetBar.ButtonItem btnEmail;
        private DevComponents.DotNetBar.RibbonPanel ribbonPnlView;
        private DevComponents.DotNetBar.RibbonBar ribbonBarFind;
        private DevComponents.DotNetBar.ButtonItem btnHistoryViewer;
        private DevComponents.DotNetBar.RibbonBar ribbonBarPageFit;
        private DevComponents.DotNetBar.ButtonItem btnActualSize;
        private DevComponents.DotNetBar.RibbonBar ribbonBarZoom;
        private DevComponents.DotNetBar.ButtonItem btnZoomIn;
        private DevComponents.DotNetBar.ButtonItem btnZoomOut;
        private DevComponents.DotNetBar.RibbonBar ribbonBarNav;
        private DevComponents.DotNetBar.ButtonItem btnBack;
        private DevComponents.DotNetBar.ButtonItem btnNext;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItmHome;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItmView;
        private DevComponents.DotNetBar.Office2007StartButton office2007StartButton1;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ItemContainer itemContainer2;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem btnMnuOpen;
        private DevComponents.DotNetBar.ButtonItem btnMnuSave;
        private DevComponents.DotNetBar.ButtonItem btnMnuPrint;
        private DevComponents.DotNetBar.ButtonItem btnMnuClose;
        private DevComponents.DotNetBar.ItemContainer itmConMnuRecentDoc;
        private DevComponents.DotNetBar.LabelItem lblRecentDocuments;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.ButtonItem btnMnuExit;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.LabelItem lblPage;
        private DevComponents.DotNetBar.ButtonItem btnCustomZoom;
        private DevComponents.DotNetBar.ButtonItem btn100Per;
        private DevComponents.DotNetBar.ButtonItem btn200Per;
        private DevComponents.DotNetBar.ButtonItem btn400Per;
        private DevComponents.DotNetBar.ButtonItem btn800Per;
        private DevComponents.DotNetBar.ButtonItem btn1600Per;
        private DevComponents.DotNetBar.ItemContainer itemContainer10;
        private DevComponents.DotNetBar.ItemContainer itemContainer9;
        private DevComponents.DotNetBar.ItemContainer itemContainer13;
        private DevComponents.DotNetBar.ItemContainer itemContainer14;
        private DevComponents.DotNetBar.ItemContainer itemContainer8;
        private DevComponents.DotNetBar.CheckBoxItem chkSignature;
        private DevComponents.DotNetBar.CheckBoxItem chkThumbnails;
        private DevComponents.DotNetBar.ButtonItem btnHandTool;
        private DevComponents.DotNetBar.ButtonItem buttonCut;
        private DevComponents.DotNetBar.ButtonItem buttonItem55;
        private DevComponents.DotNetBar.ButtonItem buttonCopy;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread. It raises
        /// ProgressChanged and RunWorkerCompleted through the synchronization context that was
        /// current when RunWorkerAsync was called, which is the UI thread when started from the
        /// form.
        /// </summary>
        private System.ComponentModel.BackgroundWorker PSSOperationWorker;
        private DevComponents.DotNetBar.Bar statusBar;
        private DevComponents.DotNetBar.ItemContainer itemContainer15;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private DevComponents.DotNetBar.LabelItem labelItem3;
        private DevComponents.DotNetBar.ButtonItem sbBtnBack;
        private DevComponents.DotNetBar.TextBoxItem sbTextPageStatus;
        private DevComponents.DotNetBar.ButtonItem sbBtnNext;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.ButtonItem sbBtnActualSize;
        /// <summary>
        /// A DevComponents slider item, so any zoom shown by it is whatever integer value its range
        /// and current setting give.
        /// </summary>
        private DevComponents.DotNetBar.SliderItem sbZoomSlider;
        private DevComponents.DotNetBar.LabelItem labelItem4;
        private DevComponents.DotNetBar.LabelItem labelItem5;
        private DevComponents.DotNetBar.LabelItem labelItem6;
        private DevComponents.DotNetBar.CheckBoxItem chkBookmarks;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ButtonItem btnDocProperties;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        /// <summary>
        /// Two separate SuperTooltip components are declared, and each one keeps its own set of
        /// tooltips for the items registered with it.
        /// </summary>
        private DevComponents.DotNetBar.SuperTooltip superTooltip;
        private DevComponents.DotNetBar.SuperTooltip superTooltipSigField;
        private System.Windows.Forms.PictureBox pbViewLogo;
        private System.Windows.Forms.PictureBox pbHomeLogo;
        private DevComponents.DotNetBar.GalleryGroup galleryGroupStandard;
        private DevComponents.DotNetBar.GalleryGroup galleryGroupCustom;
        private DevComponents.DotNetBar.ProgressBarItem progressBarItem1;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelHelp;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemHelp;
        private DevComponents.DotNetBar.ButtonItem btnStyle;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2007Blue;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2007Black;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2007Silver;
        private DevComponents.DotNetBar.ButtonItem btnHelp;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private DevComponents.DotNetBar.ButtonItem btnHelpGuide;
        private DevComponents.DotNetBar.LabelItem labelItem8;
        private DevComponents.DotNetBar.ButtonItem btnOrder;
        private DevComponents.DotNetBar.ButtonItem btnActivateLicense;
        private DevComponents.DotNetBar.ButtonItem btnDeactivateLicense;
        private DevComponents.DotNetBar.LabelItem labelItem9;
        private DevComponents.DotNetBar.ButtonItem btnSupport;
        private DevComponents.DotNetBar.ButtonItem btnCheckforUpdates;
        private DevComponents.DotNetBar.LabelItem labelItem10;
        private DevComponents.DotNetBar.ButtonItem btnAbout;
        private DevComponents.DotNetBar.RibbonBar ribbonBarHelp;
        private DevComponents.DotNetBar.ButtonItem btnHelpGuide1;
        private DevComponents.DotNetBar.RibbonBar ribbonBarProduct;
        private DevComponents.DotNetBar.ButtonItem btnAbout1;
        private DevComponents.DotNetBar.ButtonItem btnCheckforUpdates1;
        private DevComponents.DotNetBar.ButtonItem btnOrder1;
        private DevComponents.DotNetBar.ButtonItem btnSupport1;
        private DevComponents.DotNetBar.ButtonItem btnActivateLicense1;
        private DevComponents.DotNetBar.ButtonItem btnDeactivateLicense1;
        private System.Windows.Forms.PictureBox pbHelpLogo;
        private DevComponents.DotNetBar.ItemContainer itemContainer11;
        /// <summary>
        /// A second, independent BackgroundWorker. Calling RunWorkerAsync on it while it is still
        /// busy throws InvalidOperationException, so callers must check IsBusy first.
        /// </summary>
        private System.ComponentModel.BackgroundWorker LicenseValidationWorker;
        private DevComponents.DotNetBar.TabStrip tabStrpMain;
        private DevComponents.DotNetBar.ButtonItem btnOpenPdf;
        private DevComponents.DotNetBar.ButtonItem btnOpenPdfFromUrl;
        private DevComponents.DotNetBar.ButtonItem btnConvert;
        private DevComponents.DotNetBar.ButtonItem btnConvertSingleFile;
        private DevComponents.DotNetBar.ButtonItem btnConvertMultipleFiles;
        private DevComponents.DotNetBar.ButtonItem btnFullscreen;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2010Blue;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2010Black;
        private DevComponents.DotNetBar.ButtonItem buttonStyleOffice2010Silver;
        private DevComponents.DotNetBar.ButtonItem buttonVistaGlass;
        private DevComponents.DotNetBar.ColorPickerDropDown buttonStyleCustom;
        private DevComponents.DotNetBar.ButtonItem buttonWindows7Blue;
        private DevComponents.DotNetBar.ButtonItem btnVistaGlassStyle;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private System.Windows.Forms.ComboBox comboBox1;
        private DevComponents.DotNetBar.ButtonItem btnConvertToPDF;
        private DevComponents.DotNetBar.ButtonItem btnConvertSingleFileToPDF;
        private DevComponents.DotNetBar.ButtonItem btnConvertMultipleFilesToPDF;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel1;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemCollaborate;
        private DevComponents.DotNetBar.RibbonBar ribbonBarMelvoRa;
        private DevComponents.DotNetBar.ButtonItem btnMelvora;
        private DevComponents.DotNetBar.TabItem tabItem2;
        private DevComponents.DotNetBar.ButtonItem btnMelvoraHelp;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanel2;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabItemAdvance;
        private DevComponents.DotNetBar.RibbonBar rbnFields;
        private DevComponents.DotNetBar.ButtonItem btnCheckBox;
        private DevComponents.DotNetBar.ButtonItem btnRadiobox;
        private DevComponents.DotNetBar.ButtonItem btnComboBox;
        private DevComponents.DotNetBar.ButtonItem btnListBox;
        private DevComponents.DotNetBar.ButtonItem btnSubmitButton;
        private DevComponents.DotNetBar.ButtonItem btnTextField;
        private DevComponents.DotNetBar.ButtonItem btnSigField;
        private DevComponents.DotNetBar.ButtonItem btnNew;
        private System.Windows.Forms.PictureBox pbFormsLogo;
        private System.Windows.Forms.PictureBox pbCollaborationLogo;
        private DevComponents.DotNetBar.ButtonItem btnRefreshMelvora;
        private DevComponents.DotNetBar.RibbonBar ribbonBarPKI;
        private DevComponents.DotNetBar.ButtonItem btnGetCert;
        private DevComponents.DotNetBar.ButtonItem btnNotaryService;
        private DevComponents.DotNetBar.RibbonBar ribbonBarComment;
        private DevComponents.DotNetBar.ItemContainer itemContainer16;
        private DevComponents.DotNetBar.ButtonItem btnStickyNote;
        private DevComponents.DotNetBar.ButtonItem btnStamp;
        private DevComponents.DotNetBar.LabelItem lblItemStandardStamp;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer1;
        private DevComponents.DotNetBar.LabelItem lblItemCustomStamp;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer2;
        private DevComponents.DotNetBar.ButtonItem biManageStamps;
        private DevComponents.DotNetBar.ButtonItem biCreateCustomStamp;
        private DevComponents.DotNetBar.ButtonItem btnAttachFile;
        private DevComponents.DotNetBar.ButtonItem btnAddInkStamp;
        private DevComponents.DotNetBar.RibbonBar ribbonBarDocument;
        private DevComponents.DotNetBar.ItemContainer itemContainer17;
        private DevComponents.DotNetBar.ButtonItem btnWatermark;
        private DevComponents.DotNetBar.ButtonItem btnRotateLeft;
        private DevComponents.DotNetBar.ButtonItem btnRotateRight;
        private DevComponents.DotNetBar.ButtonItem btnMergeFiles;
        private DevComponents.DotNetBar.ButtonItem btnExportPdfAsImages;
        private DevComponents.DotNetBar.ButtonItem btnCreatePDFFromScan;
        private DevComponents.DotNetBar.RibbonBar ribbonBarSignSeal;
        private DevComponents.DotNetBar.ItemContainer itemContainer7;
        private DevComponents.DotNetBar.ButtonItem btnSign;
        private DevComponents.DotNetBar.ButtonItem btnSeal;
        private DevComponents.DotNetBar.ButtonItem btnSignSeal;
        private DevComponents.DotNetBar.ButtonItem btnVerifySig;
        private DevComponents.DotNetBar.ButtonItem btnOneClickSign;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.RibbonBar ribbonBarDesign;
        private DevComponents.DotNetBar.ButtonItem btnSignatureAppearance;
        private DevComponents.DotNetBar.LabelItem labelItem7;
        private DevComponents.DotNetBar.ButtonItem btnma;
        private DevComponents.DotNetBar.ButtonItem btnAddAppearance;
        private DevComponents.DotNetBar.ButtonItem btnAddSigField;
        private DevComponents.DotNetBar.ButtonItem btnManualDrawField;
        private DevComponents.DotNetBar.ButtonItem btnApplySavedBlankField;
        private DevComponents.DotNetBar.RibbonBar rbnFileSign;
        private DevComponents.DotNetBar.ButtonItem btnCreateFileSign;
        private DevComponents.DotNetBar.ButtonItem btnOpenFileSign;
        private DevComponents.DotNetBar.RibbonBar ribbonBarTools;
        private DevComponents.DotNetBar.ItemContainer itemContainer12;
        private DevComponents.DotNetBar.ButtonItem btnPreferences;
        private DevComponents.DotNetBar.ButtonItem btnSettings;
        private DevComponents.DotNetBar.ButtonItem btnExport;
        private DevComponents.DotNetBar.ButtonItem btnImport;
        private DevComponents.DotNetBar.ButtonItem btnLanguage;
        private DevComponents.DotNetBar.ItemContainer itemContainer19;
        private DevComponents.DotNetBar.ItemContainer itemContainer18;

        /// <summary>
        /// Standard dispose pattern. disposing is true when called through the public Dispose
        /// method, so managed resources may be released. It is false when called from the
        /// finalizer, where other managed objects may already be finalized and must not be touched.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The null test covers a form that has no components registered in the container, so a
            // missing container is skipped rather than causing a NullReferenceException.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            // Called after the container is released, and on both the true and false paths. This
            // lets the base form destroy its window handle and release its own resources whatever
            // the value of disposing.
            base.Dispose( disposing );
        }
    }
}
