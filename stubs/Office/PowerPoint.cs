// Stand-in for the PowerPoint interop assembly (Microsoft.Office.Interop.PowerPoint), with what
// 010's Connect calls: Application.ActivePresentation, Presentation.Name, FullName, Slides.Count,
// PrintOptions (PrintInBackground, ActivePrinter) and PrintOut, which prints to
// PrintOptions.ActivePrinter through the stand-in PDF printer (PdfPrinter.cs). A presentation is a
// plain text file, one slide per non-empty line: new Presentation(application, path) opens it and
// makes it the active presentation.
using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class Application
    {
        public Presentation ActivePresentation { get; internal set; }
    }

    public partial class Presentation
    {
        public Presentation(Application application, string fullName)
        {
            FullName = fullName;
            Slides = new Slides(PdfPrinter.ReadText(fullName).Split('\n').Count(line => line.Trim().Length > 0));
            PrintOptions = new PrintOptions();
            application.ActivePresentation = this;
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public Slides Slides { get; private set; }

        public PrintOptions PrintOptions { get; private set; }

        public void PrintOut(int From = -1, int To = -1, string PrintToFile = "", int Copies = 0, MsoTriState Collate = MsoTriState.msoTrue)
        {
            PdfPrinter.Print(PrintOptions.ActivePrinter, Name, PdfPrinter.ReadText(FullName));
        }
    }

    public class Slides
    {
        internal Slides(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class PrintOptions
    {
        public MsoTriState PrintInBackground { get; set; }

        public string ActivePrinter { get; set; }
    }
}
