using System.Collections;
using System.Collections.Generic;
using iTextSharp.text.pdf;
using PDFSnSLib;

namespace Licensing
{
    /// <summary>
    /// Members that the code reads from iTextSharp objects and that iTextSharp.LGPLv2.Core lacks,
    /// written on its public API.
    /// </summary>
    internal static class PdfActionExtensions
    {
        extension(PdfAction a)
        {
            /// <summary>
            /// An action dictionary does not name its trigger; a field's /A action, the one a push
            /// button runs, fires on mouse up.
            /// </summary>
            public ActionEvent ActionTriggerOn => ActionEvent.MouseUp;

            /// <summary>The action type (S); only a submit-form action has one here.</summary>
            public ActionType ActionType => PdfName.Submitform.Equals(a.GetAsName(PdfName.S)) ? ActionType.SubmitForm : ActionType.None;

            /// <summary>The submit-form flags (Flags), 0 when absent.</summary>
            public int Flags => a.GetAsNumber(PdfName.Flags) != null ? a.GetAsNumber(PdfName.Flags).IntValue : 0;

            /// <summary>The fields that the action takes (Fields), null when absent.</summary>
            public List<PdfObject> Fields => a.GetAsArray(PdfName.Fields) != null ? new List<PdfObject>(a.GetAsArray(PdfName.Fields).ArrayList) : null;

            /// <summary>The target: URI of a URI action, else F, a string or a file specification's F.</summary>
            public string URI
            {
                get
                {
                    PdfString target = a.GetAsString(PdfName.Uri) ?? a.GetAsString(PdfName.F) ?? a.GetAsDict(PdfName.F)?.GetAsString(PdfName.F);
                    return target?.ToUnicodeString();
                }
            }
        }

        extension(PdfStamper stamper)
        {
            /// <summary>PDF/X or PDF/A conformance level of the stamper's writer.</summary>
            public int PDFXConformance
            {
                get => stamper.Writer.PdfxConformance;
                set => stamper.Writer.PdfxConformance = value;
            }

            /// <summary>
            /// The library throws on every conformance error and has no switch to only report them,
            /// so this reads true and a value set is not kept.
            /// </summary>
            public bool ThrowError
            {
                get => true;
                set { }
            }
        }

        extension(PdfReader reader)
        {
            /// <summary>
            /// Fonts that carry their font program, from the page and form resources: reference of the
            /// font dictionary to its BaseFont name.
            /// </summary>
            public Hashtable EmbeddedFonts
            {
                get
                {
                    Hashtable fonts = new Hashtable();
                    List<PdfDictionary> resources = new List<PdfDictionary>();
                    for (int page = 1; page <= reader.NumberOfPages; page++)
                        resources.Add(reader.GetPageN(page).GetAsDict(PdfName.Resources));
                    resources.Add(reader.Catalog.GetAsDict(PdfName.Acroform)?.GetAsDict(PdfName.Dr));

                    foreach (PdfDictionary res in resources)
                    {
                        PdfDictionary fontDict = res?.GetAsDict(PdfName.Font);
                        if (fontDict == null)
                            continue;
                        foreach (PdfName key in fontDict.Keys)
                        {
                            PrIndirectReference fontRef = fontDict.Get(key) as PrIndirectReference;
                            PdfDictionary font = PdfReader.GetPdfObject(fontRef) as PdfDictionary;
                            if (font == null || font.GetAsName(PdfName.Basefont) == null)
                                continue;
                            PdfDictionary descriptor = (font.GetAsArray(PdfName.Descendantfonts)?.GetAsDict(0) ?? font).GetAsDict(PdfName.Fontdescriptor);
                            if (descriptor != null && (descriptor.Contains(PdfName.Fontfile) || descriptor.Contains(PdfName.Fontfile2) || descriptor.Contains(PdfName.Fontfile3)))
                                fonts[fontRef] = PdfName.DecodeName(font.GetAsName(PdfName.Basefont).ToString());
                        }
                    }
                    return fonts;
                }
            }
        }
    }
}
