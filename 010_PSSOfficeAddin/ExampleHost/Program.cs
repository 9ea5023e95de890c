// An example host: plays Word (the stand-in in stubs/Office) loading the add-in as Office does,
// with one open document, then clicks "Create PDF" and the "Sign PDF" check box.
using System;
using System.IO;
using Extensibility;
using Microsoft.Office.Core;
using PDFSnSBizRules;
using PSSOfficeAddin;
using Word = Microsoft.Office.Interop.Word;

static class Program
{
    static void Main()
    {
        // The printer's installer writes the add-in's settings; without them there is no printer name.
        string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        string settings = appData + "\\AscConverter\\AscConverter.xml";
        if (!File.Exists(settings))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(settings)));
            File.WriteAllText(settings, "<Options><entry key=\"PrinterName\">PDF Sign&amp;Seal Make</entry></Options>");
        }
        string document = Path.Combine(Path.GetTempPath(), "Example.txt");
        File.WriteAllText(document, "Hello from the example host.");

        Word.Application word = new Word.Application();
        new Word.Document(word, document);
        Connect addIn = new Connect();
        Array custom = new object[0];
        addIn.OnConnection(word, ext_ConnectMode.ext_cm_Startup, null, ref custom);
        Console.WriteLine("Ribbon XML: " + addIn.GetCustomUI("Microsoft.Word.Document").Length + " characters");
        RibbonUI ribbon = new RibbonUI();
        addIn.ribbonLoaded(ribbon);

        addIn.BtnCreatePDF_Click(new RibbonControl("BtnCreatePDF"));
        string pdf = Path.Combine(appData, AscConverterSettings.Instance["PrinterName"], "Output", "Example.pdf");
        Console.WriteLine("PDF: " + pdf + (File.Exists(pdf) ? " (written)" : " (missing)"));

        addIn.ChkPDFCreationOptions_Click(new RibbonControl("ChkSignPDF"), true);
        Console.WriteLine("Invalidated: " + string.Join(", ", ribbon.Invalidated) + "; TabHomeChkSignPDF pressed: "
            + addIn.GetCheckboxPressedState(new RibbonControl("TabHomeChkSignPDF")));
        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
    }
}
