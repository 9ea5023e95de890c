// Stand-in for the Word interop assembly (Microsoft.Office.Interop.Word), with what 010's
// Connect calls: the application's ActivePrinter and ActiveDocument, and Document.PrintOut, which
// prints the document to the application's ActivePrinter through the stand-in PDF printer
// (PdfPrinter.cs). A document is a plain text file: new Document(application, path) opens it and
// makes it the active document.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdPrintOutRange
    {
        wdPrintAllDocument = 0
    }

    public enum WdPrintOutItem
    {
        wdPrintDocumentContent = 0
    }

    public enum WdPrintOutPages
    {
        wdPrintAllPages = 0
    }

    public partial class Application
    {
        private Document _activeDocument;

        public string ActivePrinter { get; set; }

        /// <summary>Throws, as Word does, when no document is open.</summary>
        public Document ActiveDocument
        {
            get
            {
                if (_activeDocument == null)
                    throw new COMException("This command is not available because no document is open.");
                return _activeDocument;
            }
        }

        internal void Activate(Document document)
        {
            _activeDocument = document;
        }
    }

    public partial class Document
    {
        private readonly Application _application;

        public Document(Application application, string fullName)
        {
            _application = application;
            FullName = fullName;
            application.Activate(this);
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages, ref object PageType,
            ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX, ref object ManualDuplexPrint,
            ref object PrintZoomColumn, ref object PrintZoomRow, ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            PdfPrinter.Print(_application.ActivePrinter, Name, PdfPrinter.ReadText(FullName));
        }
    }
}
