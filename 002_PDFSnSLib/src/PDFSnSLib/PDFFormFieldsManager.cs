/*
 * Moves AcroForm fields between a PDF and Windows Forms controls through iTextSharp.
 * LoadFormFields and GetFormFields walk the reader's field dictionary and build a control or a
 * FormField model for each field. Each is placed by turning its first widget's PDF rectangle into
 * a top-left-origin rectangle on the page's rotated crop box. SaveFormFields writes control values
 * back through a stamper's AcroFields. The Add methods go the other way: each opens the document
 * in append mode, converts control bounds back to PDF rectangles, stamps new field annotations and
 * replaces the caller's byte array with the result. SubmitForm uploads either the whole PDF or an
 * FDF export of its fields for each configured action.
 */
using System;
using System.Collections.Generic;
using System.Text;
using iTextSharp.text.pdf;
using System.Collections;
using System.IO;
using PDFSnSLib.Properties;
using System.Windows.Forms;
using iTextSharp.text;
using PDFSnSLib.FormFields.Internal;
using System.Drawing;
using Licensing;
using Licensing.ExtendedFields;
using Rectangle = iTextSharp.text.Rectangle;
using Color = System.Drawing.Color;

namespace PDFSnSLib
{
    /// <summary>
    /// Menage PDF document form fields.
    /// </summary>
    public class PDFFormFieldsManager
    {

        /// <summary>
        /// Converts a field box to a rectangle relative to the top left corner of the page box.
        /// </summary>
        /// <param name="fieldBox"></param>
        /// <param name="pageBox"></param>
        private static RectangleF SetBox(Rectangle fieldBox, Rectangle pageBox)
        {
            // Subtracting the page's left edge, and measuring down from the page's top edge, moves
            // the origin to the top-left corner as screen controls expect; width and height are
            // kept. Example: crop box 0,0,612,792 and field 72,700,172,720 give X 72, Y 792-720 =
            // 72, width 100 and height 20. The field box should be normalized first so that Top
            // really is its upper edge.
            return new RectangleF(fieldBox.Left - pageBox.Left, pageBox.Top - fieldBox.Top, fieldBox.Width, fieldBox.Height);
        }

        /// <summary>
        /// Converts the bounds of a control to a PDF rectangle on the page.
        /// </summary>
        /// <param name="control">The control that holds the bounds.</param>
        /// <param name="pageBox">The page box.</param>
        private static Rectangle SetBox(Control control, Rectangle pageBox)
        {
            Rectangle box = null;
            // When Tag is set it must hold a boxed System.Drawing.Rectangle, the bounds recorded
            // for the control, or the unboxing cast throws; without a Tag the control's current
            // Bounds are used instead.
            if (control.Tag != null)
            {
                System.Drawing.Rectangle bounds = (System.Drawing.Rectangle)control.Tag;
                // Both branches hand the rectangle and the caller's rotated, normalized page box
                // to PdfHelpers.ScreenRectToPDFRect, so callers must prepare the page box the same
                // way it was prepared when the field was loaded.
                box = PdfHelpers.ScreenRectToPDFRect(new RectangleF(bounds.Location, bounds.Size), pageBox);
            }
            else
            {
                box = PdfHelpers.ScreenRectToPDFRect(control.Bounds, pageBox);
            }
            return box;
        }

        /// <summary>
        /// Adds a radio button widget to the radio group field.
        /// </summary>
        /// <param name="writer">The writer of the document.</param>
        /// <param name="box">The widget bounds.</param>
        /// <param name="radio">The radio group field.</param>
        /// <param name="stateName">The appearance state name of the widget.</param>
        /// <param name="appearances">The off and on appearances.</param>
        /// <param name="isOn">A value that indicates whether the widget is selected.</param>
        private static void AddRadioKid(PdfWriter writer, Rectangle box, PdfFormField radio, string stateName, PdfAppearance[] appearances, bool isOn)
        {
            // The kid is a bare widget annotation with no field name of its own; it becomes one
            // selectable option of the parent radio field once it is added as a kid.
            PdfFormField kid = PdfFormField.CreateEmpty(writer);
            kid.Flags = PdfFormField.FLAGS_PRINT;
            kid.SetWidget(box, PdfFormField.HighlightInvert);
            // The widget shows its own state name when selected and "Off" otherwise.
            // SaveFormFields later picks an option by looking for a state whose name is the
            // option's index, which matches the "0", "1", ... names given here.
            kid.AppearanceState = isOn ? stateName : "Off";
            // appearances[1] is the selected look and appearances[0] the unselected one. The
            // normal and down dictionaries get the same three states, and a state literally named
            // "On" is given the unselected look as well, so only stateName draws the filled dot.
            kid.SetAppearance(PdfFormField.AppearanceNormal, stateName, appearances[1]);
            kid.SetAppearance(PdfFormField.AppearanceNormal, "Off", appearances[0]);
            kid.SetAppearance(PdfFormField.AppearanceNormal, "On", appearances[0]);
            kid.SetAppearance(PdfFormField.AppearanceDown, stateName, appearances[1]);
            kid.SetAppearance(PdfFormField.AppearanceDown, "Off", appearances[0]);
            kid.SetAppearance(PdfFormField.AppearanceDown, "On", appearances[0]);
            // Linking the kid under the radio field is why callers stamp only the parent
            // annotation and never the kid itself.
            radio.AddKid(kid);
        }

        /// <summary>
        /// Loads the form fields in pdf File.
        /// </summary>
        /// <param name="Reader"><see cref="PdfReader"/> that contains original file.</param>
        /// <returns>A dictionary that contains page numbers as keys and the form fields list in that page as values.</returns>
        public static Dictionary<int, List<Control>> LoadFormFields(PdfReader Reader)
        {
            // The per-type counts are computed and discarded here; callers that need the totals
            // use the overload with the out parameter.
            FormFieldsCount temp;
            return LoadFormFields(Reader, out temp);
        }

        /// <summary>
        /// Loads the form fields in pdf File.
        /// </summary>
        /// <param name="Reader"><see cref="PdfReader"/> that contains original file.</param>
        /// <param name="Count">The number of form fields by type.</param>
        /// <returns>A dictionary that contains page numbers as keys and the form fields list in that page as values.</returns>
        public static Dictionary<int, List<Control>> LoadFormFields(PdfReader Reader, out FormFieldsCount Count)
        {
            // Counters are raised as soon as a field's type is recognised, before any check that
            // the field can be rebuilt or positioned, so they can exceed the number of controls
            // returned.
            Count = new FormFieldsCount();
            // Every page from 1 to NumberOfPages gets an empty list up front, so later lookups by
            // page number never miss and pages without fields still appear in the result.
            Dictionary<int, List<Control>> fieldsList = new Dictionary<int, List<Control>>(Reader.NumberOfPages);

            for (int index = 1; index <= Reader.NumberOfPages; index++)
            {
                fieldsList.Add(index, new List<Control>());
            }


            AcroFields TheAcroFields = Reader.AcroFields;


            // Fields are visited in the dictionary's order; each yields at most one entry in the
            // result: a single control, or one panel for a whole radio group.
            foreach (KeyValuePair<string, AcroFields.Item> fieldInfo in TheAcroFields.Fields)
            {
                Control fieldControl = null;
                BaseField field = null;

                string FieldName = (string)fieldInfo.Key;

                // The type code picks the branch below; types that match no case fall to default,
                // produce no control and are skipped.
                int fildType = TheAcroFields.GetFieldType(FieldName);

                switch (fildType)
                {
                    case AcroFields.FIELD_TYPE_TEXT:
                        {
                            Count.TextBoxCount++;
                            // A null result means the field could not be rebuilt as a text field;
                            // breaking leaves fieldControl null, so the field is skipped after the
                            // switch although it has already been counted.
                            TextField tempField = TheAcroFields.GetNewTextFieldFromField(FieldName);
                            if (tempField == null) break;
                            // These special format types get a masked box whose mask comes from
                            // the field; every other text field gets a plain TextBoxAdapter, which
                            // alone receives the comb, password, multiline and maximum length
                            // options.
                            if (tempField.TextFormatTypeSpecial == FormatTypeSpecial.PHONE ||
                               tempField.TextFormatTypeSpecial == FormatTypeSpecial.NUMBER ||
                               tempField.TextFormatTypeSpecial == FormatTypeSpecial.OTHER ||
                               tempField.TextFormatTypeSpecial == FormatTypeSpecial.RENSYUMARUK ||
                               tempField.TextFormatTypeSpecial == FormatTypeSpecial.SIGNATURE)
                            {
                                fieldControl = new MaskedTextBoxAdapter(FieldName, tempField, TheAcroFields);
                                MaskedTextBoxAdapter Box = ((MaskedTextBoxAdapter)fieldControl);
                                Box.Mask = tempField.Mask;

                                // Read-only fields get a white background and ReadOnly, so they
                                // stay legible instead of being greyed out as a disabled control
                                // would be.
                                if ((tempField.Options & TextField.READ_ONLY) != 0)
                                {
                                    Box.BackColor = Color.White;
                                    Box.ReadOnly = true;
                                }

                                // PDF alignment constants map to WinForms alignment; any value
                                // other than centre or right, unknown ones included, becomes left.
                                switch (tempField.Alignment)
                                {
                                    case PdfContentByte.ALIGN_CENTER:
                                        Box.TextAlign = HorizontalAlignment.Center;
                                        break;
                                    case PdfContentByte.ALIGN_RIGHT:
                                        Box.TextAlign = HorizontalAlignment.Right;
                                        break;
                                    case PdfContentByte.ALIGN_LEFT:
                                    default:
                                        Box.TextAlign = HorizontalAlignment.Left;
                                        break;
                                }


                                // Without a PDF font the control keeps its default font and style.
                                if (tempField.Font != null)
                                {
                                    // The PostScript name is the family used unless an extension
                                    // font supplies a better one.
                                    string fontFamily = tempField.Font.PostscriptFontName;

                                    // When an extension font is present, the last element of the
                                    // first entry in its FamilyFontName replaces the PostScript
                                    // name as the family.
                                    if (tempField.ExtensionFont != null)
                                        fontFamily = tempField.ExtensionFont.FamilyFontName[0][tempField.ExtensionFont.FamilyFontName[0].GetLength(0) - 1];

                                    FontStyle fontStyle = FontStyle.Regular;
                                    // Style is inferred from the field name here, not from the
                                    // font: a name containing "Bold" gives bold, and one
                                    // containing "Italics" adds italic. The combo, list and button
                                    // branches test the font name instead.
                                    if (FieldName.Contains("Bold")) fontStyle = FontStyle.Bold;
                                    if (FieldName.Contains("Italics")) fontStyle |= FontStyle.Italic;

                                    // A font size of zero means auto size in PDF; the control then
                                    // uses half the field height, so a box 20 points high gets a
                                    // 10-point font.
                                    if (tempField.FontSize > 0f)
                                        Box.Font = new System.Drawing.Font(fontFamily, tempField.FontSize, fontStyle);
                                    else
                                        Box.Font = new System.Drawing.Font(fontFamily, (tempField.Box.Height / 2), fontStyle);
                                }
                            }
                            else
                            {
                                fieldControl = new TextBoxAdapter(FieldName, tempField, TheAcroFields);
                                TextBoxAdapter Box = ((TextBoxAdapter)fieldControl);
                                // MaxCharacterLength is copied onto MaxLength as it stands.
                                Box.MaxLength = tempField.MaxCharacterLength;
                                switch (tempField.Alignment)
                                {
                                    case PdfContentByte.ALIGN_CENTER:
                                        Box.TextAlign = HorizontalAlignment.Center;
                                        break;
                                    case PdfContentByte.ALIGN_RIGHT:
                                        Box.TextAlign = HorizontalAlignment.Right;
                                        break;

                                    case PdfContentByte.ALIGN_LEFT:
                                    default:
                                        Box.TextAlign = HorizontalAlignment.Left;
                                        break;
                                }

                                if ((tempField.Options & TextField.READ_ONLY) != 0)
                                {
                                    Box.BackColor = Color.White;
                                    Box.ReadOnly = true;
                                }

                                // Comb fields split the box into equal character cells; the
                                // adapter's IsComb flag carries that option to the control.
                                if ((tempField.Options & TextField.COMB) != 0)
                                {
                                    Box.IsComb = true;
                                }

                                // Password fields show an asterisk for each typed character.
                                if ((tempField.Options & TextField.PASSWORD) != 0)
                                {
                                    Box.PasswordChar = '*';
                                }

                                // The multiline option lets the box wrap and hold line breaks, as
                                // it does in the PDF.
                                if ((tempField.Options & TextField.MULTILINE) != 0)
                                {
                                    Box.Multiline = true;
                                }

                                if (tempField.Font != null)
                                {
                                    string fontFamily = tempField.Font.PostscriptFontName;

                                    if (tempField.ExtensionFont != null)
                                        fontFamily = tempField.ExtensionFont.FamilyFontName[0][tempField.ExtensionFont.FamilyFontName[0].GetLength(0) - 1];

                                    FontStyle fontStyle = FontStyle.Regular;
                                    if (FieldName.Contains("Bold")) fontStyle = FontStyle.Bold;
                                    if (FieldName.Contains("Italics")) fontStyle |= FontStyle.Italic;

                                    // AutoTextSize records whether the PDF asked for a fixed size
                                    // or for auto sizing (size zero); in the auto case the
                                    // starting size is half the box height, e.g. 9 points for an
                                    // 18-point box.
                                    if (tempField.FontSize > 0f)
                                    {
                                        Box.AutoTextSize = false;
                                        Box.Font = new System.Drawing.Font(fontFamily, tempField.FontSize, fontStyle);
                                    }
                                    else
                                    {
                                        Box.AutoTextSize = true;
                                        Box.Font = new System.Drawing.Font(fontFamily, (tempField.Box.Height / 2), fontStyle);
                                    }
                                }

                                // A missing border colour, or one whose RGB is exactly
                                // 255,255,255, removes the control's border; any other colour
                                // keeps the default border style.
                                if (tempField.BorderColor == null || (tempField.BorderColor.R == 255 && tempField.BorderColor.G == 255 && tempField.BorderColor.B == 255))
                                    Box.BorderStyle = BorderStyle.None;
                            }

                            // Both visible and visible-but-not-printed show the control on screen;
                            // any hidden flag hides it.
                            fieldControl.Visible = (tempField.Visibility == TextField.VISIBLE || tempField.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                            // The current value is read from AcroFields by name rather than from
                            // the rebuilt field's own text.
                            fieldControl.Text = TheAcroFields.GetField(FieldName);

                            // The text colour's ARGB value is carried across unchanged into the
                            // control's foreground colour.
                            if (tempField.TextColor != null) fieldControl.ForeColor = System.Drawing.Color.FromArgb(tempField.TextColor.ToArgb());

                            break;
                        }
                    case AcroFields.FIELD_TYPE_COMBO:
                        {
                            Count.ComboBoxCount++;
                            // Combo fields are rebuilt as TextField objects, which carry the
                            // choice list and font used below.
                            field = TheAcroFields.GetNewTextFieldFromField(FieldName);
                            fieldControl = new ComboBoxAdapter(FieldName, (TextField)field, TheAcroFields);
                            fieldControl.Visible = (field.Visibility == TextField.VISIBLE || field.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                            // Read-only choice fields are disabled, because WinForms combo and
                            // list boxes offer no read-only mode of their own.
                            if ((field.Options & TextField.READ_ONLY) != 0)
                            {
                                fieldControl.BackColor = Color.White;
                                fieldControl.Enabled = false;
                            }

                            ComboBoxAdapter ComboField = ((ComboBoxAdapter)fieldControl);

                            // DropDownList stops the user typing values that are not among the
                            // choices; setting Text later only picks a matching item.
                            ComboField.DropDownStyle = ComboBoxStyle.DropDownList;

                            // A border colour in the PDF gives the standard look; no border colour
                            // gives a flat control.
                            if (field.BorderColor != null)
                                ComboField.FlatStyle = FlatStyle.Standard;
                            else
                                ComboField.FlatStyle = FlatStyle.Flat;

                            if (field.TextColor != null) ComboField.ForeColor = System.Drawing.Color.FromArgb(field.TextColor.ToArgb());

                            if (field.Font != null)
                            {
                                string fontFamily = field.Font.PostscriptFontName;
                                // The untouched PostScript name is kept in Temp, so the style
                                // checks still see it after an extension font replaces fontFamily.
                                string Temp = fontFamily;

                                if (((TextField)field).ExtensionFont != null)
                                    fontFamily = ((TextField)field).ExtensionFont.FamilyFontName[0][((TextField)field).ExtensionFont.FamilyFontName[0].GetLength(0) - 1];

                                FontStyle fontStyle = FontStyle.Regular;
                                // Bold and italic come from the font's PostScript name here, e.g.
                                // a name containing "Bold" gives bold.
                                if (Temp.Contains("Bold")) fontStyle = FontStyle.Bold;
                                if (Temp.Contains("Italics")) fontStyle |= FontStyle.Italic;

                                if (field.FontSize <= 0)
                                    ComboField.Font = new System.Drawing.Font(fontFamily, field.Box.Height / 2, fontStyle);
                                else
                                    ComboField.Font = new System.Drawing.Font(fontFamily, ((TextField)field).FontSize, fontStyle);
                            }

                            //Show the values
                            if (((TextField)field).Choices != null)
                            {
                                // Choices are added before the value is set, so the stored value
                                // can match one of the items.
                                ComboField.Items.AddRange(((TextField)field).Choices);
                            }

                            ComboField.Text = TheAcroFields.GetField(FieldName);

                            break;
                        }
                    case AcroFields.FIELD_TYPE_LIST:
                        {
                            // List fields follow the combo path: the same rebuild call, disabling
                            // when read-only, and the same choice and font rules; only the border
                            // mapping differs.
                            Count.ListBoxCount++;
                            field = TheAcroFields.GetNewTextFieldFromField(FieldName);
                            fieldControl = new ListBoxAdapter(FieldName, (TextField)field, TheAcroFields);
                            fieldControl.Visible = (field.Visibility == TextField.VISIBLE || field.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                            if ((field.Options & TextField.READ_ONLY) != 0)
                            {
                                fieldControl.BackColor = Color.White;
                                fieldControl.Enabled = false;
                            }

                            ListBoxAdapter ListField = ((ListBoxAdapter)fieldControl);

                            //Show the values
                            if (((TextField)field).Choices != null)
                            {
                                ListField.Items.AddRange(((TextField)field).Choices);
                            }

                            // Any border colour gives a 3D border; no border colour removes it.
                            if (field.BorderColor != null)
                                ListField.BorderStyle = BorderStyle.Fixed3D;
                            else
                                ListField.BorderStyle = BorderStyle.None;

                            if (field.TextColor != null) ListField.ForeColor = System.Drawing.Color.FromArgb(field.TextColor.ToArgb());

                            if (field.Font != null)
                            {
                                string fontFamily = field.Font.PostscriptFontName;
                                string Temp = fontFamily;

                                if (((TextField)field).ExtensionFont != null)
                                    fontFamily = ((TextField)field).ExtensionFont.FamilyFontName[0][((TextField)field).ExtensionFont.FamilyFontName[0].GetLength(0) - 1];

                                FontStyle fontStyle = FontStyle.Regular;
                                if (Temp.Contains("Bold")) fontStyle = FontStyle.Bold;
                                if (Temp.Contains("Italics")) fontStyle |= FontStyle.Italic;

                                if (field.FontSize <= 0)
                                    ListField.Font = new System.Drawing.Font(fontFamily, field.Box.Height / 2, fontStyle);
                                else
                                    ListField.Font = new System.Drawing.Font(fontFamily, ((TextField)field).FontSize, fontStyle);
                            }

                            // Setting Text on a list box selects the item with that text when one
                            // exists; otherwise no item is selected.
                            ListField.Text = TheAcroFields.GetField(FieldName);

                            break;
                        }
                    case AcroFields.FIELD_TYPE_PUSHBUTTON:
                        {
                            Count.ButtonCount++;
                            // Push buttons carry a caption rather than a value, so their Text
                            // comes from the field's own text and not from GetField.
                            field = TheAcroFields.GetNewPushbuttonFromField(FieldName);
                            var pushbuttonfield = (PushbuttonField)field;
                            fieldControl = new ButtonAdapter(FieldName, (PushbuttonField)field, TheAcroFields);
                            fieldControl.Visible = (field.Visibility == TextField.VISIBLE || field.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                            if ((field.Options & TextField.READ_ONLY) != 0)
                            {
                                fieldControl.Enabled = false;
                            }
                            (fieldControl as ButtonAdapter).FlatStyle = FlatStyle.Standard;
                            fieldControl.Text = field.Text;


                            if (pushbuttonfield.Font != null)
                            {
                                string fontFamily = pushbuttonfield.Font.PostscriptFontName;
                                string Temp = fontFamily;
                                // A PostScript name such as "Arial,Bold" is cut at its first
                                // comma, giving "Arial" as the family, while the full name in Temp
                                // still drives the style checks.
                                if (Temp.Contains(","))
                                {
                                    fontFamily = fontFamily.Remove(fontFamily.IndexOf(","));
                                }

                                FontStyle fontStyle = FontStyle.Regular;
                                if (Temp.Contains("Bold")) fontStyle = FontStyle.Bold;
                                if (Temp.Contains("Italics")) fontStyle |= FontStyle.Italic;

                                if (field.FontSize <= 0)
                                    fieldControl.Font = new System.Drawing.Font(fontFamily, field.Box.Height / 2, fontStyle);
                                else
                                    fieldControl.Font = new System.Drawing.Font(fontFamily, field.FontSize, fontStyle);
                            }

                            if (field.TextColor != null) fieldControl.ForeColor = System.Drawing.Color.FromArgb(field.TextColor.ToArgb());

                            // Push buttons are the only type in this switch that copy the PDF
                            // background colour onto the control.
                            if (field.BackgroundColor != null) fieldControl.BackColor = System.Drawing.Color.FromArgb(field.BackgroundColor.ToArgb());

                            break;
                        }
                    case AcroFields.FIELD_TYPE_CHECKBOX:
                        {
                            Count.CheckBoxCount++;
                            // Check boxes are rebuilt as RadioCheckField so that Checked reflects
                            // the field's current state.
                            field = TheAcroFields.GetNewRadioCheckFieldFromField(FieldName);
                            fieldControl = new CheckBoxAdapter(FieldName, (RadioCheckField)field, TheAcroFields);
                            fieldControl.Visible = (field.Visibility == TextField.VISIBLE || field.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                            if ((field.Options & TextField.READ_ONLY) != 0)
                            {
                                fieldControl.Enabled = false;
                            }
                            // This Tag is replaced by the PdfFormFieldInfo stored once the field
                            // has been positioned after the switch.
                            fieldControl.Tag = fieldControl.Bounds;
                            ((CheckBoxAdapter)fieldControl).Checked = ((RadioCheckField)field).Checked;
                            break;
                        }
                    case AcroFields.FIELD_TYPE_RADIOBUTTON:
                        {
                            // A radio group is one field with several widgets, possibly on
                            // different pages; Widgets and Page are parallel lists read with the
                            // same index.
                            AcroFields.Item ButtonItem = (AcroFields.Item)fieldInfo.Value;
                            var standardControl = new List<Control>();
                            // Create a control for each widget of the radio button.
                            for (int index = 0; index < ButtonItem.Widgets.Count; index++)
                            {
                                // The radio counter counts widgets, not groups: a group of three
                                // options adds three.
                                Count.RadioButtonCount++;
                                // Each widget is rebuilt from its own dictionary and page, so its
                                // Checked value and Box belong to that option alone.
                                field = TheAcroFields.GetNewRadioCheckFieldFromField((PdfDictionary)ButtonItem.Widgets[index], (int)ButtonItem.Page[index]);
                                var tempField = (RadioCheckField)field;
                                fieldControl = new RadioButtonAdapter(FieldName, tempField, TheAcroFields);

                                fieldControl.Visible = (tempField.Visibility == TextField.VISIBLE || tempField.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                                if ((tempField.Options & TextField.READ_ONLY) != 0)
                                {
                                    fieldControl.Enabled = false;
                                }
                                ((RadioButtonAdapter)fieldControl).Checked = tempField.Checked;

                                var rectangle = tempField.Box;
                                // Each widget is placed against its own page's crop box, falling
                                // back to the page size, and rotated the same way as in the shared
                                // placement after the switch.
                                Rectangle widgetPageBox = Reader.GetBoxSize((int)ButtonItem.Page[index], "Crop");
                                if (widgetPageBox == null)
                                    widgetPageBox = Reader.GetPageSize((int)ButtonItem.Page[index]);

                                int rotation = Reader.GetPageRotation((int)ButtonItem.Page[index]);

                                // Rotate swaps the page box's width and height once per 90
                                // degrees: 90 and 270 give one and three swaps, turning a portrait
                                // box landscape, while 180 swaps twice and keeps the original
                                // shape.
                                while (rotation > 0)
                                {
                                    widgetPageBox = widgetPageBox.Rotate();
                                    rotation -= 90;
                                }
                                // Normalize makes the lower-left corner hold the smaller
                                // coordinates, so Top and Left in SetBox are the visible upper and
                                // left edges.
                                rectangle.Normalize();

                                var box = SetBox(rectangle, widgetPageBox);

                                fieldControl.AutoSize = false;
                                fieldControl.Location = new System.Drawing.Point((int)box.Left, (int)box.Top);
                                // Two pixels are added to the widget's height, and both sizes are
                                // truncated to whole pixels by the casts, so 12.8 becomes 12.
                                fieldControl.Size = new System.Drawing.Size((int)box.Width, (int)box.Height + 2);

                                // The absolute bounds are stored for now and replaced below once
                                // the button has been made relative to its panel.
                                fieldControl.Tag = fieldControl.Bounds;
                                standardControl.Add(fieldControl);
                            }

                            //Adding radio buttons to panel to fit its bounds to show that it is one button.
                            var fieldControlPanel = new System.Windows.Forms.Panel();

                            fieldControlPanel.Name = FieldName;

                            fieldControlPanel.BackColor = System.Drawing.Color.Transparent;
                            fieldControlPanel.AutoSize = true;

                            // The panel spans from the first widget's top-left corner to the last
                            // widget's bottom-right corner, so widgets are expected in order down
                            // or to the right. Example: options at (100,200) and (100,230), each
                            // 12 by 14, give a panel at (100,200) that is 12 wide and 244-200 = 44
                            // high.
                            var standardLocation = standardControl[0].Location;
                            var rect = standardControl[standardControl.Count - 1].Bounds;

                            fieldControlPanel.SetBounds(standardLocation.X, standardLocation.Y, rect.Right - standardLocation.X, rect.Bottom - standardLocation.Y);

                            var panelInfo = new PdfFormFieldInfo();
                            panelInfo.Bounds = fieldControlPanel.Bounds;

                            // The panel's Tag is a PdfFormFieldInfo holding its absolute bounds,
                            // like other loaded controls, while its buttons carry plain Rectangle
                            // bounds.
                            fieldControlPanel.Tag = panelInfo;
                            foreach (var button in standardControl)
                            {
                                var loc = button.Location;
                                // Subtracting the panel origin makes each option relative to the
                                // panel; in the example above the second option moves to (0,30).
                                button.Location = new System.Drawing.Point(loc.X - standardLocation.X, loc.Y - standardLocation.Y);
                                button.Tag = button.Bounds;
                                fieldControlPanel.Controls.Add(button);
                            }

                            // The whole panel goes on the first widget's page, and continue skips
                            // the shared placement below, which would otherwise resize the panel
                            // to the field's first widget.
                            fieldsList[(int)ButtonItem.Page[0]].Add(fieldControlPanel);
                            continue;
                        }

                    case AcroFields.FIELD_TYPE_SIGNATURE:
                        {
                            // Merged[0] is the first widget's merged dictionary; its V entry,
                            // resolved through any indirect reference, holds the signature value.
                            PdfDictionary signDict = (PdfDictionary)((AcroFields.Item)fieldInfo.Value).Merged[0];

                            PdfDictionary sigDic = PdfReader.GetPdfObject(signDict.Get(PdfName.V)) as PdfDictionary;

                            //Filled
                            if (sigDic != null)
                            {
                                Count.FilledSignatureCount++;
                                fieldControl = new SignatureAdapter(FieldName, new FilledSignatureField(), TheAcroFields);
                                var filledSigControl = fieldControl as SignatureAdapter;
                                filledSigControl.StatusImage = Resources.question_mark_32x32;
                            }
                            //Not filled
                            else
                            {
                                Count.EmptySignatureCount++;
                                fieldControl = new SignatureAdapter(FieldName, new EmptySignatureField(), TheAcroFields);
                            }

                            // Signature adapters get the field name, a transparent background and
                            // a hand cursor here; their size and position come from the shared
                            // code below.
                            fieldControl.Name = FieldName;
                            fieldControl.BackColor = System.Drawing.Color.Transparent;
                            fieldControl.Cursor = Cursors.Hand;

                            break;
                        }

                    default: break;
                }

                // Every type except radio groups reaches this point; fields that produced no
                // control are skipped.
                if (fieldControl == null) continue;

                // GetFieldPositions gives five numbers per widget: page, then lower-left x and y,
                // then upper-right x and y. Only the first widget is used, and a field with no
                // position is skipped.
                float[] position = TheAcroFields.GetFieldPositions(FieldName);

                if (position == null || position.Length < 5)
                    continue;

                // The Rectangle takes lower-left x and y, then upper-right x and y, so the
                // Normalize below fixes boxes whose corners are stored swapped.
                Rectangle fieldBox = new Rectangle(position[1], position[2], position[3], position[4]);
                // The crop box is the visible area of the page; pages without one fall back to the
                // page size.
                Rectangle pageBox = Reader.GetBoxSize((int)position[0], "Crop");

                if (pageBox == null)
                    pageBox = Reader.GetPageSize((int)position[0]);

                int pageRotation = Reader.GetPageRotation((int)position[0]);

                while (pageRotation > 0)
                {
                    pageBox = pageBox.Rotate();
                    pageRotation -= 90;
                }

                fieldBox.Normalize();
                var info = new PdfFormFieldInfo();
                info.Bounds = SetBox(fieldBox, pageBox);
                // The control's font size at this point, taken from the PDF or left at the control
                // default, is kept beside the bounds.
                info.FontSize = fieldControl.Font.Size;

                // AutoSize is turned off first, so setting Size is not undone by the control
                // sizing itself to its content.
                fieldControl.AutoSize = false;
                fieldControl.Location = new System.Drawing.Point((int)info.Bounds.Left, (int)info.Bounds.Top);
                fieldControl.Size = new System.Drawing.Size((int)info.Bounds.Width, (int)info.Bounds.Height);


                // Tag keeps the PdfFormFieldInfo with the unrounded float bounds, while Location
                // and Size hold the truncated whole-pixel values.
                fieldControl.Tag = info;

                // The control goes on the page of its first widget, whose list already exists from
                // the pre-filled dictionary.
                fieldsList[(int)position[0]].Add(fieldControl);
            }

            return fieldsList;
        }

        /// <summary>
        /// Reads the form fields of the original PDF file.
        /// </summary>
        /// <param name="Reader"><see cref="PdfReader"/> that contains original file.</param>
        /// <returns>The list of loaded form fields</returns>
        public static List<FormField> GetFormFields(PdfReader Reader)
        {
            // Builds FormField models instead of controls. It follows the same type switch and
            // placement rules as LoadFormFields, so the models can be used without creating
            // WinForms controls.
            List<FormField> fieldsList = new List<FormField>();

            AcroFields TheAcroFields = Reader.AcroFields;

            foreach (KeyValuePair<string, AcroFields.Item> fieldInfo in TheAcroFields.Fields)
            {
                BaseField field = null;
                FormField tempField = null;

                string FieldName = (string)fieldInfo.Key;

                int fildType = TheAcroFields.GetFieldType(FieldName);

                switch (fildType)
                {
                    case AcroFields.FIELD_TYPE_TEXT:
                        {
                            field = TheAcroFields.GetNewTextFieldFromField(FieldName);
                            // Text, combo, list and check box fields whose rebuild returns null
                            // leave tempField null and are dropped after the switch.
                            if (field == null) break;

                            tempField = new ExtendedFormField();
                            tempField.Type = FildType.TextBox;

                            // For text fields, the password option and the maximum length are
                            // copied onto the model.
                            if ((field.Options & TextField.PASSWORD) != 0)
                            {
                                ((ExtendedFormField)tempField).IsPassword = true;
                            }

                            ((ExtendedFormField)tempField).MaxLength = field.MaxCharacterLength;

                            break;
                        }
                    case AcroFields.FIELD_TYPE_COMBO:
                        {
                            field = TheAcroFields.GetNewTextFieldFromField(FieldName);
                            if (field == null) break;
                            tempField = new ExtendedFormField();
                            tempField.Type = FildType.ComboBox;

                            if (((TextField)field).Choices != null)
                            {
                                ((ExtendedFormField)tempField).Choices = ((TextField)field).Choices;
                            }
                            break;
                        }
                    case AcroFields.FIELD_TYPE_LIST:
                        {
                            field = TheAcroFields.GetNewTextFieldFromField(FieldName);
                            if (field == null) break;
                            tempField = new ExtendedFormField();
                            tempField.Type = FildType.ListBox;

                            if (((TextField)field).Choices != null)
                            {
                                ((ExtendedFormField)tempField).Choices = ((TextField)field).Choices;
                            }
                            break;
                        }
                    case AcroFields.FIELD_TYPE_CHECKBOX:
                        {
                            field = TheAcroFields.GetNewRadioCheckFieldFromField(FieldName);
                            if (field == null) break;

                            tempField = new CheckTypeField();
                            tempField.Type = FildType.CheckBox;

                            // This "true" or "false" value is later replaced by the field's stored
                            // value read through GetField.
                            tempField.Value = ((RadioCheckField)field).Checked ? "true" : "false";
                            break;
                        }
                    case AcroFields.FIELD_TYPE_RADIOBUTTON:
                        {
                            // Each widget becomes its own CheckTypeField whose GroupName is the
                            // group's field name, so callers can regroup the options by that name.
                            AcroFields.Item ButtonItem = (AcroFields.Item)fieldInfo.Value;

                            // Create a form field for each widget of the radio button.
                            for (int index = 0; index < ButtonItem.Widgets.Count; index++)
                            {
                                field = TheAcroFields.GetNewRadioCheckFieldFromField((PdfDictionary)ButtonItem.Widgets[index], (int)ButtonItem.Page[index]);

                                tempField = new CheckTypeField();

                                // Radio entries set visibility, read-only and value here, because
                                // continue skips the shared tail that does this for every other
                                // type.
                                tempField.Visible = (field.Visibility == TextField.VISIBLE || field.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                                if ((field.Options & TextField.READ_ONLY) != 0)
                                {
                                    tempField.ReadOnly = true;
                                }

                                tempField.Value = ((RadioCheckField)field).Checked ? "true" : "false";

                                var rectangle = field.Box;
                                Rectangle widgetPageBox = Reader.GetBoxSize((int)ButtonItem.Page[index], "Crop");
                                if (widgetPageBox == null)
                                    widgetPageBox = Reader.GetPageSize((int)ButtonItem.Page[index]);

                                int widgetRotation = Reader.GetPageRotation((int)ButtonItem.Page[index]);

                                while (widgetRotation > 0)
                                {
                                    widgetPageBox = widgetPageBox.Rotate();
                                    widgetRotation -= 90;
                                }

                                rectangle.Normalize();

                                var box = SetBox(rectangle, widgetPageBox);

                                tempField.Location = new System.Drawing.Point((int)box.Left, (int)box.Top);
                                // As in LoadFormFields, two pixels are added to the height of each
                                // option.
                                tempField.Size = new System.Drawing.Size((int)box.Width, (int)box.Height + 2);
                                ((CheckTypeField)tempField).GroupName = FieldName;
                                // Name is the name the rebuilt field reports for this widget,
                                // while GroupName is the dictionary key of the whole group.
                                tempField.Name = ((RadioCheckField)field).FieldName;
                                tempField.Type = FildType.RadioBox;

                                fieldsList.Add(tempField);
                            }

                            continue;
                        }
                    default: break;
                }

                // Types that no case handles, such as push buttons and signatures, arrive here
                // with tempField null and are dropped.
                if (field == null || tempField == null) continue;

                if ((field.Options & TextField.READ_ONLY) != 0)
                {
                    tempField.ReadOnly = true;
                }

                // Alignment is stored as the text "Center", "Right" or "Left", with any other
                // value mapped to "Left".
                switch (field.Alignment)
                {
                    case PdfContentByte.ALIGN_CENTER:
                        tempField.Alignment = "Center";
                        break;
                    case PdfContentByte.ALIGN_RIGHT:
                        tempField.Alignment = "Right";
                        break;
                    case PdfContentByte.ALIGN_LEFT:
                    default:
                        tempField.Alignment = "Left";
                        break;
                }

                // Only ExtendedFormField models carry a font and text colour, so check box models
                // skip both; the style again comes from the field name, and a size of zero gives
                // half the box height.
                if (field.Font != null && tempField is ExtendedFormField)
                {
                    string fontFamily = field.Font.PostscriptFontName;

                    FontStyle fontStyle = FontStyle.Regular;
                    if (FieldName.Contains("Bold")) fontStyle = FontStyle.Bold;
                    if (FieldName.Contains("Italics")) fontStyle |= FontStyle.Italic;

                    if (field.FontSize > 0f)
                        ((ExtendedFormField)tempField).Font = new System.Drawing.Font(fontFamily, field.FontSize, fontStyle);
                    else
                        ((ExtendedFormField)tempField).Font = new System.Drawing.Font(fontFamily, (field.Box.Height / 2), fontStyle);
                }

                if (field.TextColor != null && tempField is ExtendedFormField) ((ExtendedFormField)tempField).ForeColor = System.Drawing.Color.FromArgb(field.TextColor.ToArgb());

                tempField.Name = FieldName;
                tempField.Visible = (field.Visibility == TextField.VISIBLE || field.Visibility == TextField.VISIBLE_BUT_DOES_NOT_PRINT);
                // The stored value read by name replaces any value set in the switch, including
                // the check box's "true" or "false".
                tempField.Value = TheAcroFields.GetField(FieldName);

                // Placement uses the first widget only, as in LoadFormFields; a field without a
                // position is dropped even though all its properties have been set.
                float[] position = TheAcroFields.GetFieldPositions(FieldName);

                if (position == null || position.Length < 5)
                    continue;

                Rectangle fieldBox = new Rectangle(position[1], position[2], position[3], position[4]);
                Rectangle pageBox = Reader.GetBoxSize((int)position[0], "Crop");
                if (pageBox == null)
                    pageBox = Reader.GetPageSize((int)position[0]);

                int rotation = Reader.GetPageRotation((int)position[0]);

                while (rotation > 0)
                {
                    pageBox = pageBox.Rotate();
                    rotation -= 90;
                }

                fieldBox.Normalize();
                var info = new PdfFormFieldInfo();
                info.Bounds = SetBox(fieldBox, pageBox);

                // Unlike LoadFormFields, no PdfFormFieldInfo is kept; the float bounds are
                // truncated into Location and Size.
                tempField.Location = new System.Drawing.Point((int)info.Bounds.Left, (int)info.Bounds.Top);
                tempField.Size = new System.Drawing.Size((int)info.Bounds.Width, (int)info.Bounds.Height);

                fieldsList.Add(tempField);
            }
            return fieldsList;
        }

        /// <summary>
        /// Sets the specified form fields values in pdf file copy.
        /// </summary>
        /// <param name="tempStamper"><see cref="PdfStamper"/> that contains the PDF document to place the files inside.</param>
        /// <param name="fieldsList">The form fields list by page numbers.</param>
        public static void SaveFormFields(PdfStamper tempStamper, Dictionary<int, List<Control>> fieldsList)
        {
            // Values are written by control name, so each control's Name must equal the full field
            // name it was loaded from; the type checks below decide how each value is read.
            AcroFields TheAcroFields = tempStamper.AcroFields;

            foreach (KeyValuePair<int, List<Control>> Page in fieldsList)
            {
                foreach (Control Field in Page.Value)
                {
                    // A checked box is set to the second appearance state and an unchecked one to
                    // "Off", so the field must list at least two states with its on-state at index
                    // 1.
                    if (Field is CheckBoxAdapter)
                    {
                        CheckBoxAdapter Check = (CheckBoxAdapter)Field;
                        string[] temp = TheAcroFields.GetAppearanceStates(Field.Name);
                        TheAcroFields.SetField(Field.Name, Check.Checked ? temp[1] : "Off");
                    }
                    else if (Field is Panel)
                    {
                        // Any panel is treated as a radio group; every child must be a
                        // RadioButtonAdapter or the cast throws.
                        Panel RadioGroup = (Panel)Field;

                        bool Selected = false;

                        int Location = 0;
                        // Location ends as the index of the first checked option; when none is
                        // checked it equals the number of options and Selected stays false.
                        // Example: three options with the second checked give Location 1.
                        foreach (Control RadioBox in RadioGroup.Controls)
                        {
                            RadioButtonAdapter B = (RadioButtonAdapter)RadioBox;
                            if (B.Checked)
                            {
                                Selected = true;
                                break;
                            }
                            Location++;
                        }

                        string[] temp = TheAcroFields.GetAppearanceStates(Field.Name);
                        bool On = false;
                        int ButtonNumber = 0;
                        // The appearance states are searched for one named by that index, as
                        // AddRadioKid names them "0", "1", ...; ButtonNumber ends as its position
                        // in the state array.
                        foreach (string Btemp in temp)
                        {
                            if (Location.ToString() == Btemp)
                            {
                                On = true;
                                break;
                            }
                            ButtonNumber++;
                        }

                        // With no option selected the field is set to "Off". When a state with the
                        // index name exists it is used; otherwise the first state in the list is
                        // chosen, whichever option was picked.
                        if (On)
                            TheAcroFields.SetField(Field.Name, Selected ? temp[ButtonNumber] : "Off");
                        else
                            TheAcroFields.SetField(Field.Name, Selected ? temp[0] : "Off");
                    }
                    else if (Field is ListBoxAdapter)
                    {
                        ListBoxAdapter ListField = (ListBoxAdapter)Field;
                        // List and combo values are written only when an item is selected, so an
                        // empty selection leaves the stored value as it was; the selected item
                        // must be a string for the cast to succeed.
                        if (ListField.SelectedItem != null)
                            TheAcroFields.SetField(Field.Name, (string)ListField.SelectedItem);
                    }
                    else if (Field is TextBoxAdapter || Field is PdfFieldLabel)
                    {
                        // Text boxes and PdfFieldLabel controls write their Text directly;
                        // controls that match none of these types are left as they are in the
                        // document.
                        TheAcroFields.SetField(Field.Name, Field.Text);
                    }
                    else if (Field is ComboBoxAdapter)
                    {
                        ComboBoxAdapter ComboField = (ComboBoxAdapter)Field;
                        if (ComboField.SelectedItem != null)
                            TheAcroFields.SetField(Field.Name, (string)ComboField.SelectedItem);
                    }
                }
            }
        }


        /// <summary>
        /// Gets all form fields in pdf file
        /// </summary>
        /// <param name="Reader"><see cref="PdfReader"/> that contains the PDF document with the files ready to export</param>
        /// <returns>All form fields in pdf file.</returns>
        public static Hashtable GetAllFormFields(PdfReader Reader)
        {
            // Hands the reader straight to AcroFields.GetFormFields and returns its Hashtable;
            // SubmitForm calls this before exporting and ignores the result.
            return AcroFields.GetFormFields(Reader);
        }

        /// <summary>
        /// Submits pdf form
        /// </summary>
        /// <param name="Path">The path that contains the virtual file</param>
        /// <param name="policy"><see cref="PDFSnSPolicy"/> that contains submit configuration.</param>
        public static void SubmitForm(string Path, PDFSnSPolicy policy)
        {
            // Each configured action is handled in turn, so a policy with two submit actions
            // uploads twice.
            foreach (FormFieldAction action in policy.FieldActions)
            {
                // SUBMIT_PDF sends the file at Path unchanged; the other listed flags send an FDF
                // export of the fields instead, and any remaining flag does nothing.
                if (action.ActionFlags == ActionFlags.SUBMIT_PDF)
                {
                    policy.Logger.Debug("Send Submit POST Request to " + action.URI);

                    WebRequestHelper.UploadFile(Path, action.URI, policy.Connection, policy.Logger);
                }
                else if (action.ActionFlags == ActionFlags.None || action.ActionFlags == ActionFlags.SUBMIT_XFDF || action.ActionFlags == ActionFlags.Get_Method || action.ActionFlags == ActionFlags.Post)
                {
                    // A fresh reader is opened for each action and closed in the finally block
                    // whether the export succeeds or fails.
                    PdfReader Reader = new PdfReader(new RandomAccessFileOrArray(Path), null);
                    GetAllFormFields(Reader);

                    // GetTempPath ends with a separator, so plain concatenation works: a document
                    // named form.pdf gives form.fdf in the temp folder.
                    string FilePath = System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(Path) + ".fdf";
                    FdfWriter writer = new FdfWriter();

                    try
                    {
                        // ExportAsFdf fills the writer with every field value in the document.
                        Reader.AcroFields.ExportAsFdf(writer);

                        // When the action names fields, a second writer receives only those, each
                        // copied by name from the full export; a null list keeps every field.
                        if (action.Fields != null)
                        {
                            FdfWriter sendWriter = new FdfWriter();
                            foreach (PdfString Field in action.Fields)
                            {
                                sendWriter.SetFieldAsString(Field.ToString(), writer.GetField(Field.ToString()));
                            }

                            writer = sendWriter;
                        }

                        policy.Logger.Debug("Send Submit POST Request to " + action.URI);
                        // The using block closes the file before the upload, so the upload reads a
                        // complete FDF.
                        using (FileStream stream = new FileStream(FilePath, FileMode.Create))
                            writer.WriteTo(stream);

                        WebRequestHelper.UploadFile(FilePath, action.URI, policy.Connection, policy.Logger);

                        // The temporary file is deleted after a successful upload, and delete
                        // failures are swallowed so they cannot fail the submit; if the upload
                        // throws, the file stays behind.
                        try { System.IO.File.Delete(FilePath); }
                        catch { }
                    }
                    catch (Exception ex)
                    {
                        // The caught exception is thrown on to the caller after the finally block
                        // closes the reader.
                        throw ex;
                    }

                    finally
                    {
                        Reader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Submits pdf form.
        /// </summary>
        /// <param name="Path">The content of the pdf file.</param>
        /// <param name="policy"><see cref="PDFSnSPolicy"/> that contains submit configuration.</param>
        public static void SubmitForm(byte[] Path, PDFSnSPolicy policy)
        {
            // Follows the same flow as the path overload, but starts from the document's bytes
            // instead of a file.
            foreach (FormFieldAction action in policy.FieldActions)
            {
                if (action.ActionFlags == ActionFlags.SUBMIT_PDF)
                {
                    policy.Logger.Debug("Send Submit POST Request to " + action.URI);

                    // SUBMIT_PDF uploads the bytes directly with UploadData, so no file is written
                    // for this flag.
                    WebRequestHelper.UploadData(Path, action.URI, policy.Connection, policy.Logger);
                }
                else if (action.ActionFlags == ActionFlags.None || action.ActionFlags == ActionFlags.SUBMIT_XFDF || action.ActionFlags == ActionFlags.Get_Method || action.ActionFlags == ActionFlags.Post)
                {
                    PdfReader Reader = new PdfReader(Path);
                    GetAllFormFields(Reader);

                    // The FDF goes to one fixed file name in the temp folder, the same for every
                    // call of this overload.
                    string FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bigPost.bin");
                    FdfWriter writer = new FdfWriter();
                    try
                    {
                        Reader.AcroFields.ExportAsFdf(writer);

                        if (action.Fields != null)
                        {
                            FdfWriter sendWriter = new FdfWriter();
                            foreach (PdfString Field in action.Fields)
                            {
                                sendWriter.SetFieldAsString(Field.ToString(), writer.GetField(Field.ToString()));
                            }

                            writer = sendWriter;
                        }

                        policy.Logger.Debug("Send Submit POST Request to " + action.URI);
                        using (FileStream stream = new FileStream(FilePath, FileMode.Create))
                            writer.WriteTo(stream);

                        WebRequestHelper.UploadFile(FilePath, action.URI, policy.Connection, policy.Logger);

                        try { System.IO.File.Delete(FilePath); }
                        catch { }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }

                    finally
                    {
                        Reader.Close();
                    }
                }
            }
        }

        #region Add

        /// <summary>
        /// Adds the specified text fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file directory.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="textFields">The <see cref="TextField"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddTextFields(string filePath, PDFCredentials credentials, List<TextBoxAdapter> textFields, bool AddFont)
        {
            // Reads the whole file, lets the in-memory overload rewrite the bytes and writes them
            // back over the same path; if the overload throws, the file stays untouched.
            byte[] tempFile = File.ReadAllBytes(filePath);
            AddTextFields(ref tempFile, credentials, textFields, AddFont);
            File.WriteAllBytes(filePath, tempFile);
        }

        /// <summary>
        /// Adds the specified text fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file content; replaced by the changed document.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="textFields">The <see cref="TextField"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddTextFields(ref byte[] filePath, PDFCredentials credentials, List<TextBoxAdapter> textFields, bool AddFont)
        {
            // A null or empty list returns at once and leaves the bytes as they are.
            if (textFields == null || textFields.Count <= 0) return;

            PdfReader reader = null;
            // A null credential opens the document without a password, and PasswordCredentials
            // opens it with the owner password encoded as ASCII bytes.
            if (credentials == null)
                reader = new PdfReader(filePath);

            if (credentials is PasswordCredentials)
            {
                PasswordCredentials Credentials = (PasswordCredentials)credentials;

                reader = new PdfReader(filePath, Encoding.ASCII.GetBytes(Credentials.OwnerPassword));
            }

            // The stamper writes the new document into this stream, which is read back into the
            // ref parameter after the stamper closes.
            MemoryStream memoryStream = new MemoryStream();

            try
            {
                // The true flag opens the stamper in append mode, so the new fields are written as
                // an incremental update after the original bytes; '\0' keeps the document's PDF
                // version.
                PdfStamper TheStamper = new PdfStamper(reader, memoryStream, '\0', true);
                foreach (TextBoxAdapter TextFld in textFields)
                {
                    // The page box is prepared as in LoadFormFields, crop box or page size,
                    // rotated per 90 degrees and then normalized, so bounds converted back land
                    // where the control was shown.
                    Rectangle pageBox = reader.GetBoxSize(TextFld.PageNumber, "Crop");
                    if (pageBox == null)
                        pageBox = reader.GetPageSize(TextFld.PageNumber);

                    int rotation = reader.GetPageRotation(TextFld.PageNumber);

                    while (rotation > 0)
                    {
                        pageBox = pageBox.Rotate();
                        rotation -= 90;
                    }
                    pageBox.Normalize();
                    // SetBox prefers the rectangle held in the control's Tag over its current
                    // bounds.
                    Rectangle Boundary = SetBox(TextFld, pageBox);

                    TextField NewField = new TextField(TheStamper.Writer, Boundary, TextFld.Name);
                    // Every added text field is multiline with a one-point white border, whatever
                    // the control's own settings are.
                    NewField.BorderColor = new iTextSharp.text.BaseColor(System.Drawing.Color.White);
                    NewField.Options |= TextField.MULTILINE;
                    NewField.BorderWidth = 1;
                    NewField.Text = TextFld.Text;
                    if (TextFld.ReadOnly)
                        NewField.Options |= TextField.READ_ONLY;
                    if (TextFld.Required)
                        NewField.Options |= TextField.REQUIRED;

                    // Unlike loading, where unknown values become left, unknown alignments default
                    // to centre here.
                    switch (TextFld.TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                            break;
                        case HorizontalAlignment.Left:
                            NewField.Alignment = PdfContentByte.ALIGN_LEFT;
                            break;
                        case HorizontalAlignment.Right:
                            NewField.Alignment = PdfContentByte.ALIGN_RIGHT;
                            break;
                        default:
                            NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                            break;

                    }

                    // The base font comes from PdfHelpers.GetBaseFont, which is given the reader,
                    // the control's font, the AddFont flag and the field text; the control's point
                    // size then becomes the PDF font size.
                    NewField.Font = PdfHelpers.GetBaseFont(reader, TextFld.Font, AddFont, NewField.Text);
                    NewField.FontSize = TextFld.Font.Size;
                    NewField.TextColor = new iTextSharp.text.BaseColor(TextFld.ForeColor);
                    // GetTextField builds the field with its appearance, and the annotation is
                    // placed on the page given by the control's PageNumber.
                    TheStamper.AddAnnotation(NewField.GetTextField(), TextFld.PageNumber);
                }

                // Closing the stamper writes the finished document into the memory stream, so
                // ToArray must come after it or the bytes would be incomplete.
                TheStamper.Close();

                filePath = memoryStream.ToArray();
                memoryStream.Close();
                // The reader is closed only on success; the finally block only disposes the
                // stream.
                reader.Close();
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Adds the specified button fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file directory.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="buttonsList">The <see cref="ButtonAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddButtonFields(string filePath, PDFCredentials credentials, List<ButtonAdapter> buttonsList, bool AddFont)
        {
            // Same file wrapper as for text fields: read the bytes, rewrite them in memory, write
            // them back.
            byte[] tempFile = File.ReadAllBytes(filePath);
            AddButtonFields(ref tempFile, credentials, buttonsList, AddFont);
            File.WriteAllBytes(filePath, tempFile);
        }

        /// <summary>
        /// Adds the specified button fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file content; replaced by the changed document.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="buttonsList">The <see cref="ButtonAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddButtonFields(ref byte[] filePath, PDFCredentials credentials, List<ButtonAdapter> buttonsList, bool AddFont)
        {
            if (buttonsList == null || buttonsList.Count <= 0) return;

            PdfReader reader = null;
            if (credentials == null)
                reader = new PdfReader(filePath);

            if (credentials is PasswordCredentials)
            {
                PasswordCredentials Credentials = (PasswordCredentials)credentials;

                reader = new PdfReader(filePath, Encoding.ASCII.GetBytes(Credentials.OwnerPassword));
            }

            MemoryStream memoryStream = new MemoryStream();

            try
            {
                PdfStamper TheStamper = new PdfStamper(reader, memoryStream, '\0', true);
                foreach (ButtonAdapter buttonField in buttonsList)
                {
                    Rectangle pageBox = reader.GetBoxSize(buttonField.PageNumber, "Crop");
                    if (pageBox == null)
                        pageBox = reader.GetPageSize(buttonField.PageNumber);

                    int rotation = reader.GetPageRotation(buttonField.PageNumber);

                    while (rotation > 0)
                    {
                        pageBox = pageBox.Rotate();
                        rotation -= 90;
                    }
                    pageBox.Normalize();
                    Rectangle Boundary = SetBox(buttonField, pageBox);

                    // Added buttons get a solid one-point border and a light grey background; the
                    // caption, text colour, tooltip, read-only and print visibility, alignment,
                    // action and font come from the control.
                    PushbuttonField NewField = new PushbuttonField(TheStamper.Writer, Boundary, buttonField.Name);
                    NewField.BorderWidth = 1;
                    NewField.Text = buttonField.Text;
                    NewField.BackgroundColor = new iTextSharp.text.BaseColor(System.Drawing.Color.LightGray);
                    NewField.BorderStyle = PdfBorderDictionary.STYLE_SOLID;
                    NewField.TextColor = new iTextSharp.text.BaseColor(buttonField.ForeColor);

                    NewField.UserName = buttonField.Tooltip;

                    // Read-only sets Options to that flag alone rather than adding it to other
                    // options.
                    if (buttonField.ReadOnly)
                        NewField.Options = TextField.READ_ONLY;
                    // Visible-but-not-print shows the button on screen but leaves it out when
                    // printing.
                    if (buttonField.VisibleButNotPrint)
                        NewField.Visibility = TextField.VISIBLE_BUT_DOES_NOT_PRINT;

                    var textAlign = buttonField.TextAlign;
                    // Middle-row positions map to horizontal alignment and top or bottom centre to
                    // iTextSharp's vertical constants; every other ContentAlignment becomes
                    // centre.
                    switch (textAlign)
                    {
                        case ContentAlignment.MiddleCenter:
                            NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                            break;
                        case ContentAlignment.MiddleLeft:
                            NewField.Alignment = PdfContentByte.ALIGN_LEFT;
                            break;
                        case ContentAlignment.MiddleRight:
                            NewField.Alignment = PdfContentByte.ALIGN_RIGHT;
                            break;
                        case ContentAlignment.TopCenter:
                            NewField.Alignment = Element.ALIGN_TOP;
                            break;
                        case ContentAlignment.BottomCenter:
                            NewField.Alignment = Element.ALIGN_BOTTOM;
                            break;
                        default:
                            NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                            break;

                    }

                    var actions = buttonField.Actions;
                    // Only the first action becomes a PDF action. An XFDF action submits the
                    // listed field names, or every field when its list is null; any other flag
                    // makes the button submit the whole PDF.
                    if (actions != null && actions.Count > 0)
                    {
                        if (actions[0].ActionFlags == ActionFlags.SUBMIT_XFDF)
                        {
                            // No field list submits every field.
                            var fields = actions[0].Fields == null ? null : new object[actions[0].Fields.Count];
                            for (int fieldIndex = 0; fields != null && fieldIndex < fields.Length; fieldIndex++)
                            {
                                // Each listed name is turned into a plain string for
                                // CreateSubmitForm.
                                fields[fieldIndex] = actions[0].Fields[fieldIndex].ToString();
                            }
                            NewField.Action = PdfAction.CreateSubmitForm(actions[0].URI, fields, PdfAction.SUBMIT_XFDF);
                        }
                        else
                            NewField.Action = PdfAction.CreateSubmitForm(actions[0].URI, null, PdfAction.SUBMIT_PDF);
                    }


                    NewField.Font = PdfHelpers.GetBaseFont(reader, buttonField.Font, AddFont, NewField.Text);
                    NewField.FontSize = buttonField.Font.Size;

                    // The push button's field, with the entries of the built button, is stamped on
                    // the control's page.
                    TheStamper.AddAnnotation(NewField.Field.WithEntriesOf(NewField), buttonField.PageNumber);
                }
                TheStamper.Close();

                filePath = memoryStream.ToArray();
                memoryStream.Close();
                reader.Close();
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Adds the specified check box fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file directory.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="checkBoxList">The <see cref="CheckBoxAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddCheckBoxFields(string filePath, PDFCredentials credentials, List<CheckBoxAdapter> checkBoxList, bool AddFont)
        {
            // Same file wrapper as the other Add methods: read, rewrite in memory, write back.
            byte[] tempFile = File.ReadAllBytes(filePath);
            AddCheckBoxFields(ref tempFile, credentials, checkBoxList, AddFont);
            File.WriteAllBytes(filePath, tempFile);
        }

        /// <summary>
        /// Adds the specified check box fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file content; replaced by the changed document.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="checkBoxList">The <see cref="CheckBoxAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddCheckBoxFields(ref byte[] filePath, PDFCredentials credentials, List<CheckBoxAdapter> checkBoxList, bool AddFont)
        {
            if (checkBoxList == null || checkBoxList.Count <= 0) return;

            PdfReader reader = null;
            if (credentials == null)
                reader = new PdfReader(filePath);

            if (credentials is PasswordCredentials)
            {
                PasswordCredentials Credentials = (PasswordCredentials)credentials;

                reader = new PdfReader(filePath, Encoding.ASCII.GetBytes(Credentials.OwnerPassword));
            }

            MemoryStream memoryStream = new MemoryStream();

            try
            {
                PdfStamper TheStamper = new PdfStamper(reader, memoryStream, '\0', true);

                foreach (CheckBoxAdapter checkBoxField in checkBoxList)
                {
                    Rectangle pageBox = reader.GetBoxSize(checkBoxField.PageNumber, "Crop");
                    if (pageBox == null)
                        pageBox = reader.GetPageSize(checkBoxField.PageNumber);

                    int rotation = reader.GetPageRotation(checkBoxField.PageNumber);

                    while (rotation > 0)
                    {
                        pageBox = pageBox.Rotate();
                        rotation -= 90;
                    }
                    pageBox.Normalize();
                    Rectangle Box = SetBox(checkBoxField, pageBox);

                    // The export value names the on-state, and a control without one uses "On".
                    // Example: an ExportValue of "Yes" makes the field store "Yes" when it is
                    // checked.
                    RadioCheckField NewField = new RadioCheckField(TheStamper.Writer, Box, checkBoxField.Name, checkBoxField.ExportValue != null ? checkBoxField.ExportValue : "On");
                    NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                    NewField.BackgroundColor = new iTextSharp.text.BaseColor(Color.White);
                    NewField.BorderColor = new iTextSharp.text.BaseColor(Color.Black);
                    NewField.BorderStyle = PdfBorderDictionary.STYLE_SOLID;
                    NewField.BorderWidth = 1;
                    NewField.Checked = checkBoxField.Checked;
                    // TYPE_CHECK draws a check mark inside the white box with its solid black
                    // one-point border.
                    NewField.CheckType = RadioCheckField.TYPE_CHECK;
                    NewField.UserName = checkBoxField.Tooltip;
                    // The control's ByDefaultCheck setting is passed to the field as it stands.
                    NewField.ByDefaultCheck = checkBoxField.ByDefaultCheck;
                    if (checkBoxField.ReadOnly)
                        NewField.Options |= TextField.READ_ONLY;
                    if (checkBoxField.Required)
                        NewField.Options |= TextField.REQUIRED;

                    // The check field, with the entries of the built field, is stamped on the
                    // control's page.
                    TheStamper.AddAnnotation(NewField.CheckField.WithEntriesOf(NewField), checkBoxField.PageNumber);
                }
                TheStamper.Close();

                filePath = memoryStream.ToArray();
                memoryStream.Close();
                reader.Close();
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Adds the specified radio button group field to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file directory.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="radioGroup">The <see cref="RadioButtonAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddRadioButtonFields(string filePath, PDFCredentials credentials, List<RadioButtonAdapter> radioGroup, bool AddFont)
        {
            // Same file wrapper as the other Add methods: read, rewrite in memory, write back.
            byte[] tempFile = File.ReadAllBytes(filePath);
            AddRadioButtonFields(ref tempFile, credentials, radioGroup, AddFont);
            File.WriteAllBytes(filePath, tempFile);
        }

        /// <summary>
        /// Adds the specified radio button group field to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file content; replaced by the changed document.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="radioGroup">The <see cref="RadioButtonAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddRadioButtonFields(ref byte[] filePath, PDFCredentials credentials, List<RadioButtonAdapter> radioGroup, bool AddFont)
        {
            if (radioGroup == null || radioGroup.Count <= 0) return;

            PdfReader reader = null;
            if (credentials == null)
                reader = new PdfReader(filePath);

            if (credentials is PasswordCredentials)
            {
                PasswordCredentials Credentials = (PasswordCredentials)credentials;

                reader = new PdfReader(filePath, Encoding.ASCII.GetBytes(Credentials.OwnerPassword));
            }

            MemoryStream memoryStream = new MemoryStream();

            try
            {
                PdfStamper TheStamper = new PdfStamper(reader, memoryStream, '\0', true);

                // An index loop is used because grouped buttons are removed from radioGroup while
                // it runs; each outer pass makes one radio field from radioGroup[i] and every
                // later button sharing its non-empty GroupName.
                for (int i = 0; i < radioGroup.Count; i++)
                {
                    RadioButtonAdapter ButtonField = radioGroup[i];

                    Rectangle pageBox = reader.GetBoxSize(ButtonField.PageNumber, "Crop");
                    if (pageBox == null)
                        pageBox = reader.GetPageSize(ButtonField.PageNumber);

                    int rotation = reader.GetPageRotation(ButtonField.PageNumber);

                    while (rotation > 0)
                    {
                        pageBox = pageBox.Rotate();
                        rotation -= 90;
                    }
                    pageBox.Normalize();
                    Rectangle Box = SetBox(ButtonField, pageBox);

                    // Size holds the centre of the box, half its width and half its height.
                    SizeF Size = new SizeF(Box.Width / 2, Box.Height / 2);

                    // Both appearances are created from the over content of the first button's
                    // page with that button's size, and all options of the group reuse them.
                    PdfContentByte DirectContent = TheStamper.GetOverContent(ButtonField.PageNumber);
                    PdfAppearance[] Appearances = new PdfAppearance[2];
                    Appearances[0] = DirectContent.CreateAppearance(Box.Width, Box.Height);
                    Appearances[1] = DirectContent.CreateAppearance(Box.Width, Box.Height);
                    // The outer ring's radius is the smaller half-dimension minus one, and the
                    // selected look adds a filled dot of half that half-dimension minus one.
                    // Example: a 20 by 16 box gives centre (10,8), ring radius 7 and dot radius 3.
                    Appearances[0].Circle(Size.Width, Size.Height, (Size.Width <= Size.Height) ? (Size.Width - 1) : (Size.Height - 1));
                    Appearances[0].Stroke();
                    Appearances[1].Circle(Size.Width, Size.Height, (Size.Width <= Size.Height) ? (Size.Width - 1) : (Size.Height - 1));
                    Appearances[1].Stroke();
                    Appearances[1].Circle(Size.Width, Size.Height, (Size.Width <= Size.Height) ? ((Size.Width / 2) - 1) : ((Size.Height / 2) - 1));
                    Appearances[1].FillStroke();

                    // Passing false leaves the no-toggle-to-off flag unset on the radio field.
                    PdfFormField radio = PdfFormField.CreateRadioButton(TheStamper.Writer, false);
                    // Grouped buttons share the GroupName as the field name; a button without one
                    // becomes a one-option field named after itself.
                    radio.FieldName = string.IsNullOrEmpty(ButtonField.GroupName) ? ButtonField.Name : ButtonField.GroupName;
                    radio.UserName = ButtonField.Tooltip;
                    radio.Rect = Box;
                    // The default value is written as the text "On" or "Off", depending on the
                    // first button's ByDefaultCheck.
                    radio.DefaultValueAsString = ButtonField.ByDefaultCheck ? "On" : "Off";
                    if (ButtonField.ReadOnly)
                        radio.SetFieldFlags(PdfFormField.FF_READ_ONLY);
                    if (ButtonField.Required)
                        radio.SetFieldFlags(PdfFormField.FF_REQUIRED);
                    radio.Flags = PdfFormField.FLAGS_PRINT;

                    // Counter names the states: the first option is "0", the next grouped option
                    // "1", and so on, which matches the index lookup in SaveFormFields.
                    int Counter = 0;

                    AddRadioKid(TheStamper.Writer, Box, radio, Counter.ToString(), Appearances, ButtonField.Checked);


                    for (int j = i + 1; j < radioGroup.Count; j++)
                    {
                        RadioButtonAdapter ButtonField2 = radioGroup[j];
                        // Only a non-empty GroupName groups buttons, and the names are compared
                        // case-sensitively with Equals.
                        if (!string.IsNullOrEmpty(ButtonField.GroupName) && ButtonField.GroupName.Equals(ButtonField2.GroupName))
                        {
                            Counter++;
                            // Later options are converted from their current Bounds against the
                            // first button's page box, not through SetBox, so any rectangle in
                            // their Tag is ignored.
                            Rectangle kidBox = PdfHelpers.ScreenRectToPDFRect(ButtonField2.Bounds, pageBox);

                            AddRadioKid(TheStamper.Writer, kidBox, radio, Counter.ToString(), Appearances, ButtonField2.Checked);

                            // Removing the grouped button from the caller's list stops the outer
                            // loop making a second field for it, and j-- keeps the next element
                            // from being skipped; the caller's list is shorter afterwards.
                            radioGroup.Remove(ButtonField2);
                            j--;
                        }
                    }

                    // Only the parent is stamped, and its kids come with it; the whole group goes
                    // on the first button's page.
                    TheStamper.AddAnnotation(radio, ButtonField.PageNumber);
                }
                TheStamper.Close();

                filePath = memoryStream.ToArray();
                memoryStream.Close();
                reader.Close();
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Adds the specified combo box fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file directory.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="comboBoxList">The <see cref="ComboBoxAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddComboBoxFields(string filePath, PDFCredentials credentials, List<ComboBoxAdapter> comboBoxList, bool AddFont)
        {
            // Same file wrapper as the other Add methods: read, rewrite in memory, write back.
            byte[] tempFile = File.ReadAllBytes(filePath);
            AddComboBoxFields(ref tempFile, credentials, comboBoxList, AddFont);
            File.WriteAllBytes(filePath, tempFile);
        }

        /// <summary>
        /// Adds the specified combo box fields to pdf file.
        /// </summary>
        /// <param name="tempFile">The pdf file content; replaced by the changed document.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="comboBoxList">The <see cref="ComboBoxAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddComboBoxFields(ref byte[] tempFile, PDFCredentials credentials, List<ComboBoxAdapter> comboBoxList, bool AddFont)
        {
            if (comboBoxList == null || comboBoxList.Count <= 0) return;

            PdfReader reader = null;
            if (credentials == null)
                reader = new PdfReader(tempFile);

            if (credentials is PasswordCredentials)
            {
                PasswordCredentials Credentials = (PasswordCredentials)credentials;

                reader = new PdfReader(tempFile, Encoding.ASCII.GetBytes(Credentials.OwnerPassword));
            }

            MemoryStream memoryStream = new MemoryStream();

            try
            {
                PdfStamper TheStamper = new PdfStamper(reader, memoryStream, '\0', true);
                foreach (ComboBoxAdapter ComboFld in comboBoxList)
                {
                    Rectangle pageBox = reader.GetBoxSize(ComboFld.PageNumber, "Crop");
                    if (pageBox == null)
                        pageBox = reader.GetPageSize(ComboFld.PageNumber);

                    int rotation = reader.GetPageRotation(ComboFld.PageNumber);

                    while (rotation > 0)
                    {
                        pageBox = pageBox.Rotate();
                        rotation -= 90;
                    }
                    pageBox.Normalize();
                    Rectangle Boundary = SetBox(ComboFld, pageBox);

                    // Combo fields are built from a TextField with a solid black border and white
                    // background, then stamped through GetComboField.
                    TextField NewField = new TextField(TheStamper.Writer, Boundary, ComboFld.Name);
                    NewField.BorderStyle = PdfBorderDictionary.STYLE_SOLID;
                    NewField.BorderColor = new iTextSharp.text.BaseColor(Color.Black);
                    NewField.BackgroundColor = new iTextSharp.text.BaseColor(Color.White);
                    NewField.TextColor = new iTextSharp.text.BaseColor(ComboFld.ForeColor);
                    NewField.FieldName = ComboFld.Name;
                    NewField.UserName = ComboFld.Tooltip;
                    if (ComboFld.ReadOnly)
                        NewField.Options |= TextField.READ_ONLY;
                    if (ComboFld.Required)
                        NewField.Options |= TextField.REQUIRED;

                    // Items become trimmed strings used both as display choices and as export
                    // values. Example: items " Red " and "Blue" give the array "Red", "Blue".
                    string[] List = new string[ComboFld.Items.Count];
                    for (int i = 0; i < ComboFld.Items.Count; i++)
                    {
                        List[i] = (ComboFld.Items[i].ToString()).Trim();
                    }
                    NewField.Choices = List;

                    NewField.ChoiceExports = List;

                    // With at least one choice, the selected item or else the first choice becomes
                    // the value, and ChoiceSelection is its index in the trimmed array; with no
                    // selection and items "Red", "Blue" the value is "Red" at index 0.
                    if (List.Length > 0)
                    {
                        NewField.Text = string.IsNullOrEmpty((string)ComboFld.SelectedItem) ? List[0] : (string)ComboFld.SelectedItem;
                        NewField.ChoiceSelection = Array.IndexOf(List, NewField.Text);
                    }

                    switch (ComboFld.TextAlign)
                    {
                        case HorizontalAlignment.Center:
                            NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                            break;
                        case HorizontalAlignment.Left:
                            NewField.Alignment = PdfContentByte.ALIGN_LEFT;
                            break;
                        case HorizontalAlignment.Right:
                            NewField.Alignment = PdfContentByte.ALIGN_RIGHT;
                            break;
                        default:
                            NewField.Alignment = PdfContentByte.ALIGN_CENTER;
                            break;

                    }

                    // GetBaseFont is given the chosen value text along with the control's font and
                    // the AddFont flag.
                    NewField.Font = PdfHelpers.GetBaseFont(reader, ComboFld.Font, AddFont, NewField.Text);

                    // The combo field, with the entries of the built field, is stamped on the
                    // control's page.
                    TheStamper.AddAnnotation(NewField.GetComboField().WithEntriesOf(NewField), ComboFld.PageNumber);
                }

                TheStamper.Close();

                tempFile = memoryStream.ToArray();
                memoryStream.Close();
                reader.Close();
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }

        /// <summary>
        /// Adds the specified list box fields to pdf file.
        /// </summary>
        /// <param name="filePath">The pdf file directory.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="listBoxList">The <see cref="ListBoxAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddListBoxFields(string filePath, PDFCredentials credentials, List<ListBoxAdapter> listBoxList, bool AddFont)
        {
            // Same file wrapper as the other Add methods: read, rewrite in memory, write back.
            byte[] tempFile = File.ReadAllBytes(filePath);
            AddListBoxFields(ref tempFile, credentials, listBoxList, AddFont);
            File.WriteAllBytes(filePath, tempFile);
        }

        /// <summary>
        /// Adds the specified list box fields to pdf file.
        /// </summary>
        /// <param name="tempFile">The pdf file content; replaced by the changed document.</param>
        /// <param name="credentials">Pdf file open <see cref="PDFCredentials"/></param>
        /// <param name="listBoxList">The <see cref="ListBoxAdapter"/> list that should be inserted into pdf file.</param>
        /// <param name="AddFont">The font option passed on when the field font is resolved.</param>
        public static void AddListBoxFields(ref byte[] tempFile, PDFCredentials credentials, List<ListBoxAdapter> listBoxList, bool AddFont)
        {
            if (listBoxList == null || listBoxList.Count <= 0) return;

            PdfReader reader = null;
            if (credentials == null)
                reader = new PdfReader(tempFile);

            if (credentials is PasswordCredentials)
            {
                PasswordCredentials Credentials = (PasswordCredentials)credentials;

                reader = new PdfReader(tempFile, Encoding.ASCII.GetBytes(Credentials.OwnerPassword));
            }

            MemoryStream memoryStream = new MemoryStream();

            try
            {
                PdfStamper TheStamper = new PdfStamper(reader, memoryStream, '\0', true);
                foreach (ListBoxAdapter ListFld in listBoxList)
                {
                    Rectangle pageBox = reader.GetBoxSize(ListFld.PageNumber, "Crop");
                    if (pageBox == null)
                        pageBox = reader.GetPageSize(ListFld.PageNumber);

                    int rotation = reader.GetPageRotation(ListFld.PageNumber);

                    while (rotation > 0)
                    {
                        pageBox = pageBox.Rotate();
                        rotation -= 90;
                    }
                    pageBox.Normalize();
                    Rectangle Boundary = SetBox(ListFld, pageBox);

                    // List fields get a two-point solid black border on white, take the tooltip
                    // from the control and are stamped through GetListField.
                    TextField NewField = new TextField(TheStamper.Writer, Boundary, ListFld.Name);
                    NewField.BackgroundColor = new iTextSharp.text.BaseColor(Color.White);
                    NewField.BorderColor = new iTextSharp.text.BaseColor(Color.Black);
                    NewField.BorderWidth = 2;
                    NewField.BorderStyle = PdfBorderDictionary.STYLE_SOLID;
                    NewField.UserName = ListFld.Tooltip;
                    // Read-only sets Options to that flag alone.
                    if (ListFld.ReadOnly)
                        NewField.Options = TextField.READ_ONLY;

                    // Items are trimmed and used as both choices and exports; no initial selection
                    // is set on the added list.
                    string[] List = new string[ListFld.Items.Count];
                    for (int i = 0; i < ListFld.Items.Count; i++)
                    {
                        List[i] = (ListFld.Items[i].ToString()).Trim();
                    }

                    NewField.Choices = List;

                    NewField.ChoiceExports = List;

                    // GetBaseFont receives an empty text here, since no value is chosen; the
                    // control's point size and text colour are copied after it.
                    NewField.Font = PdfHelpers.GetBaseFont(reader, ListFld.Font, AddFont, "");
                    NewField.FontSize = ListFld.Font.Size;
                    NewField.TextColor = new iTextSharp.text.BaseColor(ListFld.ForeColor);

                    TheStamper.AddAnnotation(NewField.GetListField().WithEntriesOf(NewField), ListFld.PageNumber);
                }

                TheStamper.Close();

                tempFile = memoryStream.ToArray();
                memoryStream.Close();
                reader.Close();
            }
            finally
            {
                if (memoryStream != null)
                    memoryStream.Dispose();
            }
        }
        #endregion

    }
}
