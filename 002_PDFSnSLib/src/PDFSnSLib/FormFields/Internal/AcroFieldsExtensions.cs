using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PDFSnSLib
{
    /// <summary>Format category of a text field, as its format action (AA/F) gives it.</summary>
    public enum FormatType { None, Number, Percentage, Date, Time, Special, Custom }

    /// <summary>
    /// Special format of a text field: ZipCode to SSN are the AFSpecial_Format kinds (their values are
    /// its argument), OTHER is an arbitrary mask (AFSpecial_KeystrokeEx).
    /// </summary>
    public enum FormatTypeSpecial { None = -1, ZipCode, ZipCode4, Phone, SSN, OTHER, PHONE, NUMBER, RENSYUMARUK, SIGNATURE }

    /// <summary>
    /// Members the code calls on iTextSharp form types that iTextSharp.LGPLv2.Core lacks, built on its
    /// public API.
    /// </summary>
    internal static class AcroFieldsExtensions
    {
        /// <summary>
        /// The PDF dictionary of each field object: for a field read from a document its merged field
        /// dictionary; for a new field the entries (TU, DV, A) that the library's field has no place
        /// for, put on its form field by <see cref="WithEntriesOf"/>.
        /// </summary>
        private static readonly ConditionalWeakTable<BaseField, PdfDictionary> Dicts = new ConditionalWeakTable<BaseField, PdfDictionary>();

        private static PdfDictionary Dict(BaseField f)
        {
            return Dicts.GetValue(f, _ => new PdfDictionary());
        }

        /// <summary>The bounds of widget <paramref name="idx"/> of a field, as the field positions give them.</summary>
        private static Rectangle Box(AcroFields af, string name, int idx)
        {
            float[] pos = af.GetFieldPositions(name);
            return new Rectangle(pos[idx * 5 + 1], pos[idx * 5 + 2], pos[idx * 5 + 3], pos[idx * 5 + 4]);
        }

        private static RadioCheckField NewRadioCheckField(AcroFields af, string name, int idx)
        {
            PdfDictionary merged = af.GetFieldItem(name).GetMerged(idx);
            string onValue = "On";
            PdfDictionary states = merged.GetAsDict(PdfName.Ap)?.GetAsDict(PdfName.N);
            if (states != null)
                foreach (PdfName state in states.Keys)
                    if (!PdfName.Off.Equals(state))
                        onValue = PdfName.DecodeName(state.ToString());

            RadioCheckField field = new RadioCheckField(null, Box(af, name, idx), name, onValue);
            af.DecodeGenericDictionary(merged, field);
            field.Checked = merged.GetAsName(PdfName.As) != null && !PdfName.Off.Equals(merged.GetAsName(PdfName.As));
            Dicts.Add(field, merged);
            return field;
        }

        /// <summary>The JavaScript of the format (F) and keystroke (K) actions of a field.</summary>
        private static string FormatScript(BaseField f)
        {
            string script = "";
            foreach (PdfName trigger in new[] { PdfName.F, PdfName.K })
            {
                PdfObject js = PdfReader.GetPdfObject(Dict(f).GetAsDict(PdfName.Aa)?.GetAsDict(trigger)?.Get(PdfName.Js));
                if (js is PdfString)
                    script += ((PdfString)js).ToUnicodeString() + "\n";
                else if (js is PrStream)
                    script += PdfEncodings.ConvertToString(PdfReader.GetStreamBytes((PrStream)js), null) + "\n";
            }
            return script;
        }

        extension(AcroFields)
        {
            /// <summary>All form fields of the document: full field name to its item.</summary>
            public static Hashtable GetFormFields(PdfReader reader)
            {
                Hashtable fields = new Hashtable();
                foreach (KeyValuePair<string, AcroFields.Item> field in reader.AcroFields.Fields)
                    fields[field.Key] = field.Value;
                return fields;
            }
        }

        extension(AcroFields af)
        {
            /// <summary>
            /// A text field (text, combo or list) that holds the look, options, value and choices of the
            /// named field; null when there is no such field.
            /// </summary>
            public TextField GetNewTextFieldFromField(string name)
            {
                AcroFields.Item item = af.GetFieldItem(name);
                if (item == null)
                    return null;
                TextField field = new TextField(null, Box(af, name, 0), name);
                af.DecodeGenericDictionary(item.GetMerged(0), field);
                field.Text = af.GetField(name);
                field.Choices = af.GetListOptionDisplay(name);
                field.ChoiceExports = af.GetListOptionExport(name);
                Dicts.Add(field, item.GetMerged(0));
                return field;
            }

            /// <summary>A check box field that holds the look, options and state of the named field.</summary>
            public RadioCheckField GetNewRadioCheckFieldFromField(string name)
            {
                return af.GetFieldItem(name) == null ? null : NewRadioCheckField(af, name, 0);
            }

            /// <summary>
            /// A radio field that holds the look, options and state of one widget of a radio group; its
            /// bounds are taken from the field positions, which give them for the widget's page.
            /// </summary>
            public RadioCheckField GetNewRadioCheckFieldFromField(PdfDictionary widget, int page)
            {
                foreach (KeyValuePair<string, AcroFields.Item> field in af.Fields)
                    if (field.Value.Widgets.Contains(widget))
                        return NewRadioCheckField(af, field.Key, field.Value.Widgets.IndexOf(widget));
                return null;
            }
        }

        extension(AcroFields.Item item)
        {
            /// <summary>The action of the field (A), the one a push button runs; null when it has none.</summary>
            public List<PdfAction> Actions
            {
                get
                {
                    PdfDictionary action = item?.GetMerged(0).GetAsDict(PdfName.A);
                    if (action == null)
                        return null;
                    PdfAction act = new PdfAction();
                    act.Merge(action);
                    return new List<PdfAction> { act };
                }
            }
        }

        extension(BaseField f)
        {
            /// <summary>The tooltip (TU).</summary>
            public string UserName
            {
                get { return Dict(f).GetAsString(PdfName.Tu)?.ToUnicodeString(); }
                set
                {
                    if (value == null)
                        Dict(f).Remove(PdfName.Tu);
                    else
                        Dict(f).Put(PdfName.Tu, new PdfString(value, PdfObject.TEXT_UNICODE));
                }
            }
        }

        extension(TextField f)
        {
            /// <summary>The format category, from the field's format and keystroke actions.</summary>
            public FormatType TextFormatType
            {
                get
                {
                    string script = FormatScript(f);
                    if (script.Contains("AFNumber_")) return FormatType.Number;
                    if (script.Contains("AFPercent_")) return FormatType.Percentage;
                    if (script.Contains("AFDate_")) return FormatType.Date;
                    if (script.Contains("AFTime_")) return FormatType.Time;
                    if (script.Contains("AFSpecial_")) return FormatType.Special;
                    return script.Trim().Length > 0 ? FormatType.Custom : FormatType.None;
                }
            }

            /// <summary>The special format, from the field's format and keystroke actions.</summary>
            public FormatTypeSpecial TextFormatTypeSpecial
            {
                get
                {
                    string script = FormatScript(f);
                    if (script.Contains("AFSpecial_KeystrokeEx")) return FormatTypeSpecial.OTHER;
                    Match special = Regex.Match(script, @"AFSpecial_(Format|Keystroke)\s*\(\s*([0-3])\s*\)");
                    return special.Success ? (FormatTypeSpecial)int.Parse(special.Groups[2].Value) : FormatTypeSpecial.None;
                }
            }

            /// <summary>The arbitrary mask of the field (AFSpecial_KeystrokeEx); null when it has none.</summary>
            public string Mask
            {
                get
                {
                    Match mask = Regex.Match(FormatScript(f), @"AFSpecial_KeystrokeEx\s*\(\s*[""']([^""']*)[""']");
                    return mask.Success ? mask.Groups[1].Value : null;
                }
            }
        }

        extension(RadioCheckField f)
        {
            /// <summary>Whether the field is on by default (DV): kept as its default value, on or Off.</summary>
            public bool ByDefaultCheck
            {
                get { return Dict(f).GetAsName(PdfName.Dv) != null && !PdfName.Off.Equals(Dict(f).GetAsName(PdfName.Dv)); }
                set { Dict(f).Put(PdfName.Dv, value ? new PdfName(f.OnValue) : PdfName.Off); }
            }
        }

        extension(PushbuttonField f)
        {
            /// <summary>The action the button runs (A).</summary>
            public PdfAction Action
            {
                get { return Dict(f).Get(PdfName.A) as PdfAction; }
                set { Dict(f).Put(PdfName.A, value); }
            }
        }

        extension(PdfFormField f)
        {
            /// <summary>The bounds (Rect).</summary>
            public Rectangle Rect
            {
                get { return PdfReader.GetNormalizedRectangle(f.GetAsArray(PdfName.Rect)); }
                set { f.Put(PdfName.Rect, new PdfRectangle(value)); }
            }
        }

        /// <summary>
        /// Puts on a form field that the library made from <paramref name="field"/> the entries set on
        /// the field here (tooltip, default state, action), and returns it.
        /// </summary>
        public static PdfFormField WithEntriesOf(this PdfFormField formField, BaseField field)
        {
            formField.Merge(Dict(field));
            return formField;
        }
    }
}
