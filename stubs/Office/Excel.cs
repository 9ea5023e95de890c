// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel), with what 010's
// Connect calls: Application.ActiveWorkbook, Workbook.ActiveSheet and FullName, Worksheet.Name and
// Worksheet.PrintOut, which prints the sheet to the printer it is given through the stand-in PDF
// printer (PdfPrinter.cs) under the workbook's name, with the sheet's name and the workbook file's
// text. A workbook is a plain text file: new Workbook(application, path, sheetName) opens it with
// one sheet and makes it the active workbook.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public partial class Application
    {
        public Workbook ActiveWorkbook { get; internal set; }
    }

    public partial class Workbook
    {
        public Workbook(Application application, string fullName, string sheetName)
        {
            FullName = fullName;
            ActiveSheet = new Worksheet(this, sheetName);
            application.ActiveWorkbook = this;
        }

        public string FullName { get; private set; }

        public object ActiveSheet { get; private set; }
    }

    public partial class Worksheet
    {
        private readonly Workbook _workbook;

        internal Worksheet(Workbook workbook, string name)
        {
            _workbook = workbook;
            Name = name;
        }

        public string Name { get; private set; }

        /// <summary>ActivePrinter is the printer's name; Type.Missing is the default printer.</summary>
        public void PrintOut(object From, object To, object Copies, object Preview, object ActivePrinter,
            object PrintToFile, object Collate, object PrToFileName)
        {
            PdfPrinter.Print(ActivePrinter as string, Path.GetFileName(_workbook.FullName),
                Name + Environment.NewLine + PdfPrinter.ReadText(_workbook.FullName));
        }
    }
}
