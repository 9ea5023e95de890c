// Stand-in for the virtual PDF printer ("PDF Sign&Seal Make", a Colorpilot driver) as Word, Excel
// and PowerPoint print to it. A printer named N writes each job into %APPDATA%/N/Output/
// (~/.config under Mono): <document name without extension>.pdf, one page holding the document's
// name and text (more pages if the text is long), and beside it <same name>.ini, the job file in
// the format that 004's ColorpilotIniWrapper reads ([PDF] Count, File0; [Document] Name,
// UserName, Pages). It does not start 004 on the job file as the real driver does. An empty
// printer name is the system's default printer (PrinterSettings; none under Mono without
// printers, and then nothing is written).
using System;
using System.Drawing.Printing;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Microsoft.Office
{
    internal static class PdfPrinter
    {
        /// <summary>Prints one job; returns the PDF's path, or null for no PDF printer.</summary>
        internal static string Print(string printerName, string documentName, string text)
        {
            if (String.IsNullOrEmpty(printerName))
                printerName = new PrinterSettings().PrinterName;
            if (String.IsNullOrEmpty(printerName))
                return null;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), printerName, "Output");
            Directory.CreateDirectory(folder);
            string pdf = Path.Combine(folder, Path.GetFileNameWithoutExtension(documentName) + ".pdf");
            Document document = new Document();
            using (FileStream stream = new FileStream(pdf, FileMode.Create))
            {
                PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new Paragraph(documentName));
                document.Add(new Paragraph(text ?? ""));
                document.Close();
            }
            PdfReader reader = new PdfReader(pdf);
            int pages = reader.NumberOfPages;
            reader.Close();
            File.WriteAllLines(Path.ChangeExtension(pdf, ".ini"), new[]
            {
                "[PDF]", "Count=1", "File0=" + pdf,
                "[Document]", "Name=" + documentName, "UserName=" + Environment.UserName, "Pages=" + pages
            });
            return pdf;
        }

        /// <summary>A stand-in document's text: its file's text when the file exists.</summary>
        internal static string ReadText(string fullName)
        {
            return File.Exists(fullName) ? File.ReadAllText(fullName) : "";
        }
    }
}
