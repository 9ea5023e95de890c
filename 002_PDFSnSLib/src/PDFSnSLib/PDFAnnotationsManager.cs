/*
 * Reads, updates, removes and adds PDF annotations through iTextSharp, converting between PDF
 * user-space rectangles (origin at bottom-left, y up) and screen rectangles measured from the
 * top-left of the crop box (y down). LoadAnnotations walks each page's Annots array, sends each
 * entry to a subtype loader, then fills in the shared fields and rotates the bounds to match the
 * page rotation. Link destinations point at page objects, so LoadAnnotations first builds a table
 * that maps page object numbers to page indexes. RemoveAnnotation and SaveAnnotations edit the
 * reader's page dictionaries in place, matching entries by indirect object number or by the NM
 * string. AddAnnotations writes annotations not marked Existing through a PdfStamper, each with a
 * generated appearance stream, so the Existing flag decides which of the two methods handles an
 * entry.
 */
using System;
using System.Collections.Generic;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Drawing;
using System.Collections;
using Rectangle = iTextSharp.text.Rectangle;

namespace PDFSnSLib
{
    /// <summary>
    /// Stateless set of static helpers with no fields; every method takes the reader or stamper it
    /// works on as a parameter.
    /// </summary>
    internal class PDFAnnotationsManager
    {
        #region private methods

        /// <summary>
        /// Flips y against the page top and shifts x by the page left. Example: page (0,0,612,792)
        /// and screen rect Left 10, Top 20, Right 110, Bottom 70 give the PDF rect
        /// (10,722,110,772), because 792-70=722 and 792-20=772.
        /// </summary>
        private static Rectangle ScreenRectToPDFRect(RectangleF rect, Rectangle pageSize)
        {
            return (new Rectangle(rect.Left + pageSize.Left, pageSize.Top - rect.Bottom, rect.Right + pageSize.Left, pageSize.Top - rect.Top));
        }

        /// <summary>
        /// Reverses ScreenRectToPDFRect: screen y is the page top minus the rect's upper edge.
        /// Example: PDF rect (10,722,110,772) on page top 792 gives (10,20,100,50), which matches
        /// the example above on a round trip.
        /// </summary>
        private static RectangleF PDFRectToScreenRect(Rectangle rect, Rectangle pageSize)
        {
            return (new RectangleF(rect.Left - pageSize.Left, pageSize.Top - rect.Top, rect.Width, rect.Height));
        }

        /// <summary>
        /// Differs from PDFRectToScreenRect only in taking y from the rect's lower edge.
        /// LoadAnnotations uses it for rotated pages. Example: PDF rect (10,722,110,772) on page
        /// top 792 gives y = 70 instead of 20.
        /// </summary>
        private static RectangleF PDFRectToScreenRectWithRotation(Rectangle rect, Rectangle pageSize)
        {
            return (new RectangleF(rect.Left - pageSize.Left, pageSize.Top - rect.Bottom, rect.Width, rect.Height));
        }

        /// <summary>
        /// Returns the object number used as the key in the page table. The resolved object is cast
        /// to a dictionary, so the reference must point at a dictionary.
        /// </summary>
        private static int GetNumber(PdfIndirectReference indirect)
        {
            // select the first page if this is a pages array	
            PdfDictionary pdfObj = (PdfDictionary)PdfReader.GetPdfObjectRelease(indirect);
            if (pdfObj.Contains(PdfName.TYPE) && pdfObj.Get(PdfName.TYPE).Equals(PdfName.PAGES) && pdfObj.Contains(PdfName.KIDS))
            {
                PdfArray kids = (PdfArray)pdfObj.Get(PdfName.KIDS);
                // Descends a single level and takes only the first kid, so the returned number is
                // that kid's own object number.
                indirect = (PdfIndirectReference)kids.ArrayList[0];
            }
            return indirect.Number;
        }

        /// <summary>
        /// Fills only the popup part. LoadAnnotations sets _annotation, _refi, PageNo and Bounds
        /// afterwards. If the Popup entry is absent or does not resolve, the annotation is returned
        /// without a Popup.
        /// </summary>
        private static MarkupAnnotation LoadMarkupAnnotation(PdfDictionary annotationDic, Rectangle pageSize)
        {
            MarkupAnnotation annotation = new MarkupAnnotation();
            PdfIndirectReference popupRef = (PdfIndirectReference)annotationDic.Get(PdfName.POPUP);
            if (popupRef == null) return annotation;
            PopupAnnotation popup = new PopupAnnotation();
            popup._refi = popupRef;
            PdfDictionary popupDic = (PdfDictionary)PdfReader.GetPdfObject(popupRef);
            if (popupDic == null) return annotation;
            popup._annotation = new iTextSharp.text.pdf.PdfAnnotation(popupDic);
            // Popup bounds always use the unrotated conversion, whatever the page rotation.
            popup.Bounds = PDFRectToScreenRect(popup._annotation.Rect, pageSize);
            PdfIndirectReference parentRef = (PdfIndirectReference)popupDic.Get(PdfName.PARENT);
            // Parent is set only when the popup dictionary has a Parent entry; that reference is
            // not compared to the annotation itself.
            if (parentRef != null) popup.Parent = annotation;
            annotation.Popup = popup;
            return annotation;
        }

        /// <summary>
        /// Takes the FS file specification, the filename from its F string, and the embedded bytes
        /// from the EF dictionary's F stream. Any exception is swallowed, so the returned
        /// annotation may be partly filled or empty.
        /// </summary>
        private static FileAttachmentAnnotation LoadFileAttachmentAnnotation(PdfDictionary annotationDic)
        {
            FileAttachmentAnnotation annotation = new FileAttachmentAnnotation();
            try
            {
                PdfDictionary fileDic = (PdfDictionary)PdfReader.GetPdfObject(annotationDic.Get(PdfName.FS));
                if (fileDic != null)
                {
                    PdfName TPE = (PdfName)PdfReader.GetPdfObject(fileDic.Get(PdfName.TYPE));
                    // Equals gives false when Type is absent (TPE is null), so a file
                    // specification with no Type entry yields no filename or bytes.
                    if (PdfName.F.Equals(TPE) || PdfName.FILESPEC.Equals(TPE))
                    {
                        PdfString value = (PdfString)PdfReader.GetPdfObject(fileDic.Get(PdfName.F));
                        if (value != null)
                        {
                            annotation.Filename = value.ToUnicodeString();
                            PdfDictionary efDic = (PdfDictionary)PdfReader.GetPdfObject(fileDic.Get(PdfName.EF));
                            if (efDic != null)
                            {
                                PRStream stream = (PRStream)PdfReader.GetPdfObject(efDic.Get(PdfName.F));
                                if (stream != null) annotation.FileBytes = PdfReader.GetStreamBytes(stream);
                            }
                        }
                    }
                }
            }
            catch
            { }
            return annotation;
        }

        /// <summary>
        /// Reads a Dest entry directly, or failing that an A action dictionary, and records the
        /// action as "GoTo", "URI", "GoToR" or "Launch". Exceptions are swallowed and return the
        /// annotation as filled so far.
        /// </summary>
        private static LinkAnnotation LoadLinkAnnotation(IntHashtable pages, PdfDictionary annotationDic)
        {
            LinkAnnotation annotation = new LinkAnnotation();
            try
            {
                PdfObject destination = PdfReader.GetPdfObjectRelease(annotationDic.Get(PdfName.DEST));
                if (destination != null)
                {
                    // A string destination is kept as a named destination and a name is decoded
                    // first. For an array, the first element is a page reference, which GetNumber
                    // turns into an object number and the page table turns into a 1-based page
                    // index.
                    if (destination.IsString())
                        annotation.NamedDestination = destination.ToString();
                    else if (destination.IsName())
                        annotation.NamedDestination = PdfName.DecodeName(destination.ToString());
                    else if (destination.IsArray())
                    {
                        ArrayList arr = ((PdfArray)destination).ArrayList;
                        int pageNum = GetNumber((PdfIndirectReference)arr[0]);
                        annotation.PageDestination = pages[pageNum];
                    }
                    // The action is set to "GoTo" whenever Dest exists, even if the destination
                    // had none of the three handled forms.
                    annotation.Action = "GoTo";
                }
                else
                {
                    PdfDictionary action = (PdfDictionary)PdfReader.GetPdfObjectRelease(annotationDic.Get(PdfName.A));
                    if (action != null)
                    {
                        // Each branch resolves the S entry again and compares it to one action
                        // type, in the order GoTo, URI, GoToR, Launch.
                        if (PdfName.GOTO.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
                        {
                            destination = PdfReader.GetPdfObjectRelease(action.Get(PdfName.D));
                            if (destination != null)
                            {
                                if (destination.IsString())
                                    annotation.NamedDestination = destination.ToString();
                                else if (destination.IsName())
                                    annotation.NamedDestination = PdfName.DecodeName(destination.ToString());
                                else if (destination.IsArray())
                                {
                                    ArrayList arr = ((PdfArray)destination).ArrayList;
                                    int pageNum = GetNumber((PdfIndirectReference)arr[0]);
                                    annotation.PageDestination = pages[pageNum];
                                }
                                // Unlike the direct Dest case, "GoTo" here is set only when the
                                // action has a D entry.
                                annotation.Action = "GoTo";
                            }
                        }
                        else if (PdfName.URI.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
                        {
                            annotation.Action = "URI";
                            // If the URI entry is missing, the cast result is null and the call
                            // throws. The catch then returns the annotation with Action "URI" and
                            // no URI value.
                            annotation.URI = ((PdfString)(PdfReader.GetPdfObjectRelease(action.Get(PdfName.URI)))).ToUnicodeString();
                        }
                        else if (PdfName.GOTOR.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
                        {
                            destination = PdfReader.GetPdfObjectRelease(action.Get(PdfName.D));
                            if (destination != null)
                            {
                                if (destination.IsString())
                                    annotation.NamedDestination = destination.ToString();
                                else if (destination.IsName())
                                    annotation.NamedDestination = PdfName.DecodeName(destination.ToString());
                                else if (destination.IsArray())
                                {
                                    ArrayList arr = ((PdfArray)destination).ArrayList;
                                    // In a remote go-to, the first array element is an integer
                                    // page number, not a reference. It is parsed from its text and
                                    // stored as is, without the page table.
                                    int pageNum = int.Parse(arr[0].ToString());
                                    annotation.PageDestination = pageNum;
                                }
                            }
                            // "GoToR" is recorded even when D is absent, so File may be the only
                            // target filled in.
                            annotation.Action = "GoToR";
                            // F is either a string or a file specification dictionary whose own F
                            // entry holds the string.
                            PdfObject fileSpec = PdfReader.GetPdfObjectRelease(action.Get(PdfName.F));
                            if (fileSpec != null)
                            {
                                if (fileSpec.IsString())
                                    annotation.File = ((PdfString)fileSpec).ToUnicodeString();
                                else if (fileSpec.IsDictionary())
                                {
                                    fileSpec = (PdfReader.GetPdfObject(((PdfDictionary)fileSpec).Get(PdfName.F)));
                                    if (fileSpec.IsString()) annotation.File = ((PdfString)fileSpec).ToUnicodeString();
                                }
                            }
                        }
                        else if (PdfName.LAUNCH.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
                        {
                            annotation.Action = "Launch";
                            PdfObject fileSpec = PdfReader.GetPdfObjectRelease(action.Get(PdfName.F));
                            // When F is absent, the Win entry is used instead. If it is a
                            // dictionary, its F entry supplies the file name.
                            if (fileSpec == null) fileSpec = PdfReader.GetPdfObjectRelease(action.Get(PdfName.WIN));
                            if (fileSpec != null)
                            {
                                if (fileSpec.IsString())
                                    annotation.File = ((PdfString)fileSpec).ToUnicodeString();
                                else if (fileSpec.IsDictionary())
                                {
                                    fileSpec = PdfReader.GetPdfObjectRelease(((PdfDictionary)fileSpec).Get(PdfName.F));
                                    if (fileSpec.IsString()) annotation.File = ((PdfString)fileSpec).ToUnicodeString();
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            return annotation;
        }

        #endregion


        /// <summary>
        /// Pages are numbered from 1. Only Text, Stamp, FileAttachment and Link annotations are
        /// returned, in page order and then in Annots array order.
        /// </summary>
        internal static List<PdfAnnotation> LoadAnnotations(PdfReader _reader)
        {
            // Maps each page dictionary's object number to its 1-based page index, so
            // LoadLinkAnnotation can turn destination page references into page numbers.
            IntHashtable pages = new IntHashtable();
            int npos, n;
            npos = _reader.NumberOfPages;
            for (n = 1; n <= npos; ++n)
            {
                pages[((PdfIndirectReference)_reader.GetPageOrigRef(n)).Number] = n;
                // Releases the cached page once its reference number has been read, so this pass
                // does not keep every page loaded.
                _reader.ReleasePage(n);;
            }

            List<PdfAnnotation> annotations = new List<PdfAnnotation>();
            for (int page = 1; page <= _reader.NumberOfPages; ++page)
            {
                PdfDictionary thePage = _reader.GetPageN(page);
                PdfArray annots = (PdfArray)PdfReader.GetPdfObject(thePage.Get(PdfName.ANNOTS));
                if (annots == null || annots.Size == 0) continue;

                // Uses the crop box when present and the media size otherwise. Example: rotation
                // 270 leads to three Rotate calls, each turning the box by 90 degrees, and
                // Normalize then orders the corners.
                Rectangle pageSize = _reader.GetBoxSize(page, "crop");
                if (pageSize == null) pageSize = _reader.GetPageSize(page);

                int pageRotation = _reader.GetPageRotation(page);
                while (pageRotation > 0)
                {
                    pageSize = pageSize.Rotate();
                    pageRotation -= 90;
                }
                pageSize.Normalize();

                PdfAnnotation curAnnotation = null;
                foreach (PdfIndirectReference reference in annots.ArrayList)
                {
                    PdfDictionary annotationDic = (PdfDictionary)PdfReader.GetPdfObject(reference);
                    // Entries with no Type are accepted; only a Type other than Annot causes a
                    // skip.
                    if (annotationDic.Get(PdfName.TYPE) != null && !PdfName.ANNOT.Equals(annotationDic.Get(PdfName.TYPE))) continue;

                    // The name's string form begins with "/", which is removed before matching.
                    // For any other subtype, continue moves on to the next annotation, so
                    // curAnnotation is set for every annotation that reaches the lines below.
                    switch (annotationDic.Get(PdfName.SUBTYPE).ToString().Remove(0, 1))
                    {
                        case "Text":
                        case "Stamp":
                            curAnnotation = LoadMarkupAnnotation(annotationDic, pageSize);
                            break;
                        case "FileAttachment":
                            curAnnotation = LoadFileAttachmentAnnotation(annotationDic);
                            break;
                        case "Link":
                            curAnnotation = LoadLinkAnnotation(pages, annotationDic);
                            break;
                        default:
                            continue;
                    }

                    // The shared fields are set after the subtype loader, so loaders must not rely
                    // on them. _refi keeps the indirect reference that RemoveAnnotation matches
                    // against.
                    curAnnotation._annotation = new iTextSharp.text.pdf.PdfAnnotation(annotationDic);
                    curAnnotation._refi = reference;
                    curAnnotation.PageNo = page;


                    // The annotation rect is rotated in the same number of 90-degree steps as the
                    // page box, so both are in the displayed orientation before conversion.
                    Rectangle rect1 = curAnnotation._annotation.Rect;
                    pageRotation = _reader.GetPageRotation(page);
                    while (pageRotation > 0)
                    {
                        rect1 = rect1.Rotate();
                        pageRotation -= 90;
                    }
                    rect1.Normalize();

                    // Unrotated pages use the upper edge of the rect for screen y. Rotated pages
                    // use the lower edge.
                    if (_reader.GetPageRotation(page) == 0)
                        curAnnotation.Bounds = PDFRectToScreenRect(rect1, pageSize);
                    else
                        curAnnotation.Bounds = PDFRectToScreenRectWithRotation(rect1, pageSize);
                    annotations.Add(curAnnotation);
                }

            }

            return annotations;
        }

        /// <summary>
        /// Removes from the page's Annots array every entry whose object number matches the
        /// annotation's reference or its Popup reference. The change is made to the reader's page
        /// dictionary in memory.
        /// </summary>
        internal static void RemoveAnnotation(PdfReader reader, PdfAnnotation annotation)
        {
            PdfDictionary thePage = reader.GetPageN(annotation.PageNo);
            PdfArray annots = (PdfArray)PdfReader.GetPdfObject(thePage.Get(PdfName.ANNOTS));
            if (annots == null || annots.Size == 0) return;
            ArrayList arr = annots.ArrayList;
            for (int k = 0; k < arr.Count; ++k)
            {
                PdfObject obj = (PdfObject)arr[k];
                if (((PdfIndirectReference)obj).Number == annotation._refi.Number)
                {
                    // Decrementing k after RemoveAt keeps the loop on the element that moved into
                    // the freed slot.
                    arr.RemoveAt(k--);
                }
                // The Popup entry is read from the annotation's own dictionary. Each array entry
                // is cast to an indirect reference, so the array must hold only references.
                PdfObject popupObj = ((PdfDictionary)annotation._annotation).Get(PdfName.POPUP);
                if (popupObj != null && ((PdfIndirectReference)obj).Number == ((PdfIndirectReference)popupObj).Number)
                {
                    arr.RemoveAt(k--);
                }
            }
        }

        /// <summary>
        /// Handles only loaded (Existing), non-link annotations. It finds the page entry whose NM
        /// string equals annotation.Name and rewrites its contents, title, subject and color.
        /// Annotations with no NM match are left unchanged.
        /// </summary>
        internal static void SaveAnnotations(PdfReader reader, List<PdfAnnotation> annotations)
        {
            foreach (PdfAnnotation annotation in annotations)
            {
                if (!annotation.Existing) continue;
                if (annotation is LinkAnnotation) continue;
                PdfDictionary thePage = reader.GetPageN(annotation.PageNo);
                PdfArray annots = (PdfArray)PdfReader.GetPdfObject(thePage.Get(PdfName.ANNOTS));
                if (annots == null || annots.Size == 0) continue;

                foreach (PdfIndirectReference reference in annots.ArrayList)
                {
                    PdfDictionary pd = (PdfDictionary)PdfReader.GetPdfObject(reference);
                    PdfName pdpdfname = (PdfName)pd.Get(PdfName.SUBTYPE);
                    // Only Text, Stamp and FileAttachment entries are checked. The Subtype is cast
                    // to PdfName, so every entry must have one.
                    if (pdpdfname.Equals(PdfName.TEXT) ||
                       pdpdfname.Equals(PdfName.STAMP) ||
                       pdpdfname.Equals(PdfName.FILEATTACHMENT))
                    {
                        PdfString name = (PdfString)pd.Get(PdfName.NM);
                        if (name != null && name.ToUnicodeString().Equals(annotation.Name))
                        {
                            iTextSharp.text.pdf.PdfAnnotation annot = new iTextSharp.text.pdf.PdfAnnotation(pd);
                            // Author, Subject and BackColor come from MarkupAnnotation, so
                            // annotation is cast to that type here.
                            MarkupAnnotation manot = (MarkupAnnotation)annotation;
                            annot.Contents = annotation.Contents;
                            annot.Title = manot.Author;
                            annot.Subject = manot.Subject;
                            // The ARGB integer is passed whole to the iTextSharp color
                            // constructor.
                            annot.Color = new iTextSharp.text.Color(manot.BackColor.ToArgb());
                            // Stops at the first entry whose name matches, so a duplicate NM on
                            // the same page is not updated.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each annotation not marked Existing, it sets the stamper's writer and converts
        /// Bounds to a PDF rect on the rotated crop box. It then draws an appearance for the
        /// subtype and adds the annotation to its page. Types other than file attachments and
        /// markups are skipped.
        /// </summary>
        internal static void AddAnnotations(PdfReader reader, PdfStamper stp, List<PdfAnnotation> annotations)
        {
            foreach (PdfAnnotation annotation in annotations)
            {
                if (annotation.Existing) continue;

                iTextSharp.text.pdf.PdfAnnotation theAnnotation = annotation._annotation;
                theAnnotation.writer = stp.Writer;
                
                // Builds the same rotated, normalized page box that LoadAnnotations used, so that
                // Bounds convert back to the same PDF rect.
                Rectangle refSize = reader.GetBoxSize(annotation.PageNo, "crop");
                if (refSize == null) refSize = reader.GetPageSize(annotation.PageNo);
                int rotation = reader.GetPageRotation(annotation.PageNo);
                while (rotation > 0)
                {
                    refSize = refSize.Rotate();
                    rotation -= 90;
                }
                refSize.Normalize();

                theAnnotation.Rect = ScreenRectToPDFRect(annotation.Bounds, refSize);
                theAnnotation.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;
                Rectangle rect = theAnnotation.Rect;
                // The appearance is a template sized to the annotation rect, so drawing at (0,0)
                // starts at the rect's lower-left corner.
                PdfAppearance app = stp.GetOverContent(annotation.PageNo).CreateAppearance(rect.Width, rect.Height);

                if (annotation is FileAttachmentAnnotation)
                {
                    FileAttachmentAnnotation fa = (FileAttachmentAnnotation)annotation;
                    // Puts the "Paperclip" icon name and embeds the file bytes as an embedded file
                    // specification, linked through FS.
                    theAnnotation.Put(PdfName.NAME, new PdfString("Paperclip"));
                    PdfFileSpecification fs = PdfFileSpecification.FileEmbedded(stp.Writer, null, fa.Filename, fa.FileBytes);
                    theAnnotation.Put(PdfName.FS, fs.Reference);
                    iTextSharp.text.Image cb = iTextSharp.text.Image.GetInstance(PDFSnSLib.Properties.Resources.attachment_32x32, (iTextSharp.text.Color)null);
                    cb.SetAbsolutePosition(0, 0);
                    // The icon image is rotated by the page rotation so it appears upright on
                    // rotated pages.
                    cb.RotationDegrees = reader.GetPageRotation(annotation.PageNo);
                    app.AddImage(cb);
                }
                else if (annotation is MarkupAnnotation)
                {
                    MarkupAnnotation manot = (MarkupAnnotation)annotation;
                    // Popup must already be set here, because its contents, rect, writer and flags
                    // are written without a null check.
                    if (annotation.Contents != null) manot.Popup.Contents = annotation.Contents;
                    // Places a 180 by 120 popup with its top at the annotation's bottom edge.
                    // Example: Bounds (50,100,20,20) on page (0,0,612,792) give screen
                    // (50,120,180,120) and then PDF (50,552,230,672).
                    manot.Popup._annotation.Rect = ScreenRectToPDFRect(new RectangleF(annotation.Bounds.X, annotation.Bounds.Y + annotation.Bounds.Height, 180, 120), refSize);
                    manot.Popup._annotation.writer = stp.Writer;
                    manot.Popup._annotation.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;

                    // The popup is linked to the main annotation and added to the page before it.
                    theAnnotation.Popup = manot.Popup._annotation;
                    stp.AddAnnotation(manot.Popup._annotation, annotation.PageNo);

                    switch (annotation.SubType)
                    {
                        case "Text":
                            // The note starts closed, with the "Comment" icon name and the chat
                            // image as its appearance.
                            theAnnotation.Put(PdfName.OPEN, PdfBoolean.PDFFALSE);
                            theAnnotation.Put(PdfName.NAME, new PdfName("Comment"));
                            iTextSharp.text.Image cb = iTextSharp.text.Image.GetInstance(PDFSnSLib.Properties.Resources.Chat_32x32, (iTextSharp.text.Color)null);
                            cb.SetAbsolutePosition(0, 0);
                            cb.RotationDegrees = reader.GetPageRotation(annotation.PageNo);
                            app.AddImage(cb);
                            break;
                        case "Stamp":
                            // A custom stamp image is scaled to fit the appearance and replaces
                            // the drawn stamp, and break skips the rounded box and text.
                            if (manot.CustomStampImage != null)
                            {
                                iTextSharp.text.Image cbs = iTextSharp.text.Image.GetInstance(manot.CustomStampImage, (iTextSharp.text.Color)null);
                                cbs.SetAbsolutePosition(0, 0);
                                cbs.ScaleToFit(app.Width, app.Height);
                                cbs.RotationDegrees = reader.GetPageRotation(annotation.PageNo);
                                app.AddImage(cbs);
                                break;
                            }
                            app.SetColorStroke(new iTextSharp.text.Color(manot.StrokeColor));
                            app.SetColorFill(new iTextSharp.text.Color(manot.FillColor));
                            // Draws a rounded box inset by 2 units on each side with corner radius
                            // 10, filled and stroked. The fill color is then switched to the
                            // stroke color for the text.
                            app.RoundRectangle(2, 2, rect.Width - 4, rect.Height - 4, 10);
                            app.FillStroke();
                            app.SetColorFill(new iTextSharp.text.Color(manot.StrokeColor));

                            app.BeginText();
                            BaseFont baseFont;
                            iTextSharp.text.Font font = FontFactory.GetFont(BaseFont.HELVETICA, BaseFont.IDENTITY_H, true);
                            font.SetStyle(iTextSharp.text.Font.ITALIC);
                            baseFont = font.GetCalculatedBaseFont(false);
                            string stampText = manot.DefaultStampName.ToUpper();
                            // Text box: x from 10% to 80% of the width and y from 15% to 70% of
                            // the height. FitText picks the largest size up to 1024 at which the
                            // upper-cased stamp name fits inside it.
                            rect = new iTextSharp.text.Rectangle(rect.Width * 0.100f, rect.Height * 0.150f, rect.Width * 0.800f, rect.Height * 0.700f);
                            float size = iTextSharp.text.pdf.PdfSignatureAppearance.FitText(font, stampText, rect, 1024, 0);
                            app.SetFontAndSize(baseFont, size);
                            // Centered horizontally, with the baseline at 40% of the height, and
                            // rotated by the page rotation.
                            app.ShowTextAligned(iTextSharp.text.pdf.PdfContentByte.ALIGN_CENTER, stampText, app.Width / 2, app.Height / 2.5f, reader.GetPageRotation(annotation.PageNo));
                            app.EndText();
                            break;
                    }
                }
                else continue;

                // Only file attachments and markups reach this point. A markup whose SubType is
                // neither "Text" nor "Stamp" gets an empty appearance but is still added with its
                // popup.
                theAnnotation.SetAppearance(iTextSharp.text.pdf.PdfAnnotation.APPEARANCE_NORMAL, app);
                stp.AddAnnotation(theAnnotation, annotation.PageNo);
            }
        }
    }

}
