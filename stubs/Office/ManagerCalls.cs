// Stand-in members that 007's PDFConverter calls (PDFSnSManager's Office conversion): the
// application classes, opening a document, printing it (through the stand-in PDF printer, as the
// other members here do), closing and quitting.
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel
    {
        wdAlertsNone = 0,
        wdAlertsAll = -1
    }

    public class ApplicationClass : Application
    {
        public Application Application
        {
            get { return this; }
        }
    }

    public partial class Application
    {
        public WdAlertLevel DisplayAlerts { get; set; }

        public int BackgroundPrintingStatus
        {
            // Always 0 in this stub, since its printing finishes inside PrintOut; in Word it
            // counts the print jobs still queued in the background.
            get { return 0; }
        }

        public Documents Documents
        {
            get { return new Documents(this); }
        }

        /// <summary>
        /// Does nothing and ignores its arguments, unlike Word, whose Quit closes the application.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        private readonly Application _application;

        internal Documents(Application application)
        {
            _application = application;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return new Document(_application, (string)FileName);
        }
    }

    public partial class Document
    {
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
    }

    public partial class Application
    {
        public Workbooks Workbooks
        {
            get { return new Workbooks(this); }
        }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        private readonly Application _application;

        internal Workbooks(Application application)
        {
            _application = application;
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            // Every workbook opens with one sheet named Sheet1, and all arguments but Filename are
            // ignored, unlike Excel, which loads the file's own sheets.
            return new Workbook(_application, Filename, "Sheet1");
        }
    }

    public class Sheets
    {
        private readonly List<object> _sheets;

        internal Sheets(List<object> sheets)
        {
            _sheets = sheets;
        }

        /// <summary>1-based, as Excel's.</summary>
        public object get_Item(object Index)
        {
            return _sheets[(int)Index - 1];
        }
    }

    public partial class Workbook
    {
        public Sheets Worksheets
        {
            get { return new Sheets(new List<object> { ActiveSheet }); }
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public class ApplicationClass : Application
    {
    }

    public partial class Application
    {
        public Presentations Presentations
        {
            get { return new Presentations(this); }
        }

        public void Quit()
        {
        }
    }

    public class Presentations
    {
        private readonly Application _application;

        internal Presentations(Application application)
        {
            _application = application;
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            return new Presentation(_application, FileName);
        }
    }

    public partial class Presentation
    {
        public void Close()
        {
        }
    }
}
