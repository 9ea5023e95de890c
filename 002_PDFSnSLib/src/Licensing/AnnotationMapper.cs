/*
 * Converts PDF annotations between iTextSharp page dictionaries and the library's PdfAnnotation
 * objects, and writes new ones back. ReadAnnotations maps page object numbers to page numbers,
 * then turns each page's markup, file-attachment and link entries into objects whose Bounds are
 * measured from the top-left of the rotated, normalized page box. RemoveAnnotation and
 * UpdateExistingAnnotations edit the Annots arrays and dictionaries held by a PdfReader in place.
 * WriteAnnotations adds the annotations whose Existing flag is false through a PdfStamper and
 * draws their appearance streams. Reading and writing compute the page box the same way, so the
 * two must stay in step.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

using iTextSharp.text.pdf;
using System.util;
using iTextSharp.text;

using PDFSnSLib;

using Rectangle = iTextSharp.text.Rectangle;
using Image = iTextSharp.text.Image;
using Color = iTextSharp.text.BaseColor;
using PdfAnnotation = PDFSnSLib.PdfAnnotation;

namespace Licensing
{
    /// <summary>
    /// All members are static and work only on the reader, stamper or list passed in.
    /// </summary>
    internal class AnnotationMapper
    {
		/// <summary>
		/// Flips the y axis from top-left screen space to PDF space. Example: with page Left 0 and
		/// Top 792, screen rect (10, 20, 100x50) gives Left 10, Bottom 792-70=722, Right 110, Top
		/// 772.
		/// </summary>
		static private Rectangle ScreenRectToPDFRect(RectangleF rect, Rectangle PageRect)
		{
			return new Rectangle(
				rect.Left + PageRect.Left,
				PageRect.Top - rect.Bottom,
				rect.Right + PageRect.Left,
				PageRect.Top - rect.Top);
		}

		/// <summary>
		/// Inverse of ScreenRectToPDFRect for unrotated pages: y is the distance from the page top
		/// down to the annotation's top edge, so a PDF Top of 772 on a 792 page gives y 20.
		/// </summary>
		static private RectangleF PDFRectToScreenRect(Rectangle rect, Rectangle PageRect)
		{
			return new RectangleF(
				rect.Left - PageRect.Left,
				PageRect.Top - rect.Top,
				rect.Width,
				rect.Height);
		}

		/// <summary>
		/// Like PDFRectToScreenRect but measures y down to the annotation's bottom edge.
		/// ReadAnnotations uses it for rotated pages.
		/// </summary>
		static private RectangleF PDFRectBottomToScreenRect(Rectangle rect, Rectangle PageRect)
		{
			return new RectangleF(
				rect.Left - PageRect.Left,
				PageRect.Top - rect.Bottom,
				rect.Width,
				rect.Height);
		}

		/// <summary>
		/// Returns a PDF object number, not a page index; callers translate it through the page
		/// map. If the reference names a Pages tree node with Kids, only its first kid is taken,
		/// and only one level deep.
		/// </summary>
		static private int GetDestinationPageNumber(PdfIndirectReference Page)
		{
			PdfDictionary thisPageDictionary = (PdfDictionary)PdfReader.GetPdfObjectRelease(Page);

			if (thisPageDictionary.Contains(PdfName.TYPE) && thisPageDictionary.Get(PdfName.TYPE).Equals(PdfName.Pages) && thisPageDictionary.Contains(PdfName.Kids))
			{
				PdfArray pages = (PdfArray)thisPageDictionary.Get(PdfName.Kids);
				Page = (PdfIndirectReference)pages.ArrayList[0];
			}

			return Page.Number;
		}

		/// <summary>
		/// Fills in only the popup. The base properties, Bounds and page number are set afterwards
		/// by ReadAnnotations.
		/// </summary>
		static private MarkupAnnotation GetMarkupAnnot(PdfDictionary dic, Rectangle PageRect)
		{
			MarkupAnnotation		mannot = new MarkupAnnotation();
			PdfIndirectReference	popupRef;
			PdfDictionary			popupDic;

			popupRef = (PdfIndirectReference)dic.Get(PdfName.Popup);
			// The loop body ends in break, so it runs at most once and acts as an if on the popup
			// dictionary being present.
			for (popupDic = (popupRef == null)?null:(PdfDictionary)PdfReader.GetPdfObject(popupRef); popupDic != null;)
			{
				PopupAnnotation			popup = new PopupAnnotation();
				PdfIndirectReference	parentRef;

				popup.fileSpecReference = popupRef;
				popup.wrappedAnnotation = iTextSharp.text.pdf.PdfAnnotation.Create(popupDic);
				// Popup bounds always use the top-edge conversion, whatever the page rotation.
				popup.Bounds = PDFRectToScreenRect(popup.wrappedAnnotation.Rect, PageRect);

				parentRef = (PdfIndirectReference)popupDic.Get(PdfName.Parent);
				if (parentRef != null)
				{
					// Any Parent entry links the popup to the new markup object; the reference
					// itself is not compared.
					popup.Parent = mannot;
				}
				mannot.Popup = popup;
				break;
			}

			return mannot;
		}


		/// <summary>
		/// Reads the embedded file's name and bytes from the FS entry. Each break leaves the later
		/// fields unset, and any exception is swallowed, so the result may be only partly filled.
		/// </summary>
		static private FileAttachmentAnnotation GetFileAttAnnot(PdfDictionary pageAnnot)
		{
			FileAttachmentAnnotation file = new FileAttachmentAnnotation();
			
			try
			{
				PdfDictionary FS = (PdfDictionary)PdfReader.GetPdfObject(pageAnnot.Get(PdfName.Fs));

				// Runs at most once because FS is cleared at the end; break gives an early exit.
				while (FS != null)
				{
					PdfName Type = (PdfName)PdfReader.GetPdfObject(FS.Get(PdfName.TYPE));

					// If Type is missing or is neither name, nothing is read.
					if (PdfName.F.Equals(Type) || PdfName.Filespec.Equals(Type))
					{
						PdfString F = (PdfString)PdfReader.GetPdfObject(FS.Get(PdfName.F));
						if(F==null)
							break;
						file.Filename = F.ToUnicodeString();

						PdfDictionary EF = (PdfDictionary)PdfReader.GetPdfObject(FS.Get(PdfName.EF));
						if(EF==null)
							break;
						PrStream FStream = (PrStream)PdfReader.GetPdfObject(EF.Get(PdfName.F));
						if(FStream==null)
							break;

						file.FileBytes=PdfReader.GetStreamBytes(FStream);
					}

					FS = null;
				}
			}
			catch {}

			return file;
		}


		/// <summary>
		/// Checks the Dest entry first and the A action only when there is no Dest. The pages map
		/// turns object numbers into page numbers, and any exception returns the object as filled
		/// so far.
		/// </summary>
		static private LinkAnnotation GetLinkAnnot(NullValueDictionary<int, int> pages, PdfDictionary pageAnnot)
		{
			LinkAnnotation file = new LinkAnnotation();

			try
			{
				// A string is kept as a named destination, a name is decoded first, and an array's
				// first element is resolved to a local page number.
				PdfObject dest = PdfReader.GetPdfObjectRelease(pageAnnot.Get(PdfName.Dest));

				while (dest != null)
				{
					if (dest.IsString())
					{
						file.NamedDestination = dest.ToString();
					}
					else if (dest.IsName())
					{
						file.NamedDestination = PdfName.DecodeName(dest.ToString());
					}
					else if (dest.IsArray())
					{
						IList<PdfObject> pg = ((PdfArray)dest).ArrayList;
						file.PageDestination = pages[GetDestinationPageNumber((PdfIndirectReference)pg[0])];
					}

					file.Action = StringLookup.auh("CŬɖͮ");
					// Returning here means an A entry is ignored whenever Dest is present.
					return file;
				}

				// Runs at most once because of the break at its end. Only GoTo, URI, GoToR and
				// Launch actions set fields; any other S value leaves Action at its default.
				PdfDictionary action = (PdfDictionary)PdfReader.GetPdfObjectRelease(pageAnnot.Get(PdfName.A));
				while (action != null)
				{
					if (PdfName.Goto.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
					{
						dest = PdfReader.GetPdfObjectRelease(action.Get(PdfName.D));
						while (dest != null)
						{
							if (dest.IsString())
							{
								file.NamedDestination = dest.ToString();
							}
							else if (dest.IsName())
							{
								file.NamedDestination = PdfName.DecodeName(dest.ToString());
							}
							else if (dest.IsArray())
							{
								IList<PdfObject> pg = ((PdfArray)dest).ArrayList;
								file.PageDestination = pages[GetDestinationPageNumber((PdfIndirectReference)pg[0])];
							}

							file.Action = StringLookup.auh("CŬɖͮ");
							break;
						}
					}
					else if (PdfName.Uri.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
					{
						file.Action = StringLookup.auh("VŐɈ");
						// If the URI value is not a string, the cast throws and the outer catch
						// returns the object with Action already set.
						file.URI = ((PdfString)PdfReader.GetPdfObjectRelease(action.Get(PdfName.Uri))).ToUnicodeString();
					}
					else if (PdfName.Gotor.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
					{
						dest = PdfReader.GetPdfObjectRelease(action.Get(PdfName.D));
						while(dest!=null)
						{
							if (dest.IsString())
							{
								file.NamedDestination = dest.ToString();
								break;
							}
							else if (dest.IsName())
							{
								file.NamedDestination = PdfName.DecodeName(dest.ToString());
								break;
							}
							else if (dest.IsArray())
							{
								IList<PdfObject> pg = ((PdfArray)dest).ArrayList;
								// For a remote GoTo, the first array element is parsed as a page
								// number in the other file and is not mapped through pages.
								file.PageDestination = int.Parse(pg[0].ToString());
							}
							break;
						}

						file.Action = StringLookup.auh("Būɗͭѓ");


						// The remote file is taken either from a plain string or from the F entry
						// of a file specification dictionary.
						dest = PdfReader.GetPdfObjectRelease(action.Get(PdfName.F));
						while (dest != null)
						{
							if (dest.IsString())
							{
								file.File = ((PdfString)dest).ToUnicodeString();
								break;
							}
							else if (dest.IsDictionary())
							{
								dest = PdfReader.GetPdfObject(((PdfDictionary)dest).Get(PdfName.F));

								if (dest.IsString())
								{
									file.File = ((PdfString)dest).ToUnicodeString();
									break;
								}
							}
							break;
						}
					}
					else if (PdfName.Launch.Equals(PdfReader.GetPdfObjectRelease(action.Get(PdfName.S))))
					{
						// Launch actions are marked with an empty Action string, and the file
						// falls back to the Win entry when F is absent.
						file.Action = "";
						dest = PdfReader.GetPdfObjectRelease(action.Get(PdfName.F));

						if (dest == null)
							dest = PdfReader.GetPdfObjectRelease(action.Get(PdfName.Win));
						while (dest != null)
						{
							if (dest.IsString())
							{
								file.File = ((PdfString)dest).ToUnicodeString();
								break;
							}
							else if (dest.IsDictionary())
							{
								dest = PdfReader.GetPdfObjectRelease(((PdfDictionary)dest).Get(PdfName.F));

								if (dest.IsString())
								{
									file.File = ((PdfString)dest).ToUnicodeString();
									break;
								}
							}
							break;
						}
					}

					break;
				}
			}
			catch {}

			return file;
		}

		/// <summary>
		/// Works in two passes: the first builds the object-number-to-page map that link
		/// destinations need, and the second converts each page's annotations.
		/// </summary>
		static internal List<PdfAnnotation> ReadAnnotations(PdfReader reader)
		{
			NullValueDictionary<int, int> pages = new NullValueDictionary<int, int>();
			int pageCount = reader.NumberOfPages;

			for (int pageNo = 1; pageNo <= pageCount; pageNo++)
			{
				pages[((PdfIndirectReference)reader.GetPageOrigRef(pageNo)).Number] = pageNo;
				// Frees the cached page after its reference number has been recorded.
				reader.ReleasePage(pageNo);
			}

			List<PdfAnnotation> PdfAnnotations = new List<PdfAnnotation>();
			for (int pageNo = 1; pageNo <= reader.NumberOfPages; pageNo++)
			{
				PdfDictionary page = reader.GetPageN(pageNo);
				PdfArray pageAnnotations = (PdfArray)PdfReader.GetPdfObject(page.Get(PdfName.Annots));

				if (pageAnnotations != null && pageAnnotations.Size > 0)
				{
					// Uses the named box and falls back to the page size. The box is turned once
					// per 90 degrees of rotation and then normalized, so a 612x792 page at
					// rotation 90 becomes 792x612.
					Rectangle pageBounds = reader.GetBoxSize(pageNo, StringLookup.auh("gűɭͱ"));
					if (pageBounds == null)
						pageBounds = reader.GetPageSize(pageNo);
					for (int rotation = reader.GetPageRotation(pageNo); rotation > 0; rotation -= 90)
						pageBounds = pageBounds.Rotate();
					pageBounds.Normalize();

					// Each Annots element is cast to PdfIndirectReference, so a direct dictionary
					// in the array throws.
					foreach (PdfIndirectReference pageAnnotation in pageAnnotations.ArrayList)
					{
						PdfDictionary pageDictionary = (PdfDictionary)PdfReader.GetPdfObject(pageAnnotation);
						// Entries typed as something other than Annot are skipped, and a missing
						// Type is accepted.
						if (pageDictionary.Get(PdfName.TYPE) != null && !PdfName.Annot.Equals(pageDictionary.Get(PdfName.TYPE)))
							continue;

						// A PdfName prints with a leading slash, which Remove(0, 1) strips before
						// the comparisons.
						string subType = pageDictionary.Get(PdfName.Subtype).ToString().Remove(0, 1);
						PdfAnnotation annot = null;
						// markup
						if (subType == StringLookup.auh("PŦɺ͵") || subType == StringLookup.auh("VŰɢͯѱ"))
						{
							annot = GetMarkupAnnot(pageDictionary, pageBounds);
						}
						else if (subType == "FileAttachment")
						{
							annot = GetFileAttAnnot(pageDictionary);
						}
						else if (subType == StringLookup.auh("HŪɬͪ"))
						{
							annot = GetLinkAnnot(pages, pageDictionary);
						}
						else
						{
							// Other subtypes are not returned, so positions in the result don't
							// match positions in Annots.
							continue;
						}

						
						// now read the basic properties and convert them
						annot.wrappedAnnotation = iTextSharp.text.pdf.PdfAnnotation.Create(pageDictionary);
						// Keeps the annotation's own indirect reference; RemoveAnnotation matches
						// on its object number.
						annot.fileSpecReference = pageAnnotation;
						annot.PageNo = pageNo;

						// The rect is rotated by the same steps as the page box so both share one
						// frame before conversion.
						Rectangle rect = annot.wrappedAnnotation.Rect;
						for (int i = reader.GetPageRotation(pageNo); i>0; i-=90)
							rect = rect.Rotate();
						rect.Normalize();

						if(reader.GetPageRotation(pageNo)==0)
							annot.Bounds = PDFRectToScreenRect(rect, pageBounds);
						else
							annot.Bounds = PDFRectBottomToScreenRect(rect, pageBounds);

						PdfAnnotations.Add(annot);
					}
				}
					


			}
			return PdfAnnotations;
		}

		/// <summary>
		/// Removes the annotation's entry, and the entry of its popup if it has one, from the
		/// page's Annots array by object number. Decrementing i after RemoveAt keeps the loop on
		/// the element that moved into the freed slot.
		/// </summary>
		static internal void RemoveAnnotation(PdfReader reader, PdfAnnotation annot)
		{
			PdfDictionary page = reader.GetPageN(annot.PageNo);
			PdfArray pageAnnotations = (PdfArray)PdfReader.GetPdfObject(page.Get(PdfName.Annots));
			if(pageAnnotations == null)
			{
				return;
			}
		
			if (pageAnnotations != null && pageAnnotations.Size > 0)
			{
				IList<PdfObject> pageAnnots = pageAnnotations.ArrayList;
				for (int i = 0; i < pageAnnots.Count; i++)
				{
					PdfObject w = (PdfObject)pageAnnots[i];
					int annotno = ((PdfIndirectReference)w).Number;
					int sAnnot = annot.fileSpecReference.Number;

					// Null when the annotation has no Popup entry, in which case the popup check
					// is skipped.
					PdfObject popupRef = ((PdfDictionary)annot.wrappedAnnotation).Get(PdfName.Popup);

					while (popupRef != null)
					{
						int popupRefRef = ((PdfIndirectReference)w).Number;
						int popupAnnot = ((PdfIndirectReference)popupRef).Number;

						if (popupRefRef == popupAnnot)
						{
							//remove
							pageAnnots.RemoveAt(i--);
						}
						break;
					}
					if (annotno == sAnnot)
					{
						// remove
						pageAnnots.RemoveAt(i--);
					}
				}
			}

		}

		/// <summary>
		/// Only updates the annotation properties that iTextsharp allows to alter
		/// </summary>
		static internal void UpdateExistingAnnotations(PdfReader reader, List<PdfAnnotation> PdfAnnotations)
		{
			// Applies only to annotations read from the file, and links are skipped. A match needs
			// a Text, Stamp or FileAttachment subtype and an Nm string equal to Name; only the
			// first match on the page is changed.
			foreach (PdfAnnotation currentAnnot in PdfAnnotations)
			{
				if (!currentAnnot.Existing)
					continue;
				if (currentAnnot as LinkAnnotation != null)
					continue;
				PdfDictionary page = reader.GetPageN(currentAnnot.PageNo);
				PdfArray pageAnnotations = (PdfArray)PdfReader.GetPdfObject(page.Get(PdfName.Annots));
				if (pageAnnotations != null && pageAnnotations.Size > 0)
				{
					foreach (PdfIndirectReference pageAnnotation in pageAnnotations.ArrayList)
					{
						PdfDictionary pageDictionary = (PdfDictionary)PdfReader.GetPdfObject(pageAnnotation);
						PdfName type = (PdfName)pageDictionary.Get(PdfName.Subtype);
						if (type.Equals(PdfName.Text) || type.Equals(PdfName.Stamp ) || type.Equals(PdfName.Fileattachment))
						{
							PdfString nm = (PdfString)pageDictionary.Get(PdfName.Nm);

							if (nm != null && nm.ToUnicodeString().Equals(currentAnnot.Name))
							{
								iTextSharp.text.pdf.PdfAnnotation annot = iTextSharp.text.pdf.PdfAnnotation.Create(pageDictionary);
								// Every matched annotation must be a MarkupAnnotation, or this
								// cast throws.
								MarkupAnnotation mannot = (MarkupAnnotation)currentAnnot;

								annot.Contents = currentAnnot.Contents;
								annot.Title = mannot.Author;
								annot.Subject = mannot.Subject;
								// The colour is built from the ARGB value of BackColor.
								annot.Color = new Color(mannot.BackColor.ToArgb());
								pageDictionary.Merge(annot); // annot holds a copy of the page's entries
								break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Only new annotations are written. Bounds go back to PDF space through the same rotated,
		/// normalized page box that ReadAnnotations uses.
		/// </summary>
		static internal void WriteAnnotations(PdfReader reader, PdfStamper stamp, List<PdfAnnotation> PdfAnnotations)
		{
			foreach (PdfAnnotation currentAnnot in PdfAnnotations)
			{
				if (currentAnnot.Existing)
					continue;

				iTextSharp.text.pdf.PdfAnnotation ann = currentAnnot.wrappedAnnotation;
				ann.writer = stamp.Writer;

				Rectangle pageBounds = reader.GetBoxSize(currentAnnot.PageNo, StringLookup.auh("gűɭͱ"));
				if (pageBounds == null)
					pageBounds = reader.GetPageSize(currentAnnot.PageNo);
				for (int rotation = reader.GetPageRotation(currentAnnot.PageNo); rotation > 0; rotation -= 90)
					pageBounds = pageBounds.Rotate();
				pageBounds.Normalize();

				ann.Rect = ScreenRectToPDFRect(currentAnnot.Bounds, pageBounds);


				ann.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;

				//put into overcontent

				Rectangle annotationBounds = ann.Rect;
				// The template comes from the page's over content and is sized to the annotation
				// rect; its origin is the rect's lower-left corner.
				PdfAppearance appearance = stamp.GetOverContent(currentAnnot.PageNo).CreateAppearance(annotationBounds.Width, annotationBounds.Height);


				if (currentAnnot as FileAttachmentAnnotation != null)
				{
					FileAttachmentAnnotation faAnnot = (FileAttachmentAnnotation)currentAnnot;

					ann.Put(PdfName.Name, new PdfString("FILE"));
					// Embeds the bytes under Filename and stores the specification's reference as
					// the FS entry.
					PdfFileSpecification pfs = PdfFileSpecification.FileEmbedded(stamp.Writer, "", faAnnot.Filename, faAnnot.FileBytes);
					ann.Put(PdfName.Fs, pfs.Reference);

					// The icon is drawn at the template origin and turned by the page rotation.
					Image iaa = iTextSharp.text.Image.GetInstance(PDFSnSLib.Properties.Resources.attachment_32x32, (Color)null);
					iaa.SetAbsolutePosition(0,0);
					iaa.RotationDegrees = reader.GetPageRotation(currentAnnot.PageNo);
					appearance.AddImage(iaa);
				}
				else if (currentAnnot as MarkupAnnotation != null)
				{
					// write the popup

					MarkupAnnotation mp = (MarkupAnnotation)currentAnnot;
					// Popup must be set on every new markup annotation; Contents is copied to it
					// only when non-null.
					if (currentAnnot.Contents != null)
						mp.Popup.Contents = currentAnnot.Contents;

					// Places a 180x120 popup just below the annotation at the same x. Example:
					// Bounds (50, 100, 30x20) gives screen (50, 120, 180x120), which on a page
					// with Top 792 becomes Bottom 552 and Top 672.
					mp.Popup.wrappedAnnotation.Rect = ScreenRectToPDFRect(new RectangleF(currentAnnot.Bounds.X, currentAnnot.Bounds.Y + currentAnnot.Bounds.Height, 180, 120), pageBounds);
					mp.Popup.wrappedAnnotation.writer = stamp.Writer;
					mp.Popup.wrappedAnnotation.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;
					
					ann.Popup = mp.Popup.wrappedAnnotation;

					// The popup is added to the page as its own annotation, before its parent.
					stamp.AddAnnotation(mp.Popup.wrappedAnnotation, currentAnnot.PageNo);

					
					if (currentAnnot.SubType == StringLookup.auh("PŦɺ͵"))
					{
						// The popup starts closed.
						ann.Put(PdfName.Open, PdfBoolean.Pdffalse);
						ann.Put(PdfName.Name, new PdfName("NOTE"));
						Image iat = iTextSharp.text.Image.GetInstance(PDFSnSLib.Properties.Resources.Chat_32x32, (Color)null);
						iat.SetAbsolutePosition(0,0);
						iat.RotationDegrees = reader.GetPageRotation(currentAnnot.PageNo);
						appearance.AddImage(iat);
					}
					else if (currentAnnot.SubType == StringLookup.auh("VŰɢͯѱ"))
					{
						if (mp.CustomStampImage != null)
						{
							Image myimage = Image.GetInstance(mp.CustomStampImage, (Color)null);
							myimage.SetAbsolutePosition(0,0);
							// The custom image is scaled to fit inside the appearance while
							// keeping its proportions.
							myimage.ScaleToFit(appearance.Width,appearance.Height);
							myimage.RotationDegrees = reader.GetPageRotation(currentAnnot.PageNo);
							appearance.AddImage(myimage);
						}
						else
						{
							appearance.SetColorStroke(new Color(mp.StrokeColor));
							appearance.SetColorFill(new Color(mp.FillColor));
							// Draws a rounded box inset 2 units on each side with corner radius
							// 10, filled and stroked.
							appearance.RoundRectangle(2, 2, annotationBounds.Width	- 4, annotationBounds.Height - 4, 10);
							appearance.FillStroke();
						

							// write the default name
							appearance.SetColorFill(new Color(mp.StrokeColor));
							appearance.BeginText();

							iTextSharp.text.Font helvetica = iTextSharp.text.FontFactory.GetFont("Arial", "Regular", true);
							helvetica.SetStyle(iTextSharp.text.Font.ITALIC);
							BaseFont bf = helvetica.GetCalculatedBaseFont(false);
							
							
							string text = mp.DefaultStampName.ToUpper();
							
							// Rectangle takes corner coordinates, so the last two values are the
							// upper-right corner. Example: for 200x100 the text area runs from
							// (20, 15) to (160, 70).
							annotationBounds = new Rectangle(annotationBounds.Width * 0.10f, annotationBounds.Height * 0.15f, annotationBounds.Width * 0.80f, annotationBounds.Height * 0.70f);
							// Picks the largest font size up to 1024 at which the text fits in
							// that area.
							float fontsize = PdfSignatureAppearance.FitText(helvetica, text, annotationBounds, 1024f, 0);
							appearance.SetFontAndSize(bf,fontsize);

							// The text is centred horizontally, with its baseline at 40% of the
							// height, and turned by the page rotation.
							appearance.ShowTextAligned(Element.ALIGN_CENTER, text,
							appearance.Width / 2,
							appearance.Height / 2.5f,
							reader.GetPageRotation(currentAnnot.PageNo));
								
							appearance.EndText();
						}
					}

				}
				else
				{
					// Annotations that are neither file attachments nor markup, such as links, are
					// not written.
					continue;
				}

				// The drawn template becomes the normal appearance before the annotation is added
				// to its page.
				ann.SetAppearance(iTextSharp.text.pdf.PdfAnnotation.AppearanceNormal, appearance);
				stamp.AddAnnotation(ann, currentAnnot.PageNo);
			}
		}
    }
}
