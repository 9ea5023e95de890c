/*
 * Signs, seals, verifies and lists signature fields in PDF documents with iTextSharp and
 * BouncyCastle, and also rotates and merges PDF files. Most public entry points first call
 * CheckLicense, which caches the license state in static fields. Under a desktop edition that is
 * not ignored, they also use the static _isRunning flag, so a call made while another is in
 * progress returns at once without a result. Signing opens one incremental revision per field and
 * page: Sign reserves room for the signature, hashes the byte range with SHA-1, may embed
 * revocation data and a timestamp, then fills the reserved gap. Verification extracts each
 * signature's revision, checks its digest, timestamp, chain trust and revocation, and folds the
 * results into one status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Date;
using Org.BouncyCastle.X509;
using NLog;
using Licensing;
using PDFSnSLib.Policy;
using Color = iTextSharp.text.BaseColor;
using Rectangle = iTextSharp.text.Rectangle;
using SignaturePosition = PDFSnSLib.SignaturePosition;
using SigningDateTextObject = PDFSnSLib.Policy.SigningDateTextObject;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using X509Crl = Org.BouncyCastle.X509.X509Crl;
using X509NameType = System.Security.Cryptography.X509Certificates.X509NameType;

namespace PDFSnSLib
{
    /// <summary>
    /// Provides digital signing, signature verification
    /// and PDF's view/printing permissions
    /// </summary>
    public partial class PDFSnSManager
    {
        // The logger
        private static Logger _logger;

        /// <summary>
        /// Sets the internal logger
        /// </summary>
        public static Logger InternalLogger { set { _logger = value; } }

        /// <summary>
        /// Set to true only by the guarded entry points, and only when the cached license is a
        /// desktop edition that is not ignored; while it is true, a second such call returns at
        /// once with null output or no work done. The finally block of each guarded method resets
        /// it to false, including on exceptions and on the unguarded path.
        /// </summary>
        private static bool _isRunning;

        // License's information
        private static LicenseState _licStat;
        /// <summary>
        /// Filled together with _licStat through the out parameters of InitializeLicenseMode in
        /// ValidateLicense and LicenseInfo. Because CheckLicense revalidates only when _licStat is
        /// NotSet or TrialExpired, both values are reused by later calls once a usable state has
        /// been stored. _licUsage is compared with LicenseEdition.Desktop to decide whether the
        /// _isRunning guard applies.
        /// </summary>
        private static LicenseEdition _licUsage;

        /// <summary>
        /// Gets or sets the path of the license file
        /// </summary>
        public static string LicenseFilePath { set { LicenseManager.LicenseFilePath = value; } }

        /// <summary>
        /// Runs once, before any member is used, and registers the fonts in the Windows fonts
        /// folder with FontFactory so that later FontFactory.GetFont lookups by name can find
        /// system fonts. The folder comes from the WINDIR environment variable; if it is unset, the
        /// concatenation with null yields just "\fonts".
        /// </summary>
        static PDFSnSManager() {
            string p = Environment.GetEnvironmentVariable("WINDIR") + "\\fonts";
            FontFactory.RegisterDirectory(p);
        }

        /// <summary>
        /// Return the position of the signature field in PDF coordinates
        /// </summary>
        private static System.Drawing.RectangleF ConvertSignaturePosition2PDFSpace(iTextSharp.text.Rectangle f, iTextSharp.text.Rectangle pageRotated)
        {
            // Converts a bottom-left-origin PDF rectangle into one with a top-left origin relative
            // to the page box: X is measured from the page's left edge and Y downward from its
            // top, while the size is kept. Example: a field with left 150 and top 700 on a box
            // with left 0 and top 842 gives X 150, Y 142.
            return new System.Drawing.RectangleF(
                                f.Left - pageRotated.Left,
                                pageRotated.Top - f.Top,
                                f.Width,
                                f.Height);
        }

        /// <summary>
        /// Return the rectangle of the desired position
        /// </summary>
        private static iTextSharp.text.Rectangle Convert(
            SignaturePosition.DefaultSignaturePosition p,
            RectangleF rect,
            Rectangle pageSize)
        {
            // Every preset builds a top-left-origin screen rectangle, which
            // PdfHelpers.ScreenRectToPDFRect then maps into the page's PDF space. For the corner
            // and center presets, only rect's width and height matter. TopLeft and Custom pass
            // rect through as given, so only for those do its X and Y count. Example: BottomRight
            // with a 200x50 rect on a 595x842 page gives the screen rectangle (395, 792, 200, 50).
            RectangleF rectToFill = rect;

            switch (p)
            {
                case SignaturePosition.DefaultSignaturePosition.TopLeft:
                return PdfHelpers.ScreenRectToPDFRect(rectToFill, pageSize);

                case SignaturePosition.DefaultSignaturePosition.TopRight:
                return PdfHelpers.ScreenRectToPDFRect(
                    new RectangleF(pageSize.Width - rectToFill.Width, 0f, rectToFill.Width, rectToFill.Height), pageSize);

                case SignaturePosition.DefaultSignaturePosition.Center:
                // The halves are cast to int, so fractions are truncated before centering.
                // Example: a 595-wide page gives 297 and a 201-wide rect gives 100, so X is 197.
                Point pc = new Point((int)(pageSize.Width / 2), (int)(pageSize.Height / 2));
                Point ps = new Point((int)(rectToFill.Width / 2), (int)(rectToFill.Height / 2));
                return PdfHelpers.ScreenRectToPDFRect(
                    new RectangleF(pc.X - ps.X, pc.Y - ps.Y, rectToFill.Width, rectToFill.Height), pageSize);

                case SignaturePosition.DefaultSignaturePosition.BottomLeft:
                return PdfHelpers.ScreenRectToPDFRect(
                    new RectangleF(0f, pageSize.Height - rectToFill.Height, rectToFill.Width, rectToFill.Height), pageSize);

                case SignaturePosition.DefaultSignaturePosition.BottomRight:
                return PdfHelpers.ScreenRectToPDFRect(
                    new RectangleF(pageSize.Width - rectToFill.Width, pageSize.Height - rectToFill.Height, rectToFill.Width, rectToFill.Height), pageSize);

                case SignaturePosition.DefaultSignaturePosition.Custom:
                return PdfHelpers.ScreenRectToPDFRect(rect, pageSize);
            }

            return null;
        }

        /// <summary>
        /// Return a list of pages specified inside a PDFSnSSignaturePoliy
        /// </summary>
        private static int[] ParsePages(SignaturePosition p, int numberOfPages)
        {
            int[] pages;
            int i;

            // Page numbers are 1-based, as iTextSharp expects. First gives {1}, Last gives
            // {numberOfPages}, and All gives 1..numberOfPages (for example {1,2,3} for three
            // pages). Any returns the caller's own Pages array rather than a copy, and any other
            // value returns null.
            switch (p.Page)
            {
                case SignaturePosition.PageType.First:
                return new int[1] { 1 };

                case SignaturePosition.PageType.Last:
                return new int[1] { numberOfPages };

                case SignaturePosition.PageType.All:
                pages = new int[numberOfPages];
                for (i = 0; i < numberOfPages; ++i)
                    pages[i] = i + 1;
                return pages;

                case SignaturePosition.PageType.Any:
                return p.Pages;
            }

            return null;
        }

        /// <summary>
        /// Adds an empty signature field to a PDF
        /// </summary>
        /// <param name="input">The input bytes</param>
        /// <param name="output">The signed bytes</param>
        /// <param name="esf">The signature's information to be added</param>
        public static void CreateEmptySignatureField(byte[] input, out byte[] output, EmptySignatureField esf, string verificationId) {
            //BEFORE ANYTHING ELSE
            CheckLicense(_logger, verificationId);

            // An empty branch means the call is not serialized: with IgnoreLicense or a
            // non-desktop edition, the work runs even if another call is in progress. On the
            // desktop path, a busy flag makes the method return with output set to null.
            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false) {
                    _isRunning = true;
                }
                else {
                    output = null;
                    return;
                }
            }

            try {
                output = null;

                // Pages are taken straight from Position.Pages rather than through ParsePages, so
                // that array must list the target pages whatever Page says. An empty array leaves
                // output null.
                SignaturePosition sp = esf.Position;
                PdfReader TMPReader = new PdfReader(input);

                for (int i = 0; i < sp.Pages.Length; ++i) {
                    using (MemoryStream OutputMemoryStream = new MemoryStream()) {
                        // The stamper opens in append mode ('\0' keeps the PDF version, true
                        // appends), so each field goes into its own incremental update on top of
                        // the previous pass's output.
                        PdfStamper stamper = new PdfStamper(TMPReader, OutputMemoryStream, '\0', true);
                        PdfFormField sf = PdfFormField.CreateSignature(stamper.Writer);

                        // position of the signature
                        iTextSharp.text.Rectangle pageSize =
                            TMPReader.GetBoxSize(sp.Pages[i], "trimbox");


                        // box not present
                        if (pageSize == null)
                            pageSize = TMPReader.GetPageSize(sp.Pages[i]);

                        // Rotates the page box once for each 90 degrees of the page's rotation,
                        // swapping width and height each time. The preset is therefore placed
                        // relative to the page as displayed; for example, Rotate 270 turns the box
                        // three times.
                        int rotation = TMPReader.GetPageRotation(sp.Pages[i]); // page rotated 90°

                        while (rotation > 0) {
                            pageSize = pageSize.Rotate(); // rotate the pagesize
                            rotation -= 90;
                        }

                        // Normalize orders the corners so that Width and Height, read by Convert,
                        // are positive.
                        pageSize.Normalize();
                        iTextSharp.text.Rectangle rect = Convert(sp.Position, sp.Rect, pageSize);

                        //
                        // Setup the signature field
                        //

                        sf.SetWidget(rect, null);
                        // FLAGS_PRINT makes the empty field's widget appear when the document is
                        // printed.
                        sf.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;
                        sf.Put(iTextSharp.text.pdf.PdfName.Da, new iTextSharp.text.pdf.PdfString("1"));
                        // The first page keeps esf.Name and later pages get the name plus "1" plus
                        // the page number, so the names stay distinct. Example: name "Sig" with
                        // pages {1,3} yields "Sig" and "Sig13".
                        sf.FieldName = (i == 0) ? esf.Name : (esf.Name + "1" + sp.Pages[i]);
                        sf.Page = sp.Pages[i];
                        stamper.AddAnnotation(sf, sp.Pages[i]);

                        stamper.Close();

                        // output is overwritten on every pass, so after the loop it holds the
                        // bytes with all fields added.
                        output = OutputMemoryStream.ToArray();

                        // The next page is stamped on a reader of this pass's output; the last
                        // pass skips this because nothing further is added.
                        if (i < sp.Pages.Length - 1)
                            TMPReader = new PdfReader(output);
                    }
                } // end for
            }
            catch (Exception f) {
                throw f;
            }
            finally {
                _isRunning = false;
            }
        }


        /// <summary>
        /// Adds an empty signature field to a PDF
        /// </summary>
        /// <param name="inputFile">The input file path</param>
        /// <param name="outputFile">The output file path</param>
        /// <param name="esf">The signature's information to be added</param>
        public static void CreateEmptySignatureField(
            string inputFile, string outputFile, EmptySignatureField esf, PDFCredentials Credentials, string verificationId) {
            //BEFORE ANYTHING ELSE
            CheckLicense(_logger, verificationId);

            // Same guard as the byte overload: unguarded for ignored or non-desktop licenses, and
            // a silent return when a desktop call is already running.
            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false) {
                    _isRunning = true;
                }
                else {
                    return;
                }
            }

            try {
                SignaturePosition sp = esf.Position;
                // DetermineReader applies the owner password for PasswordCredentials and opens
                // without a password when Credentials is null.
                PdfReader TMPReader = DetermineReader(inputFile, Credentials);

                for (int i = 0; i < sp.Pages.Length; ++i) {
                    using (MemoryStream OutputMemoryStream = new MemoryStream()) {
                        PdfStamper stamper = new PdfStamper(TMPReader, OutputMemoryStream, '\0', true);
                        PdfFormField sf = PdfFormField.CreateSignature(stamper.Writer);

                        // position of the signature
                        iTextSharp.text.Rectangle pageSize =
                            TMPReader.GetBoxSize(sp.Pages[i], "trimbox");


                        // box not present
                        if (pageSize == null)
                            pageSize = TMPReader.GetPageSize(sp.Pages[i]);

                        // As in the byte overload, the page box is rotated per 90 degrees and
                        // normalized, so that the preset matches the displayed page.
                        int rotation = TMPReader.GetPageRotation(sp.Pages[i]); // page rotated 90°

                        while (rotation > 0) {
                            pageSize = pageSize.Rotate(); // rotate the pagesize
                            rotation -= 90;
                        }

                        pageSize.Normalize();
                        iTextSharp.text.Rectangle rect = Convert(sp.Position, sp.Rect, pageSize);

                        //
                        // Setup the signature field
                        //

                        sf.SetWidget(rect, null);
                        sf.Flags = iTextSharp.text.pdf.PdfAnnotation.FLAGS_PRINT;
                        sf.Put(iTextSharp.text.pdf.PdfName.Da, new iTextSharp.text.pdf.PdfString("1"));


                        // Naming differs from the byte overload: a single page keeps esf.Name, but
                        // with several pages every field, the first included, gets the name plus
                        // "1" plus its page. Example: "Sig" on pages {2,5} gives "Sig12" and
                        // "Sig15".
                        if (sp.Pages.Length == 1)
                            sf.FieldName = esf.Name;
                        else
                            sf.FieldName = esf.Name + "1" + sp.Pages[i];

                        sf.Page = sp.Pages[i];
                        stamper.AddAnnotation(sf, sp.Pages[i]);

                        stamper.Close();

                        byte[] temp = OutputMemoryStream.ToArray();

                        // Intermediate revisions stay in memory; only the result of the last page
                        // is written to outputFile, and with an empty Pages array no file is
                        // written.
                        if (i < sp.Pages.Length - 1)
                            TMPReader = new PdfReader(temp);
                        else
                            File.WriteAllBytes(outputFile, temp);
                    }
                } // end for                
            }
            catch (Exception f) {
                throw f;
            }
            finally {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Parses the rights included in a PDFSnSPrintRights object to set during file securing.
        /// </summary>
        private static int PDFPermissions(Permissions psp) {
            // Builds the permission bit mask for encryption. A null Permissions object yields the
            // full set of rights listed below; otherwise the mask starts at 0 and ORs in only the
            // rights that are enabled.
            int permissions = 0;

            if (psp == null)
                return PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_MODIFY_CONTENTS | PdfWriter.ALLOW_COPY |
                       PdfWriter.ALLOW_MODIFY_ANNOTATIONS | PdfWriter.ALLOW_FILL_IN |
                       PdfWriter.ALLOW_SCREENREADERS | PdfWriter.ALLOW_ASSEMBLY;

            // Printing uses raw bit values rather than PdfWriter constants: it always adds 4, and
            // High resolution also adds 2048. Example: printing at low resolution plus copying
            // gives 4 | ALLOW_COPY.
            if (psp.AllowPrinting == true) {
                if (psp.PrintingResolution == Resolution.High)
                    permissions |= 4 | 2048;

                else
                    permissions |= 4;
            }

            if (psp.AllowContentModification == true)
                permissions |= PdfWriter.ALLOW_MODIFY_CONTENTS;

            if (psp.AllowCopyAndExtraction == true)
                permissions |= (int)PdfWriter.ALLOW_COPY;

            if (psp.AllowCommenting == true)
                permissions |= (int)PdfWriter.ALLOW_MODIFY_ANNOTATIONS;

            if (psp.AllowFormFilling == true)
                permissions |= (int)PdfWriter.ALLOW_FILL_IN;

            if (psp.AllowDocumentAssembly == true)
                permissions |= (int)PdfWriter.ALLOW_ASSEMBLY;

            if (psp.EnableTextAccess == true)
                permissions |= (int)PdfWriter.ALLOW_SCREENREADERS;

            return permissions;
        }

        /// <summary>
        /// Calculate the hash upon the given stream
        /// </summary>
        /// <param name="data"></param>
        /// <param name="hashAlgorithm"></param>
        /// <returns></returns>
        private static byte[] CalculateHash(Stream data, HashAlgorithm hashAlgorithm) {

            // Streams the data through the hash in 8192-byte chunks, so a large byte range is
            // never held in memory at once. The stream is read from its current position to its
            // end and is neither rewound nor closed.
            int bytesRead = 0;
            byte[] buffer = new byte[8192];

            // Read chunk by chunk
            while ((bytesRead = data.Read(buffer, 0, 8192)) > 0) {
                hashAlgorithm.TransformBlock(buffer, 0, bytesRead, buffer, 0);
            }

            // A zero-length final block completes the computation; Hash holds the digest only
            // after this call.
            hashAlgorithm.TransformFinalBlock(buffer, 0, 0);

            // Return the hash
            return hashAlgorithm.Hash;
        }

        /// <summary>
        /// Formats the given time using the selected format
        /// </summary>
        /// <param name="time"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string PDFDateToString(DateTime time, SigningDateTextObject.DateFormat format) {
            // Maps each DateFormat to a format string. The first five patterns use hh, the 12-hour
            // hour with no AM/PM marker, so 14:05 prints as 02:05. K adds the offset for local
            // times such as DateTime.Now. Formats not listed return null.
            switch (format) {
                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_TIME_ZONE_EU:
                return time.ToString("dd/MM/yyyy hh:mm:ss K", System.Globalization.DateTimeFormatInfo.InvariantInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_TIME_ZONE_US:
                return time.ToString("MM/dd/yyyy hh:mm:ss K", DateTimeFormatInfo.InvariantInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.FULL_DAY_DATE_TIME_ZONE:
                return time.ToString("f K", DateTimeFormatInfo.CurrentInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_TIME_EU:
                return time.ToString("dd/MM/yyyy hh:mm:ss", DateTimeFormatInfo.InvariantInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_TIME_US:
                return time.ToString("MM/dd/yyyy hh:mm:ss", DateTimeFormatInfo.InvariantInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_EU:
                return time.ToString("dd/MM/yyyy", DateTimeFormatInfo.InvariantInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_US:
                return time.ToString("MM/dd/yyyy", DateTimeFormatInfo.InvariantInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.DATE_TIME_YYYY_MM_DD:
                return time.ToString("yyyy-MM-dd HH:mm zzzz", DateTimeFormatInfo.InvariantInfo);

                // Same custom pattern as DATE_TIME_YYYY_MM_DD, but formatted with the current
                // culture instead of the invariant one.
                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.REGIONAL_SETTINGS_LONG:
                return time.ToString("yyyy-MM-dd HH:mm zzzz", DateTimeFormatInfo.CurrentInfo);

                case PDFSnSLib.Policy.SigningDateTextObject.DateFormat.REGIONAL_SETTINGS_SHORT:
                return time.ToString("f", DateTimeFormatInfo.CurrentInfo);
            }

            return null;
        }

        /// <summary>
        /// Fills the signature's field
        /// </summary>
        /// <param name="s"></param>
        /// <param name="appearanceObject"></param>
        /// <param name="SignerString"></param>
        /// <param name="embed"></param>
        /// <param name="stamper"></param>
        private static void GenerateSignatureAppearance(iTextSharp.text.pdf.PdfTemplate s, SignatureAppearanceObject appearanceObject, string SignerString, bool embed, PdfStamper stamper) {

            // Draws one appearance object into the template. Text objects build an optional
            // "Label: " prefix, then pick the text by subtype, set the fill colour and font,
            // center it and optionally frame it. Image objects are scaled and centered, with a
            // 2-point inset when bordered. Objects of any other type draw nothing.
            if (appearanceObject as TextObject != null) {
                TextObject to = appearanceObject as TextObject;

                string fillString = string.Empty;

                // Iff labels are shown
                if (to.ShowLabels)
                    fillString = to.Label + ": ";

                if (to as SignedByTextObject != null) // HERE IS SIGNEDBY
                {
                    // With SignByType.Certificate the signer's simple name from the certificate is
                    // shown; otherwise the object's own Text is.
                    if (((SignedByTextObject)to).SignbyType == PDFSnSLib.Policy.SignByType.Certificate)
                        fillString += SignerString;
                    else
                        fillString += to.Text;
                }
                else {
                    if (to as SigningDateTextObject != null) // HERE IS SIGNEDDATE
                    {
                        SigningDateTextObject sdto = (SigningDateTextObject)to;
                        // The date shown is the time the appearance is drawn, taken from
                        // DateTime.Now, not a value read from the signature dictionary.
                        fillString += PDFDateToString(DateTime.Now, sdto.Format);
                    }
                    else // HERE IS PLAINOBJECT
                        fillString += to.Text;
                }

                s.SetColorFill(new Color(to.Color));

                // The font is chosen after fillString is complete, because the final text is
                // passed along with the font settings and the embedding flag.
                BaseFont bf = ScreenUtilsFont(stamper, to, embed, fillString);

                // Fix rectangles necessary to draw the text
                Rectangle borderRect = PdfHelpers.ScreenRectToPDFRect(to.BorderRect,
                                                                       s.BoundingBox);
                Rectangle boundsRect = PdfHelpers.ScreenRectToPDFRect(to.Bounds,
                                                                       s.BoundingBox);

                s.BeginText();
                // The font is enlarged beyond the configured size: below 10 by 2 points, otherwise
                // by 4. For example, 9 becomes 11 and 12 becomes 16.
                s.SetFontAndSize(bf, (to.Font.Size < 10f) ? to.Font.Size + 2 : to.Font.Size + 4);

                // Centers the text bounds inside the border rectangle, with a 1-point left and
                // 3-point bottom offset. Example: a 100x40 border at (0,0) with 60x20 bounds puts
                // the text origin at x 21, y 13.
                s.SetTextMatrix(
                    borderRect.Left + 1 + (borderRect.Width / 2 - boundsRect.Width / 2),
                    borderRect.Bottom + 3 + (borderRect.Height / 2 - boundsRect.Height / 2));

                s.ShowText(fillString);
                s.EndText();
                if (to.Border) {
                    borderRect.Border = iTextSharp.text.Rectangle.RECTANGLE;
                    borderRect.BorderColor = new Color(to.BoderColor);
                    borderRect.BorderWidth = 1.0f;
                    s.Rectangle(borderRect);
                }
            }
            else {
                if (appearanceObject as ImageObject != null) {
                    ImageObject io = (ImageObject)appearanceObject;

                    iTextSharp.text.Image testImg = iTextSharp.text.Image.GetInstance(io.Image, (Color)null);
                    testImg.Alignment = iTextSharp.text.Image.MIDDLE_ALIGN | iTextSharp.text.Image.UNDERLYING;

                    Rectangle borderRect = PdfHelpers.ScreenRectToPDFRect(io.BorderRect,
                                                                           s.BoundingBox);
                    Rectangle boundsRect = PdfHelpers.ScreenRectToPDFRect(io.Bounds,
                                                                           s.BoundingBox);

                    if (io.Border) {
                        // With a border, the image sits 2 points in from the centered position and
                        // is scaled to fit 4 points less in each dimension, so it stays clear of
                        // the 1-point frame drawn below.
                        testImg.SetAbsolutePosition(borderRect.Left + 2 + (borderRect.Width / 2 - boundsRect.Width / 2),
                                                    borderRect.Bottom + 2 + (borderRect.Height / 2 - boundsRect.Height / 2));
                        testImg.ScaleToFit(boundsRect.Width - 4, boundsRect.Height - 4);

                        borderRect.Border = iTextSharp.text.Rectangle.RECTANGLE;
                        borderRect.BorderColor = new Color(io.BoderColor);
                        borderRect.BorderWidth = 1.0f;
                        s.Rectangle(borderRect);
                    }
                    else {

                        testImg.SetAbsolutePosition(borderRect.Left + (borderRect.Width / 2 - boundsRect.Width / 2),
                            borderRect.Bottom + (borderRect.Height / 2 - boundsRect.Height / 2));

                        testImg.ScaleToFit(boundsRect.Width, boundsRect.Height);
                    }

                    s.AddImage(testImg);
                } // end if
            }
        }

        /// <summary>
        /// Resolves the font for a text object from the document being stamped, its font settings,
        /// the embedding flag and the text to draw.
        /// </summary>
        private static BaseFont ScreenUtilsFont(PdfStamper stamper, TextObject to, bool embed, string fillString) {
            return PdfHelpers.GetBaseFont(stamper.Reader, to.Font, embed, fillString);
        }

        /// <summary>
        /// Draws the visible appearance of a signature
        /// </summary>
        private static void SetupSignatureAppearance(PdfSignatureAppearance sap, FilledSignatureField field, string signerName, bool trial, bool embed, PdfStamper stamper) {
            // Acro6Layers selects the layered appearance. Drawing goes to layer 2 through an
            // intermediate template sized to the appearance's Location, into which every
            // appearance object is drawn in list order. The template is then turned into an image
            // and fitted into the layer.
            sap.Acro6Layers = true;
            PdfTemplate layer = sap.GetLayer(2);
            SignatureAppearance appearance = field.Appearance;
            PdfTemplate template = layer.CreateTemplate(appearance.Location.Width, appearance.Location.Height);

            foreach (SignatureAppearanceObject appearanceObject in appearance.Objects) {
                GenerateSignatureAppearance(template, appearanceObject, signerName, embed, stamper);
            }

            // The trial overlay is drawn when the policy is marked as trial or the cached license
            // state is Trial.
            if (trial || _licStat == LicenseState.Trial) {
                template.SetColorFill(Color.Red);
                template.BeginText();

                iTextSharp.text.Font font = null;
                PrIndirectReference fontReference;
                string fontName = "";

                if (embed)
                    font = FontFactory.GetFont(fontName, "", true);
                else
                    font = FontFactory.GetFont(fontName, "", false);

                BaseFont bf = font.GetCalculatedBaseFont(false);
                bool fontEmbedded = PdfHelpers.IsFontAlreadyEmbedded(stamper.Reader, out fontReference, fontName);

                // When embedding is requested and the font is already embedded in the document,
                // the embedded font is reused, unless FontHasAllChars reports missing glyphs, in
                // which case the FontFactory font is used.
                if (fontEmbedded && embed) {
                    bf = BaseFont.CreateFont(fontReference);

                    if (!PdfHelpers.FontHasAllChars(bf, ""))
                        bf = font.GetCalculatedBaseFont(false);
                }

                // The overlay text is fitted, at up to 72 points, into a box one quarter of the
                // template's width and height, and drawn right-aligned near the top edge.
                Rectangle textRect = new Rectangle(template.BoundingBox.Right * 25f / 100f, template.BoundingBox.Top * 25f / 100f);
                float fontSize = PdfSignatureAppearance.FitText(font, "", textRect, 72f, PdfWriter.RUN_DIRECTION_DEFAULT);

                template.SetFontAndSize(bf, fontSize);
                template.ShowTextAligned(PdfContentByte.ALIGN_RIGHT, "", template.Width, template.Height - textRect.Height, 0f);
                template.EndText();
            }

            iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(template);
            RectangleF imageRect = new RectangleF();
            // Keeps the template's aspect ratio while fitting it into the layer, and centers it
            // along the spare axis. Example: a 200x100 template (ratio 2) in a 100x100 layer
            // (ratio 1) becomes 100x50 at Y 25; a taller template would instead fill the height
            // and be centered horizontally.
            float imageRatio = image.Width / image.Height;
            float layerRatio = layer.BoundingBox.Width / layer.BoundingBox.Height;

            if (imageRatio > layerRatio) {
                imageRect.Width = layer.BoundingBox.Width;
                imageRect.Height = layer.BoundingBox.Width / imageRatio;
                imageRect.X = 0f;
                imageRect.Y = (layer.BoundingBox.Height - imageRect.Height) / 2f;
            }
            else {
                imageRect.Height = layer.BoundingBox.Height;
                imageRect.Width = layer.BoundingBox.Height * imageRatio;
                imageRect.X = (layer.BoundingBox.Width - imageRect.Width) / 2f;
                imageRect.Y = 0f;
            }

            image.SetAbsolutePosition(imageRect.X, imageRect.Y);
            image.ScaleAbsolute(imageRect.Width, imageRect.Height);
            layer.AddImage(image);

            // A 1-point frame around the whole layer is added only when the appearance's
            // BorderColor is not Color.Empty.
            if (!appearance.BorderColor.IsEmpty) {
                Rectangle borderRect = layer.BoundingBox;
                borderRect.Border = iTextSharp.text.Rectangle.RECTANGLE;
                borderRect.BorderColor = new Color(appearance.BorderColor);
                borderRect.BorderWidth = 1f;
                layer.Rectangle(layer.BoundingBox);
            }

            // The appearance's metadata mirrors the field. Sign sets SignDate again just before
            // the signature dictionary is built.
            sap.SignDate = DateTime.Now;
            sap.Reason = field.Reason;
            sap.Location = field.Location;
            sap.Contact = field.ContactInfo;
        }

        /// <summary>
        /// Adds the legal notice of the field to the signer's signed attributes
        /// </summary>
        private static void AddLegalNotice(FilledSignatureField field, SigningInfo signing) {
            // Encodes the field's LegalNotice as a DER PrintableString and adds the encoded bytes
            // to the signer's signed attributes, so it becomes part of the signed data when Sign
            // runs later.
            DerPrintableString notice = new DerPrintableString(field.LegalNotice);
            signing.Signer.SignedAttributes.Add("", notice.GetEncoded());
        }

        /// <summary>
        /// Collects the OCSP responses and CRLs found during the revocation checks
        /// </summary>
        private static RevocationData BuildRevocationData(Dictionary<X500DN, RevocationDetail> details, SigningInfo signing, Logger logger) {
            // Flattens the per-certificate revocation results into one RevocationData holding OCSP
            // responses and CRLs. It returns null when nothing usable was found, and leaves an
            // array unset when its list is empty.
            logger.Debug("");

            List<OcspResponse> ocspResponses = new List<OcspResponse>();
            List<CertificateList> crls = new List<CertificateList>();

            foreach (KeyValuePair<X500DN, RevocationDetail> entry in details) {
                RevocationDetail detail = entry.Value;

                // A certificate without a detail is logged and skipped rather than failing the
                // whole collection.
                if (detail == null) {
                    logger.Error("" + entry.Key.DistinguishedName.Name);
                    continue;
                }

                foreach (KeyValuePair<X500DN, IList<RevocationInfo>> summary in detail.RevocationSummary) {
                    IList<RevocationInfo> infos = summary.Value;
                    // Only the last RevocationInfo in each summary list is considered for
                    // embedding.
                    RevocationInfo lastInfo = infos[infos.Count - 1];

                    if (lastInfo.RevocationProvider == "")
                        continue;

                    if (lastInfo.RevocationProvider == "")
                        continue;

                    RevocationInfo.RevocationDS revocationObject = lastInfo.RevocationObject;

                    // Entries with no revocation object or no DER bytes cannot be embedded and are
                    // skipped after logging.
                    if (revocationObject == null || revocationObject.DerBytes.Length == 0) {
                        logger.Error("" + entry.Key.DistinguishedName.Name);
                        continue;
                    }

                    try {
                        switch (revocationObject.Type) {
                            case RevocationInfo.RevocationDS.RevocationDSType.OCSPResponse:
                            logger.Info("");
                            OcspResponse ocspResponse = OcspResponse.GetInstance(Asn1Object.FromByteArray(revocationObject.DerBytes));
                            OcspResp ocspResp = new OcspResp(ocspResponse);
                            // The cast requires a basic OCSP response; only ArgumentException is
                            // caught below, so other failures here leave the method.
                            BasicOcspResp basicResponse = (BasicOcspResp)ocspResp.GetResponseObject();

                            // Duplicate OCSP responses, as judged by the ASN.1 objects' equality,
                            // are embedded once.
                            if (!ocspResponses.Contains(ocspResponse))
                                ocspResponses.Add(ocspResponse);
                            break;

                            case RevocationInfo.RevocationDS.RevocationDSType.CRL:
                            CertificateList crl = CertificateList.GetInstance(Asn1Object.FromByteArray(revocationObject.DerBytes));

                            if (crls.Contains(crl))
                                break;

                            // The size is counted in whole kilobytes by integer division, so 1500
                            // bytes count as 1 KB. A MaxCRLEmbedSizeKBs of 0 means no limit;
                            // otherwise a CRL is embedded only if its size does not exceed the
                            // limit.
                            int crlSizeKBs = revocationObject.DerBytes.Length / 1024;
                            logger.Info("" + crlSizeKBs);

                            if (signing.LongTerm.MaxCRLEmbedSizeKBs == 0 ||
                                signing.LongTerm.MaxCRLEmbedSizeKBs >= crlSizeKBs) {
                                logger.Info("" + crl.Issuer.ToString());
                                crls.Add(crl);
                            }
                            else {
                                logger.Info("");
                            }
                            break;

                            default:
                            logger.Error("" + entry.Key.DistinguishedName.Name);
                            break;
                        }
                    }
                    catch (ArgumentException ex) {
                        // A malformed entry that makes the parsers throw ArgumentException is
                        // logged, and collection continues with the next summary.
                        logger.ErrorException(string.Empty, ex);
                    }
                }
            }

            if (crls.Count == 0 && ocspResponses.Count == 0)
                return null;

            RevocationData data = new RevocationData();

            if (crls.Count > 0)
                data.CRLs = crls.ToArray();

            if (ocspResponses.Count > 0)
                data.OCSPResponses = ocspResponses.ToArray();

            return data;
        }

        /// <summary>
        /// The timestamp server that the signer's certificate names in its Adobe timestamp extension, or null
        /// </summary>
        private static string GetTimestampUrl(X509Certificate certificate) {
            Asn1OctetString value = certificate.GetExtensionValue(new DerObjectIdentifier("1.2.840.113583.1.1.9.1"));
            if (value == null)
                return null;

            // The extension's octets are parsed as a sequence whose second element is a
            // GeneralName. Only a URI-tagged name yields a URL; other tags give null, and a
            // sequence with fewer than two elements throws.
            GeneralName location = GeneralName.GetInstance(Asn1Sequence.GetInstance(value.GetOctets())[1]);
            return location.TagNo == GeneralName.UniformResourceIdentifier ? DerIA5String.GetInstance(location.Name).GetString() : null;
        }

        /// <summary>
        /// Checks the signer's chain and embeds the revocation data in the signed attributes
        /// </summary>
        private static void EmbedRevocationData(IRevocationChecker checker, RevArgs args, SigningInfo signing, Logger logger) {
            // Checks the signer chain as of now, builds the embeddable revocation data and stores
            // it in the signed attributes before the hash is signed. It does nothing when the
            // check returns null (a checker gave no answer) or when nothing embeddable was found.
            args.Logger = logger;
            args.VerificationTime = new DateTime?(DateTime.Now);

            RevocationStatus chainStatus;
            Dictionary<X500DN, RevocationDetail> details = CheckRevocation(checker, args, signing.Signer.CertChain, out chainStatus);

            if (details == null)
                return;

            logger.Info("");
            RevocationData data = BuildRevocationData(details, signing, logger);

            if (data == null)
                return;

            logger.Debug("");

            // The data goes under PDFSnSSigner.AdobeProprietaryOID, replacing any earlier value;
            // Verify later looks up the same key for embedded revocation data.
            if (signing.Signer.SignedAttributes.ContainsKey(PDFSnSSigner.AdobeProprietaryOID))
                signing.Signer.SignedAttributes[PDFSnSSigner.AdobeProprietaryOID] = data.GetEncoded();
            else
                signing.Signer.SignedAttributes.Add(PDFSnSSigner.AdobeProprietaryOID, data.GetEncoded());
        }

        /// <summary>
        /// Adds a signature timestamp from the first authority that answers with a valid token
        /// </summary>
        private static byte[] AddSignatureTimestamp(byte[] signature, List<TimestampingAuthorityInfo> authorities, bool abortOnFailure, ConnectionInfo connection, Logger logger) {
            // Timestamps the signature value: the first signer's signature bytes are hashed with
            // SHA-1 and sent as the request imprint. Authorities are tried in list order until one
            // returns a token that validates. If none succeeds, the method throws when
            // abortOnFailure is set and otherwise returns the signature unchanged.
            CmsSignedData signedData = new CmsSignedData(signature);
            IEnumerator signers = signedData.GetSignerInfos().GetSigners().GetEnumerator();
            signers.MoveNext();
            SignerInformation signer = (SignerInformation)signers.Current;

            byte[] signatureBytes = signer.GetSignature();
            HashAlgorithm sha1 = new SHA1Managed();
            byte[] hash = sha1.ComputeHash(signatureBytes);

            TimeStampRequestGenerator generator = new TimeStampRequestGenerator();

            foreach (TimestampingAuthorityInfo authority in authorities) {
                // The generator is shared across authorities, so a policy set for one authority
                // stays in effect for later ones that have no policy of their own.
                generator.SetCertReq(authority.AskForTSACert);

                if (!string.IsNullOrEmpty(authority.Policy))
                    generator.SetReqPolicy(authority.Policy);

                SecureRandom random = new SecureRandom();
                // With AddNonce, a random non-negative int from SecureRandom goes into the request
                // as the nonce, and response.Validate below compares it.
                TimeStampRequest request = generator.Generate(TspAlgorithms.Sha1, hash,
                    authority.AddNonce ? BigInteger.ValueOf(random.Next()) : null);

                try {
                    logger.Info("" + authority.Address);
                    TimeStampResponse response = WebRequestHelper.RequestTimestamp(authority, request.GetEncoded(), connection);
                    logger.Info("");

                    try {
                        response.Validate(request);
                        logger.Info("");

                        TimeStampToken token = response.TimeStampToken;
                        X509Certificate[] tsaCertificates = PdfHelpers.GetTimeStampCertificates(token);

                        // A token without TSA certificates cannot be validated here, so the next
                        // authority is tried.
                        if (tsaCertificates == null || tsaCertificates.Length == 0) {
                            logger.Info("");
                            continue;
                        }

                        PdfHelpers.GetFirstSigner(token.ToCmsSignedData());

                        // Tries the TSA certificates from last to first and stops at the first one
                        // that validates the token. If even the first fails, the exception is
                        // rethrown and handled by the catches below, which log it and move on to
                        // the next authority.
                        for (int index = tsaCertificates.Length - 1; index >= 0; --index) {
                            try {
                                token.Validate(tsaCertificates[index]);
                                logger.Info("" + tsaCertificates[index].SubjectDN);
                                logger.Info("" + tsaCertificates[index].IssuerDN);
                                break;
                            }
                            catch (Exception ex) {
                                if (index == 0) {
                                    logger.Info("" + ex.Message);
                                    throw;
                                }
                            }
                        }

                        logger.Info("" + token.TimeStampInfo.GenTime.ToLocalTime());

                        DerSet tokenSet = new DerSet(new Asn1InputStream(token.GetEncoded()).ReadObject());
                        Asn1Set attributes = new DerSet(new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.IdAASignatureTimeStampToken, tokenSet));
                        Org.BouncyCastle.Asn1.Cms.AttributeTable unsignedAttributes = new Org.BouncyCastle.Asn1.Cms.AttributeTable(attributes);

                        // The token becomes the signer's only unsigned attribute, replacing any
                        // existing unsigned attributes. The signer set is then rebuilt with just
                        // this signer.
                        signer = SignerInformation.ReplaceUnsignedAttributes(signer, unsignedAttributes);

                        SignerInformationStore store = new SignerInformationStore(new SignerInformation[] { signer });
                        signedData = CmsSignedData.ReplaceSigners(signedData, store);

                        return signedData.GetEncoded();
                    }
                    catch (TspValidationException ex) {
                        logger.Info("" + ex.Message);
                    }
                    catch (TspException ex) {
                        logger.Info("" + ex.Message);
                    }
                }
                catch (TSPValidationException ex) {
                    logger.Info("" + ex.Message);
                    throw;
                }
                catch (WebException ex) {
                    logger.Info("" + ex.Message);
                }
                catch (Exception ex) {
                    logger.Info("" + ex.Message);
                }
            }

            if (abortOnFailure)
                throw new TSPValidationException(string.Empty);

            return signature;
        }

        /// <summary>
        /// Signs a field using an already opened stamper
        /// </summary>
        private static void Sign(PdfStamper stamper, PDFSnSPolicy s, FilledSignatureField field, int page, ConnectionInfo connection, Logger logger) {
            // Signs one field on an open stamper. It positions and draws the appearance, fills the
            // signature dictionary, may embed revocation data, reserves room for the signature,
            // hashes the byte range, signs the hash externally and closes the stamper. The order
            // matters: signed attributes must be final before the size estimate and PreClose, and
            // the hash must be computed after PreClose and before Close.
            SigningInfo signing = s.Signing;
            PdfSignatureAppearance sap = stamper.SignatureAppearance;
            X509CertificateParser parser = new X509CertificateParser();

            // Only the signer's own certificate is given to SetCrypto, and with no private key.
            // The signature bytes come from signing.Signer.Sign, not from iTextSharp.
            X509Certificate[] chain = new X509Certificate[] { parser.ReadCertificate(signing.Signer.SignerCert.RawData) };
            sap.SetCrypto(null, chain, null, null);

            logger.Info(string.Concat("", signing.Signer.SignerCert.FriendlyName, "", signing.Signer.SignerCert.SerialNumber, ""));

            SignaturePosition position = field.Position;
            string signerName = signing.Signer.SignerCert.GetNameInfo(X509NameType.SimpleName, false);

            if (position != null) {
                logger.Info("");

                // A named field reuses an existing signature field; otherwise a new widget is
                // placed on the given page from the position preset, after rotating and
                // normalizing the page box as CreateEmptySignatureField does.
                if (field.Name != null) {
                    logger.Info("" + field.Name);
                    sap.SetVisibleSignature(field.Name);
                }
                else {
                    Rectangle pageSize = stamper.Reader.GetBoxSize(page, "trimbox");

                    // box not present
                    if (pageSize == null)
                        pageSize = stamper.Reader.GetPageSize(page);

                    int rotation = stamper.Reader.GetPageRotation(page);

                    while (rotation > 0) {
                        pageSize = pageSize.Rotate();
                        rotation -= 90;
                    }

                    pageSize.Normalize();
                    Rectangle rect = Convert(position.Position, position.Rect, pageSize);

                    logger.Info("" + page);
                    sap.SetVisibleSignature(rect, page, field.Name);
                }

                // Fonts are embedded only when a conformance check is configured with EnablePDFA.
                SetupSignatureAppearance(sap, field, signerName, signing.IsTrial, s.ConformanceCheckInfo != null && s.ConformanceCheckInfo.EnablePDFA, stamper);
            }
            else {
                logger.Info("");

                // An invisible signature has no appearance to carry the trial overlay, so in trial
                // mode text is appended to the Reason instead.
                if (signing.IsTrial)
                    field.Reason += "";
                else if (_licStat == LicenseState.Trial)
                    field.Reason += "";
            }

            if (field.LegalNotice != null) {
                AddLegalNotice(field, signing);
                logger.Info("");
            }

            logger.Debug("");

            // With the AdbePkcs7Sha1 sub-filter, the PKCS#7 object carries the SHA-1 digest of the
            // signed byte range as its content; Verify compares that digest against one it
            // computes itself.
            PdfSignature dic = new PdfSignature(PdfName.AdobePpkms, PdfName.AdbePkcs7Sha1);
            dic.Name = signerName;
            dic.Date = new PdfDate(DateTime.Now);
            sap.SignDate = DateTime.Now;
            dic.Reason = field.Reason;
            dic.Location = field.Location;
            dic.Contact = field.ContactInfo;
            sap.CryptoDictionary = dic;

            if (field.Certify) {
                switch (field.CertifyLevel) {
                    case CertifyLevel.NoChangesAllowed:
                    logger.Info("");
                    break;

                    case CertifyLevel.FormFilling:
                    logger.Info("");
                    break;

                    case CertifyLevel.FormFillingAndAnnotations:
                    logger.Info("");
                    break;
                }

                // The CertifyLevel enum value is cast directly to iTextSharp's certification
                // level.
                sap.CertificationLevel = (int)field.CertifyLevel;
            }

            LongTermSigningInfo longTerm = signing.LongTerm;
            string timestampUrl = GetTimestampUrl(chain[0]);

            // A certificate that names a timestamp server takes precedence: revocation data is
            // then embedded with OcspCrlRevocationChecker, whatever the long-term settings say.
            // Otherwise embedding happens only when the long-term settings ask for it, using the
            // ARP checker or the PSS provider. Both branches need a certificate chain.
            if (!string.IsNullOrEmpty(timestampUrl) && signing.Signer.CertChain != null) {
                RevArgs args = new RevArgs();

                if (signing.PSSRevProviderInfo != null) {
                    args.OCSPRevInfo = signing.PSSRevProviderInfo.OCSPRevInfo;
                    args.CRLRevInfo = signing.PSSRevProviderInfo.CRLRevInfo;
                }

                args.ConnectionInfo = connection;
                EmbedRevocationData(new OcspCrlRevocationChecker(), args, signing, logger);
            }
            else if (longTerm != null && longTerm.EmbedSignerRevInfo && signing.Signer.CertChain != null) {
                RevArgs args = new RevArgs();
                IRevocationChecker checker;

                if (signing.Verification.RevocationProvider == RevocationProvider.ARP) {
                    checker = new App.Revocation.RevocationChecker();
                    args.ARPServerInfo = signing.ARPServers;
                }
                else {
                    checker = new PSSRevProvider();

                    if (signing.PSSRevProviderInfo != null) {
                        args.OCSPRevInfo = signing.PSSRevProviderInfo.OCSPRevInfo;
                        args.CRLRevInfo = signing.PSSRevProviderInfo.CRLRevInfo;
                    }
                }

                args.ConnectionInfo = connection;
                EmbedRevocationData(checker, args, signing, logger);
            }

            // Estimates the bytes to reserve for the signature: 10000 plus the signed attributes
            // plus the chain certificates, or the signer certificate alone. Example: attributes of
            // 3000 and 500 bytes and certificates of 1200 and 1100 bytes give 15800.
            int estimatedSize = 10000;

            if (signing.Signer.SignedAttributes.Count > 0) {
                foreach (KeyValuePair<string, byte[]> attribute in signing.Signer.SignedAttributes)
                    estimatedSize += attribute.Value.Length;
            }

            if (signing.Signer.CertChain != null) {
                foreach (X509Certificate2 certificate in signing.Signer.CertChain)
                    estimatedSize += certificate.RawData.Length;
            }
            else {
                estimatedSize += signing.Signer.SignerCert.RawData.Length;
            }

            System.util.NullValueDictionary<PdfName, int> exclusions = new System.util.NullValueDictionary<PdfName, int>();
            // The exclusion is counted in hex characters plus the two angle brackets, so 15800
            // bytes reserve 31602 characters.
            exclusions[PdfName.Contents] = estimatedSize * 2 + 2;
            sap.PreClose(exclusions);

            logger.Debug("");
            // RangeStream covers the whole document except the reserved Contents gap, so it can be
            // read only after PreClose.
            byte[] hash = CalculateHash(sap.RangeStream, new SHA1CryptoServiceProvider());

            logger.Debug("");
            byte[] signature = signing.Signer.Sign(hash, field.SigningAlgorithm);

            // The timestamp source follows the same precedence as revocation embedding: the
            // certificate's timestamp URL, with nonce and certificate request on and failures
            // tolerated, or else the configured authorities.
            if (!string.IsNullOrEmpty(timestampUrl)) {
                logger.Info("");

                List<TimestampingAuthorityInfo> authorities = new List<TimestampingAuthorityInfo>();
                TimestampingAuthorityInfo authority = new TimestampingAuthorityInfo(timestampUrl);
                authority.AskForTSACert = authority.AddNonce = true;
                authorities.Add(authority);

                signature = AddSignatureTimestamp(signature, authorities, false, connection, logger);
            }
            else if (longTerm != null && longTerm.EmbedTimestamp) {
                logger.Info("");
                signature = AddSignatureTimestamp(signature, longTerm.TimestampingAuthorities, longTerm.AbortSigningOnTSAFailure, connection, logger);
            }

            // The final signature, including any timestamp token, must fit in estimatedSize bytes,
            // otherwise Array.Copy throws; the unused tail stays zero-padded so the string matches
            // the reserved length.
            byte[] contents = new byte[estimatedSize];
            Array.Copy(signature, 0, contents, 0, signature.Length);

            logger.Debug("");

            PdfDictionary update = new PdfDictionary();
            update.Put(PdfName.Contents, new PdfString(contents).SetHexWriting(true));
            // Close writes the Contents value into the reserved gap. Its key and length must match
            // the exclusion passed to PreClose.
            sap.Close(update);
        }

        /// <summary>
        /// Signs a PDF File.
        /// </summary>
        /// <param name="input">The input file path</param>
        /// <param name="output">The output file path</param>
        /// <param name="s">The PDFSnSSignaturePolicy describing how the file should be signed</param>
        public static void Sign(
            string input, string output, PDFSnSPolicy s) {
            // The policy's logger also becomes the static logger used elsewhere.
            _logger = s.Logger;

            //BEFORE ANYTHING ELSE
            CheckLicense(s.Logger, s.VerificationID);

            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false) {
                    _isRunning = true;
                }
                else {
                    return;
                }
            }

            try {
                PdfReader TMPReader = DetermineReader(input, s.Credentials);

                // Each signature field is signed in turn on the revision produced by the previous
                // one. With a position, every page chosen by ParsePages gets its own revision;
                // without one, a single invisible signature is made.
                for (int k = 0; k < s.Signing.Signatures.Count; ++k) {
                    SignatureField fileSignatureField = s.Signing.Signatures[k];

                    // In order to validate rev infos, we should have each revisions
                    byte[] TMPOutput = null;

                    // position of the signature
                    SignaturePosition sp = fileSignatureField.Position;

                    //
                    // For each page, at first sign the page, then edit the PDF to be signed next
                    //

                    if (sp != null) {
                        int[] pages = ParsePages(sp, TMPReader.NumberOfPages);

                        foreach (int i in pages) {
                            using (MemoryStream OutputMemoryStream = new MemoryStream()) {
                                // CreateSignature in append mode, with '\0' to keep the PDF
                                // version and no temporary file, adds each signature as an
                                // incremental update, so earlier signatures keep covering their
                                // own revisions.
                                PdfStamper stamper = PdfStamper.CreateSignature(
                                    TMPReader, OutputMemoryStream, '\0', null, true);

                                PdfHelpers.SetConformance(stamper, s.ConformanceCheckInfo);

                                // The cast yields null for a field that is not a
                                // FilledSignatureField.
                                Sign(stamper, s, fileSignatureField as FilledSignatureField, i, s.Connection, s.Logger);

                                TMPOutput = OutputMemoryStream.ToArray();

                                TMPReader.Close();

                                // The next pass must read the new revision; for
                                // PasswordCredentials it is reopened with the owner password, and
                                // with no credentials without one.
                                if (s.Credentials != null)
                                {
                                    if (s.Credentials as PasswordCredentials != null)
                                    {
                                        PasswordCredentials passwordCred
                                            = s.Credentials as PasswordCredentials;
                                        TMPReader = new PdfReader(
                                            TMPOutput, Encoding.ASCII.GetBytes(passwordCred.OwnerPassword));
                                    }
                                }
                                else {
                                        TMPReader = new PdfReader(TMPOutput);
                                }
                            }
                        }
                    }
                    else {
                        // No position: invisible signature

                        using (MemoryStream OutputMemoryStream = new MemoryStream()) {
                            PdfStamper stamper = PdfStamper.CreateSignature(
                                TMPReader, OutputMemoryStream, '\0', null, true);

                            PdfHelpers.SetConformance(stamper, s.ConformanceCheckInfo);

                            Sign(stamper, s, fileSignatureField as FilledSignatureField, -1, s.Connection, s.Logger);

                            TMPOutput = OutputMemoryStream.ToArray();

                            // The next field is signed on this revision, as on the visible path.
                            TMPReader.Close();
                            TMPReader = s.Credentials as PasswordCredentials != null
                                ? new PdfReader(TMPOutput, Encoding.ASCII.GetBytes(((PasswordCredentials)s.Credentials).OwnerPassword))
                                : new PdfReader(TMPOutput);
                        }
                    }

                    // The file is written only after the last field, from the revision of its last
                    // page; an empty Signatures list writes nothing.
                    if (k == s.Signing.Signatures.Count - 1) {
                        File.WriteAllBytes(output, TMPOutput);
                    }
                }

                if (TMPReader != null)
                    TMPReader.Close();
            }
            catch (PdfXConformanceException) {
                // PDF/X conformance failures are reported as PdfConformanceException with guidance
                // text.
                throw new PdfConformanceException("The document is not PDF/X-1a2001 compliant."
                                + Environment.NewLine + Environment.NewLine +
                                "To resolve this problem you can either:" + Environment.NewLine +
                                "\t* disable conformance check" + Environment.NewLine +
                                "\t* enable pdfaConformance" + Environment.NewLine);
            }

            catch (Exception f) {
                throw f;
            }
            finally {
                _isRunning = false;
            }
        }


        public static void Seal(string inputFile, string outputFile, PDFSnSPolicy s) {
            CheckLicense(s.Logger, s.VerificationID);

            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false) {
                    _isRunning = true;
                }
                else {
                    return;
                }
            }

            try {
                // All sealing work is done by the configured sealer on the input path; this method
                // only writes the returned bytes to outputFile.
                byte[] evenBytes = s.Sealing.Sealer.Seal(inputFile);

                File.WriteAllBytes(outputFile, evenBytes);
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Encrypts and signs in a single stamper that is not in append mode, so encryption and
        /// signatures are written in one pass of the output stream.
        /// </summary>
        public static void SignSeal(string inputFile, string outputFile, PDFSnSPolicy s) {
            CheckLicense(s.Logger, s.VerificationID);

            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false) {
                    _isRunning = true;
                }
                else {
                    return;
                }
            }

            try {
                PdfReader r = new PdfReader(inputFile);
                using (MemoryStream bos = new MemoryStream()) {
                    PdfStamper stp = PdfStamper.CreateSignature(r, bos, '\0');

                    if (s.Sealing.Sealer is PasswordBasedSealer) {
                        PasswordBasedSealer pbs = (PasswordBasedSealer)s.Sealing.Sealer;

                        // AES_128 selects ENCRYPTION_AES_128; any other algorithm value falls back
                        // to STANDARD_ENCRYPTION_128.
                        int encAlg = (pbs.EncryptionAlgorithm == EncryptionAlgorithm.AES_128)
                                  ? PdfWriter.ENCRYPTION_AES_128 : PdfWriter.STANDARD_ENCRYPTION_128;

                        int permissions = PDFPermissions(pbs.Permissions);

                        stp.SetEncryption(encAlg, pbs.OpenPassword, pbs.PermissionsPassword, permissions);
                    }
                    else {
                        if (s.Sealing.Sealer is CertificateBasedSealer) {
                            CertificateBasedSealer cbs = (CertificateBasedSealer)s.Sealing.Sealer;

                            int encAlg = (cbs.EncryptionAlgorithm == EncryptionAlgorithm.AES_128)
                                      ? PdfWriter.ENCRYPTION_AES_128 : PdfWriter.STANDARD_ENCRYPTION_128;

                            // Certificate-based sealing gives each recipient its own certificate
                            // and permission mask, matched by index. A sealer of any other type
                            // leaves the document unencrypted.
                            X509Certificate[] cert = new X509Certificate[cbs.Recipients.Length];
                            int[] permissions = new int[cbs.Recipients.Length];

                            X509CertificateParser _cp = new X509CertificateParser();

                            for (int i = 0; i < cbs.Recipients.Length; ++i) {
                                cert[i] = _cp.ReadCertificate(cbs.Recipients[i].Certificate.RawData);
                                permissions[i] = PDFPermissions(cbs.Recipients[i].Permissions);
                            }

                            stp.SetEncryption(cert, permissions, encAlg);
                        }
                    }

                    // The first field decides the path: with no position there, every field gets
                    // page -1; otherwise each field gets the first page its own position resolves
                    // to.
                    if (s.Signing.Signatures[0].Position == null) {
                        foreach (var item in s.Signing.Signatures) {
                            Sign(stp, s, item as FilledSignatureField, -1, s.Connection, s.Logger);
                        }
                    }
                    else {
                        foreach (var item in s.Signing.Signatures) {
                            int[] page = ParsePages(item.Position, r.NumberOfPages);

                            Sign(stp, s, item as FilledSignatureField, page[0], s.Connection, s.Logger);
                        }
                    }


                    File.WriteAllBytes(outputFile, bos.ToArray());
                }
            }
            catch (Exception ex) {
                throw ex;
            }
            finally {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Rotates a PDF file 
        /// </summary>
        /// <param name="filename">Input file path</param>
        /// <param name="ri">The rotation options</param>
        public static void RotatePDF(string filename, RotationInfo ri) {
            // Adds RotationAngle to each page's Rotate entry without reducing it modulo 360. For
            // example, 270 plus 180 is stored as 450.
            PdfReader pdfReader = new PdfReader(filename);
            int numberOfPages = pdfReader.NumberOfPages;

            for (int i = 1; i <= numberOfPages; ++i) {
                int pageRotation = pdfReader.GetPageRotation(i);
                PdfDictionary pageN = pdfReader.GetPageN(i);

                pageN.Put(PdfName.Rotate, new PdfNumber(pageRotation + ri.RotationAngle));
            }

            Stream pdfStamper = new MemoryStream();
            try {
                PdfStamper stamper = new PdfStamper(pdfReader, pdfStamper);
                // RotateContents false leaves the page contents untouched, so only the Rotate
                // entry changes how viewers display the page.
                stamper.RotateContents = false;
                stamper.Close();

                // The source file is overwritten with the result. ToArray still works after the
                // stamper has closed the MemoryStream.
                File.WriteAllBytes(filename, ((MemoryStream)pdfStamper).ToArray());
            }
            finally {
                pdfStamper.Dispose();
            }
        }

        /// <summary>
        /// Rotates a PDF file 
        /// </summary>
        /// <param name="filename">Input file path</param>
        /// <param name="ri">The rotation options</param>
        public static void RotatePDF(ref byte[] filename, RotationInfo ri) {
            PdfReader pdfReader = new PdfReader(filename);
            int numberOfPages = pdfReader.NumberOfPages;

            for (int i = 1; i <= numberOfPages; ++i) {
                int pageRotation = pdfReader.GetPageRotation(i);
                PdfDictionary pageN = pdfReader.GetPageN(i);

                pageN.Put(PdfName.Rotate, new PdfNumber(pageRotation + ri.RotationAngle));
            }

            Stream pdfStamper = new MemoryStream();
            try {
                PdfStamper stamper = new PdfStamper(pdfReader, pdfStamper);
                stamper.RotateContents = false;
                stamper.Close();

                // Replaces the caller's array reference with the rotated document.
                filename = ((MemoryStream)pdfStamper).ToArray();
            }
            finally {
                pdfStamper.Dispose();
            }
        }

        /// <summary>
        /// Merges some PDF files
        /// </summary>
        /// <param name="mergingInfo">The options</param>
        public static void MergeFiles(MergingInfo mergingInfo) {
            // Copies every page of every input file, in order, into a new document written to
            // OutputFile, undoing each page's rotation so the pages appear upright. Progress
            // events report Initializing with the file count, Servicing with the number of files
            // done after each file, and Stopping with 0 from finally, even on failure.
            try {
                int pageoffset = 1;
                int pagecounter = 0;


                PdfReader reader = new PdfReader(mergingInfo.InputFiles[pagecounter]);
                int n = reader.NumberOfPages;

                Document document = new Document(reader.GetPageSizeWithRotation(1));
                PdfWriter writer = PdfWriter.GetInstance(document,
                    new FileStream(mergingInfo.OutputFile, FileMode.Create));
                document.Open();

                iTextSharp.text.pdf.PdfContentByte cb = writer.DirectContent;
                iTextSharp.text.pdf.PdfImportedPage page;
                int rotation;
                int i = 0;

                mergingInfo.OnProgressStatusEvent(mergingInfo.InputFiles.Count, MergingInfo.ProgressState.Initializing);

                while (pagecounter < mergingInfo.InputFiles.Count) {
                    i = 0;

                    while (i < n) {
                        i++;

                        // The page size applies to the page opened by NewPage, so it is set first,
                        // using the rotated size of the source page.
                        document.SetPageSize(reader.GetPageSizeWithRotation(i));
                        document.NewPage();

                        page = writer.GetImportedPage(reader, i);
                        rotation = reader.GetPageRotation(i);

                        // The matrices turn the imported page to match its rotation. For 90
                        // degrees, (0,-1,1,0,0,H) maps (x,y) to (y, H-x). A portrait 595x842 page
                        // with Rotate 90 has a rotated size of 842x595, so H is 595 and the
                        // content fills the landscape page.
                        if (rotation == 90) {
                            cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(i).Height);
                        }
                        else if (rotation == 270) {
                            cb.AddTemplate(page, 0, 1f, -1f, 0, reader.GetPageSizeWithRotation(i).Width, 0);
                        }
                        else if (rotation == 180) {
                            cb.AddTemplate(page, -1f, 0, 0, -1f, reader.GetPageSizeWithRotation(i).Width, reader.GetPageSizeWithRotation(i).Height);
                        }
                        else {
                            cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                        }

                        pageoffset++;
                    }

                    pagecounter++;
                    mergingInfo.OnProgressStatusEvent(pagecounter, MergingInfo.ProgressState.Servicing);

                    // The next file's reader is opened only while files remain, and its page count
                    // drives the inner loop.
                    if (pagecounter < mergingInfo.InputFiles.Count) {
                        reader = new PdfReader(mergingInfo.InputFiles[pagecounter]);
                        n = reader.NumberOfPages;
                    }
                }

                document.Close();
            }
            catch (Exception de) {
                // The error goes to standard error before being rethrown to the caller.
                Console.Error.WriteLine(de.Message);
                Console.Error.WriteLine(de.StackTrace);

                throw de;
            }
            finally {
                mergingInfo.OnProgressStatusEvent(0, MergingInfo.ProgressState.Stopping);
            }
        }

        /// <summary>
        /// Activates the library and allows to perform all operations (if the license still allows). License file path must be set first.
        /// Returns true if the activation is successful and the license is not expired.
        /// </summary>
        public static bool Activate(string verificationId, Logger logger) {
            LicenseManager ah;
            // The activation result is returned, but ValidateLicense runs afterwards to refresh
            // the cached state, and it throws for NotSet or TrialExpired. Activate can therefore
            // raise an exception instead of returning false.
            bool isActivated = (ah = new LicenseManager(logger)).ActivateWithSerial(verificationId);

            ValidateLicense(logger, string.Empty);

            return isActivated;
        }

        /// <summary>
        /// Retrieves info about the license without activating it. License file path must be set first.
        /// </summary>
        public static string LicenseInfo(string verificationId, Logger logger) {
            LicenseManager ah = new LicenseManager(logger);
            // This also overwrites the cached license state, using an empty verification id. Any
            // state without a case below, IgnoreLicense included, gets the default message.
            ah.InitializeLicenseMode(string.Empty, out _licStat, out _licUsage);

            switch (_licStat) {
                case LicenseState.NotSet:
                return "License status is not set; license file could be invalid or missing. Call LicenseFilePath to set the license path, if set correctly make sure the license is valid.";

                case LicenseState.Activated:
                return "License is correct, activated and available for use.";

                case LicenseState.Trial:
                return "This license is in trial period and it's available for use.";

                case LicenseState.TrialExpired:
                return "The trial period has expired; please acquire a full license or contact support for assistance.";

                default:
                return "Invalid value for the license status";
            }
        }

        # region HELPERS

        /// <summary>
        /// Revalidates only when no usable state is cached, so once Activated, Trial or
        /// IgnoreLicense is stored, later calls skip the license manager.
        /// </summary>
        private static void CheckLicense(Logger logger, string verificationId) {
            if (_licStat == LicenseState.NotSet || _licStat == LicenseState.TrialExpired)
                ValidateLicense(logger, verificationId);
        }

        private static void ValidateLicense(Logger logger, string verificationId) {
            LicenseManager ah = new LicenseManager(logger);
            // The state is stored before the switch, so a failing state remains cached and the
            // next CheckLicense call retries validation.
            ah.InitializeLicenseMode(verificationId, out _licStat, out _licUsage);

            switch (_licStat) {
                case LicenseState.NotSet:
                throw new Exception("Invalid License FilePath");

                case LicenseState.TrialExpired:
                throw new TrialExpireException(
                    "The trial period has expired; please acquire a full license or contact support for assistance.");

                case LicenseState.Trial:
                    break;
                case LicenseState.Activated:
                    break;
                case LicenseState.IgnoreLicense:
                    break;
                default:
                throw new Exception("Unknow error, contact support");
            }
        }

        private static void InsertSignatureTimestamp(
            Org.BouncyCastle.Asn1.Cms.Attribute ts, DateTimeProperties RetTime, Org.BouncyCastle.Asn1.Cms.Attribute ocspAttribute, PDFSnSPolicy s) {
            // Starts as NotTrusted and only becomes trusted through the chain check below. Every
            // early return therefore leaves the timestamp untrusted, with DateTime and
            // DateTimeFrom still as the caller set them.
            RetTime.TimestampStatus = TrustStatus.NotTrusted;

            Org.BouncyCastle.Asn1.Cms.ContentInfo ci = Org.BouncyCastle.Asn1.Cms.ContentInfo.GetInstance(ts.AttrValues[0]);
            TimeStampToken token = new TimeStampToken(new CmsSignedData(ci));

            X509Certificate[] _signedTimestampCertificates = PdfHelpers.GetTimeStampCertificates(token);

            if (_signedTimestampCertificates == null || _signedTimestampCertificates.Length == 0) {
                s.Logger.Info("TSA Certs is not available. Maybe the TSAAuthority didn't add its own cert in the timestamp");
                return;
            }

            // Tries the certificates from last to first and stops at the first that validates the
            // token. If even the first fails, it returns without recording the timestamp.
            for (int index = _signedTimestampCertificates.Length - 1; index >= 0; --index) {
                try {
                    token.Validate(_signedTimestampCertificates[index]);
                }
                catch {
                    if (index == 0) {
                        s.Logger.Info("TSA Certs are all invalid. One of their cert did not pass checking?");
                        return;
                    }
                    else {
                        continue;
                    }
                }
                break;
            }

            SignerInformation tsInfo = PdfHelpers.GetFirstSigner(token.ToCmsSignedData());
            // The first certificate that verifies the token's signer supplies the time and the
            // trust check; the break at the end means no later certificate is considered.
            foreach (X509Certificate x509Certificate in _signedTimestampCertificates) {
                if (!tsInfo.Verify(x509Certificate))
                    continue;

                RetTime.DateTime = token.TimeStampInfo.GenTime.ToLocalTime();

                s.Logger.Debug("Found a matched timestamp, timestamp time = " +
                    token.TimeStampInfo.GenTime.ToLocalTime());
                s.Logger.Debug(" by " + x509Certificate.SubjectDN.ToString());

                // Self-issued certificates are left out of the extra certificates passed to chain
                // building.
                List<X509Certificate2> _cc = new List<X509Certificate2>();

                foreach (X509Certificate _c in _signedTimestampCertificates) {

                    if (PdfHelpers.IsSelfIssued(_c))
                        continue;

                    _cc.Add(new X509Certificate2(_c.GetEncoded()));
                }

                // A null verification time is passed, so chain trust is checked as of now.
                RetTime.TimestampStatus = ChainTrustVerifier.VerifyChainTrust(new X509Certificate2(x509Certificate.GetEncoded()), _cc.ToArray(),
                                                                        null, out RetTime.tsaCertificateChain, out RetTime.tsaChainStatus);


                string chainString = string.Empty;

                if (RetTime.TimestampStatus == TrustStatus.Trusted) {
                    for (int j = 0; j < RetTime.tsaCertificateChain.Count; ++j) {
                        chainString += RetTime.tsaCertificateChain[j].GetNameInfo(X509NameType.SimpleName, false);

                        if (j + 1 < RetTime.tsaCertificateChain.Count) {
                            chainString += " --> ";
                        }
                    }

                    s.Logger.Info("TIMESTAMP certificate chain validation OK - Chain: " +
                                    chainString);
                }
                else {
                    s.Logger.Info("TIMESTAMP certificate chain validation FAILED - Error: " +
                                    RetTime.TimestampStatus.ToString()
                                    );
                }

                RetTime.ValidationTime = DateTime.Now;
                RetTime.DateTimeFrom = SignatureClock.TSAClock;

                // Revocation of the TSA chain is checked only for a trusted chain when the policy
                // asks for it, preferring the embedded data passed in ocspAttribute. Any status
                // other than Good demotes the timestamp to NotTrusted.
                if (RetTime.TimestampStatus == TrustStatus.Trusted &&
                    s.Signing.Verification.ToCheckRevocation == true) {
                    RetTime.TSARevocationDetails = CheckRevocation(
                        RetTime.TSACertificateChain, ocspAttribute, s,
                        new DateTime?(RetTime.ValidationTime),
                        out RetTime.tsaRevocationDetailFrom,
                        out RetTime.tsaChainRevocationStatus);

                    if (RetTime.TSAChainRevocationStatus != RevocationStatus.Good) {
                        RetTime.TimestampStatus = TrustStatus.NotTrusted;
                    }
                }

                break;
            }
        }

        private static Dictionary<X500DN, RevocationDetail> CheckRevocation(
            IRevocationChecker checker,
            RevArgs args,
            List<X509Certificate2> certChain,
            out RevocationStatus chainStatus) {
            // Checks each certificate of a leaf-first chain and folds the results into
            // chainStatus: Revoked sticks once seen, any status other than Good or Revoked becomes
            // Unknown unless Revoked was seen, and Good changes nothing. Example: Good, Unknown,
            // Good gives Unknown; Good, Revoked, Unknown gives Revoked.
            chainStatus = RevocationStatus.Good;

            Dictionary<X500DN, RevocationDetail> revDetails = new Dictionary<X500DN, RevocationDetail>();

            X509CertificateParser per = new X509CertificateParser();

            for (int i = 0; i < certChain.Count; ++i) {
                X509Certificate c = per.ReadCertificate(certChain[i].RawData);

                X500DN key = new X500DN(certChain[i].SubjectName);

                // ignore checking root certificate
                if (PdfHelpers.IsCertificateAuthority(c) && PdfHelpers.IsSelfIssued(c)) {
                    args.Logger.Info(certChain[i].GetNameInfo(X509NameType.SimpleName, false) +
                        "] is self-signed, ignoring revocation checks...");

                    RevocationDetail rootDetail = new RevocationDetail();
                    rootDetail.RevStatus = RevocationStatus.Good;

                    if (chainStatus == RevocationStatus.Good)
                        chainStatus = rootDetail.RevStatus;

                    RevocationInfo rootInfo = new RevocationInfo();

                    if (checker is Licensing.RevocationChecker)
                        rootInfo.SourceAddress = "";

                    rootInfo.RevocationProvider = "";
                    rootInfo.RevStatus = rootDetail.RevStatus;
                    rootInfo.RevocationReason = rootDetail.RevocationReason;
                    rootDetail.RevocationSummary.Add(key, rootInfo);

                    revDetails.Add(key, rootDetail);
                    continue;
                }

                // Certificates carrying the id-pkix-ocsp-nocheck extension are likewise recorded
                // as Good without a query.
                if (c.GetExtensionValue(OcspObjectIdentifiers.PkixOcspNocheck) != null) {
                    args.Logger.Info(certChain[i].GetNameInfo(X509NameType.SimpleName, false) +
                        "] has PKIX id-pkix-ocsp-nocheck extension, ignoring revocation checks...");

                    RevocationDetail nocheckDetail = new RevocationDetail();
                    nocheckDetail.RevStatus = RevocationStatus.Good;

                    if (chainStatus == RevocationStatus.Good)
                        chainStatus = nocheckDetail.RevStatus;

                    RevocationInfo nocheckInfo = new RevocationInfo();

                    if (checker is Licensing.RevocationChecker)
                        nocheckInfo.SourceAddress = "";

                    nocheckInfo.RevocationProvider = "";
                    nocheckInfo.RevStatus = nocheckDetail.RevStatus;
                    nocheckInfo.RevocationReason = nocheckDetail.RevocationReason;
                    nocheckDetail.RevocationSummary.Add(key, nocheckInfo);

                    revDetails.Add(key, nocheckDetail);
                    continue;
                }

                args.TargetCert = certChain[i];
                // The issuer is the next certificate in the list, so the chain must be ordered
                // leaf first; the last certificate is treated as its own issuer.
                args.IssuerCert = ((i + 1 < certChain.Count)) ? certChain[i + 1] : certChain[i];

                RevocationDetail detail = checker.CheckRevocation(args);

                // One missing answer discards everything: the method returns null instead of a
                // partial result.
                if (detail == null)
                    return null;

                switch (detail.RevStatus) {
                    case RevocationStatus.Good:
                    if (chainStatus == RevocationStatus.Good)
                        chainStatus = detail.RevStatus;

                    break;

                    case RevocationStatus.Revoked:
                    chainStatus = detail.RevStatus;
                    break;

                    default:
                    if (chainStatus != RevocationStatus.Revoked)
                        chainStatus = RevocationStatus.Unknown;
                    break;
                }

                revDetails.Add(key, detail);
            }

            return revDetails;
        }

        private static Dictionary<X500DN, RevocationDetail> CheckRevocation(
            List<X509Certificate2> certChain,
            Org.BouncyCastle.Asn1.Cms.Attribute ocspAttribute,
            PDFSnSPolicy s,
            DateTime? verificationTime,
            out RevocationDetailSource revDetailsSource,
            out RevocationStatus chainStatus) {
            // Chooses the revocation source for a chain. Data embedded in the signature is tried
            // first and returned if the whole chain comes out Good; otherwise the provider
            // configured in the policy does a fresh check. revDetailsSource reports which source
            // produced the returned details.
            RevArgs args = new RevArgs();

            args.VerificationTime = verificationTime;
            args.ConnectionInfo = s.Connection;
            args.Logger = s.Logger;

            if (s.Signing.PSSRevProviderInfo != null) {
                args.OCSPRevInfo = s.Signing.PSSRevProviderInfo.OCSPRevInfo;
                args.CRLRevInfo = s.Signing.PSSRevProviderInfo.CRLRevInfo;
            }

            // Embedded first
            IRevocationChecker provider = null;

            if (ocspAttribute != null && ocspAttribute.AttrValues.Count > 0) {
                RevocationData embedded = RevocationData.GetInstance(ocspAttribute.AttrValues[0]);
                // The embedded OCSP responses and CRLs are placed in the same args later passed to
                // the configured provider, so a fallback check still sees them.
                args.OCSPRevInfo.OcspResponses = embedded.OCSPResponses;
                args.CRLRevInfo.Crls = embedded.CRLs;
                revDetailsSource = RevocationDetailSource.Embedded;
                provider = new Licensing.RevocationChecker();
                s.Logger.Info("Revocation provider Embedded...");
                Dictionary<X500DN, RevocationDetail> revDetails = CheckRevocation(provider, args, certChain, out chainStatus);

                if ((chainStatus == RevocationStatus.Good) && (revDetails != null)) {
                    s.Logger.Info("Revocation status from embedded provider returned usable, skipping other providers");
                    return revDetails;
                }
            }

            // PSS is also the fallback for any provider value not listed here.
            switch (s.Signing.Verification.RevocationProvider) {
                case RevocationProvider.Windows:
                revDetailsSource = RevocationDetailSource.CAPI;
                provider = new App.Verification.CryptoApiRevocationChecker();
                break;

                case RevocationProvider.ARP:
                revDetailsSource = RevocationDetailSource.ARP;
                provider = new App.Revocation.RevocationChecker();
                args.ARPServerInfo = s.Signing.ARPServers;
                break;

                case RevocationProvider.PSS:
                default:
                revDetailsSource = RevocationDetailSource.PSS;
                provider = new PSSRevProvider();
                break;
            }
            s.Logger.Info("Revocation provider...");

            return CheckRevocation(provider, args, certChain, out chainStatus);
        }

        private static SignatureFieldProperties Verify(
            PdfReader r, string name, PDFSnSPolicy s, bool blankSignature) {
            // Verifies one named signature field and returns its properties. It returns null when
            // the field no longer has a position in the document. For a blank field it returns
            // after the name, page and visibility are set.
            AcroFields af = r.AcroFields;
            SignatureFieldProperties sfp = new SignatureFieldProperties();


            sfp.Name = name;
            sfp.Blank = blankSignature;

            float[] f = af.GetFieldPositions(name);

            if (f.Length == 0) {
                // Field has been deleted from document
                return null;
            }

            sfp.PageNo = (int)f[0];

            // Five position values whose upper-right corner is not above zero indicate a zero-size
            // widget, which is treated as an invisible signature.
            if (f.Length == 5 && f[3] <= 0 && f[4] <= 0) {
                sfp.Invisible = true;
            }

            if (blankSignature == true)
                return sfp;

            s.Logger.Info("----------------------");
            s.Logger.Info(name);
            s.Logger.Info("Verifying document\n");


            // Document information

            DocumentProperties dp = new DocumentProperties();
            dp.RevisionNo = af.GetRevision(name);
            dp.TotalRevisions = af.TotalRevisions;

            byte[] calculatedHash = null;

            // The revision this signature signed is extracted and reopened, so the digest is
            // recomputed over exactly the bytes that were signed, applying the owner password when
            // PasswordCredentials are given.
            Stream stream = af.ExtractRevision(name);

            byte[] bytes;
            PdfReader r2;

            try {
                bytes = null;
                bytes = PdfHelpers.ReadAllBytes(stream);
                r2 = null;

                if (s.Credentials == null) {
                    r2 = new PdfReader(bytes);
                    calculatedHash = PdfHelpers.CalculateHash(PdfHelpers.GetSHA1OfSignedPdfContent(name, r2, null), "SHA1");
                }
                else {
                    if (s.Credentials as PasswordCredentials != null) {
                        PasswordCredentials tmp = s.Credentials as PasswordCredentials;

                        r2 = new PdfReader(bytes, Encoding.ASCII.GetBytes(tmp.OwnerPassword));
                        calculatedHash = PdfHelpers.CalculateHash(PdfHelpers.GetSHA1OfSignedPdfContent(name, r2, s.Credentials), "SHA1");
                    }
                }
            }
            catch (Exception f3) {
                // If the revision cannot be read or decrypted, calculatedHash stays null, and the
                // comparison below then succeeds only when the signature carries no RsaData
                // digest.
                s.Logger.Error("Unable to decrypt encrypted pdf file, reason: " + f3.Message);
            }
            finally {
                if (stream != null) {
                    stream.Dispose();
                }
            }

            PdfPkcs7 pk = af.VerifySignature(name);

            sfp.Reason = pk.Reason;
            sfp.Location = pk.Location;

            // The revision counts as unmodified when the PKCS#7 signature verifies and any
            // embedded SHA-1 digest equals the one computed from the extracted revision.
            if (pk.Verify() && (pk.RsaData == null || Org.BouncyCastle.Utilities.Arrays.AreEqual(pk.RsaData, calculatedHash))) {
                dp.RevisionModified = false;
            }
            else {
                dp.RevisionModified = true;
            }


            // DocumentModified reflects later revisions appended after this signature, not
            // tampering with the signed bytes.
            dp.DocumentModified = !af.SignatureCoversWholeDocument(name);

            SignatureDictionary sig = new SignatureDictionary((PdfDictionary)af.GetSignatureDictionary(name));

            dp.CertifyLevel = (CertifyLevel)sig.GetCertificationLevel();
            sfp.Document = dp;


            //
            // signer properties
            // 

            DateTimeProperties dtp = new DateTimeProperties();

            dtp.DateTime = pk.SignDate;
            dtp.DateTimeFrom = SignatureClock.SignerClock;

            VerificationInfo vInfo = s.Signing.Verification;
            CmsSignedData signedData = new CmsSignedData(sig.Contents);

            SignerInformation SI = PdfHelpers.GetFirstSigner(signedData);

            // Adobe-signed timestamp
            Org.BouncyCastle.Asn1.Cms.AttributeTable SignedAttributes = SI.SignedAttributes;
            Org.BouncyCastle.Asn1.Cms.AttributeTable UnsignedAttributes = SI.UnsignedAttributes;


            if (UnsignedAttributes != null) {
                s.Logger.Debug("Extracting signed timestamp...");



                // A signature timestamp is taken from the first signer's unsigned attributes. The
                // embedded revocation data used for the TSA chain is read from the signed
                // attributes, and only when the policy asks for revocation checks.
                Org.BouncyCastle.Asn1.Cms.Attribute ContentAttr = UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];

                if (ContentAttr != null && ContentAttr.AttrValues.Count > 0) {
                    Org.BouncyCastle.Asn1.Cms.Attribute OcspAttrValue = null;

                    if (vInfo.ToCheckRevocation == true) {
                        if (SignedAttributes != null) {
                            s.Logger.Debug("Extracting Adobe-Signed revocation data...");

                            OcspAttrValue = SignedAttributes[new DerObjectIdentifier("1.2.840.113583.1.1.8")];
                        }
                    }

                    InsertSignatureTimestamp(ContentAttr, dtp, OcspAttrValue, s);
                }
            }

            sfp.DateTime = dtp;



            SignerProperties sigItem = new SignerProperties();

            sigItem.Name = pk.SignName;
            sigItem.ContactInfo = sig.Contact;

            if (SignedAttributes != null) {
                Org.BouncyCastle.Asn1.Cms.Attribute PdfLegalAttr = SignedAttributes[new DerObjectIdentifier(PDFSnSSigner.PdfLegalAttributeOID)];

                if (PdfLegalAttr != null) {
                    sfp.LegalText =
                        DerPrintableString.GetInstance(PdfLegalAttr.AttrValues[0]).GetString();
                }
            }

            // The chain is checked at the timestamp time only when the TSA clock is in use, the
            // timestamp is trusted and the policy asks for verification at the timestamp;
            // otherwise dobj stays null and the current time is used.
            DateTime? dobj = null;

            if (dtp.DateTimeFrom == SignatureClock.TSAClock
                && dtp.TimestampStatus == TrustStatus.Trusted
                && vInfo.VerifySignatureAt == SignatureVerificationTime.TimeStamp) {
                dobj = new DateTime?(dtp.DateTime);
            }

            X509Certificate[] certa = pk.Certificates;

            List<X509Certificate2> cc = new List<X509Certificate2>();

            // Self-issued certificates from the signature are left out of the extra certificates
            // passed to chain building.
            foreach (X509Certificate _c in certa) {
                if (PdfHelpers.IsSelfIssued(_c))
                    continue;

                cc.Add(new X509Certificate2(_c.GetEncoded()));
            }

            sigItem.TrustStatus = ChainTrustVerifier.VerifyChainTrust(
                                new X509Certificate2(pk.SigningCertificate.GetEncoded()),
                                cc.ToArray(),
                                dobj,
                                out sigItem.certificateChain,
                                out sigItem.chainStatus
                                );

            sigItem.ValidationTime =
            ((dobj != null) ? dobj.Value : DateTime.Now);

            if (sigItem.TrustStatus == TrustStatus.Trusted) {
                if (s.Signing.PolicyCheckingInfo != null) {
                    sigItem.PolicyCheckingResults = CertificatePolicyChecker.DoPolicyChecking(
                            sigItem.CertificateChain,
                            s.Signing.PolicyCheckingInfo);

                    // Any policy check result other than Successful demotes a trusted chain to
                    // NotTrusted.
                    foreach (PolicyCheckingResult pRes in sigItem.PolicyCheckingResults) {
                        if (pRes != PolicyCheckingResult.Successful) {
                            sigItem.TrustStatus = TrustStatus.NotTrusted;
                            break;
                        }
                    }
                }

                // Check only if trusted
                if (vInfo.ToCheckRevocation == true) {
                    Org.BouncyCastle.Asn1.Cms.Attribute OcspAttrValue = null;

                    if (SignedAttributes != null) {
                        OcspAttrValue = SignedAttributes[new DerObjectIdentifier(PDFSnSSigner.AdobeProprietaryOID)];
                    }

                    sigItem.RevocationDetails = CheckRevocation(
                        sigItem.CertificateChain, OcspAttrValue, s,
                        dobj,
                        out sigItem.revocationDetailFrom,
                        out sigItem.chainRevocationStatus);
                }
            }

            sfp.Signer = sigItem;

            // Final status: a modified revision is Invalid and unknown trust is Unknown. A trusted
            // chain with Good revocation is Valid when not certified, Invalid when
            // NoChangesAllowed has more than one revision, and Certified otherwise; Revoked and
            // other revocation states map to Revoked and Unknown. For other trust values, Status
            // is not assigned here. Example: trusted, Good, NoChangesAllowed with two revisions
            // gives Invalid.
            if (dp.RevisionModified == true) {
                sfp.Status = SignatureStatus.Invalid;
            }
            else {

                if (sigItem.TrustStatus == TrustStatus.Unknown) {
                    sfp.Status = SignatureStatus.Unknown;
                }
                else {
                    if (sigItem.TrustStatus == TrustStatus.Trusted) {
                        switch (sigItem.ChainRevocationStatus) {
                            case RevocationStatus.Good:
                            if (dp.CertifyLevel == CertifyLevel.NotCertified) {
                                sfp.Status = SignatureStatus.Valid;
                            }
                            else {
                                if (dp.CertifyLevel == CertifyLevel.NoChangesAllowed &&
                                    dp.TotalRevisions > 1) {
                                    sfp.Status = SignatureStatus.Invalid;
                                }
                                else {
                                    sfp.Status = SignatureStatus.Certified;
                                }
                            }
                            break;

                            case RevocationStatus.Revoked:
                            sfp.Status = SignatureStatus.Revoked;
                            break;

                            default:
                            sfp.Status = SignatureStatus.Unknown;
                            break;
                        }
                    }
                }
            }

            return sfp;
        }

        private static PdfReader DetermineReader(string path, PDFCredentials cred) {
            // A null credential opens the file without a password, and PasswordCredentials supply
            // the owner password as ASCII bytes. Any other credential type returns null.
            PdfReader reader = null;

            if (cred != null) {
                if (cred is PasswordCredentials) {
                    PasswordCredentials pcred = cred as PasswordCredentials;

                    reader = new PdfReader(path, Encoding.ASCII.GetBytes(pcred.OwnerPassword));
                }
            }
            else {
                reader = new PdfReader(path, (byte[])null);
            }

            return reader;
        }

        /// <summary>
        /// Byte-array counterpart of the path overload, with the same credential handling and the
        /// same null result for other credential types.
        /// </summary>
        private static PdfReader DetermineReader(byte[] path, PDFCredentials cred) {
            PdfReader reader = null;

            if (cred != null) {
                if (cred is PasswordCredentials) {
                    PasswordCredentials pcred = cred as PasswordCredentials;

                    reader = new PdfReader(path, Encoding.ASCII.GetBytes(pcred.OwnerPassword));
                }
            }
            else {
                reader = new PdfReader(path, (byte[])null);
            }

            return reader;
        }



        #endregion

        // Verification methods

        /// <summary>
        /// Verifies a file, identified by its path, against a specified field`s name using the given library's options. 
        /// </summary>
        public static SignatureFieldProperties Verify(string path, string name, PDFSnSPolicy s) {
            // Same guard as the signing methods; a desktop call made while another is running
            // returns null instead of properties.
            CheckLicense(s.Logger, s.VerificationID);

            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false)
                { _isRunning = true; }
                else {
                    SignatureFieldProperties propt = null;

                    return propt;
                }
            }

            try {
                PdfReader r = DetermineReader(path, s.Credentials);

                // The result can be null when the named field has no position in the document.
                SignatureFieldProperties properties = Verify(r, name, s, false);

                r.Close();

                return properties;
            }
            catch (Exception f) {
                throw f;

            }
            finally {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Verifies a file, identified by its bytes, against a specified field`s name using the given library's options. 
        /// </summary>
        public static SignatureFieldProperties Verify(byte[] bytes, string name, PDFSnSPolicy s) {
            CheckLicense(s.Logger, s.VerificationID);

            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false)
                { _isRunning = true; }
                else {
                    SignatureFieldProperties propt = null;

                    return propt;
                }
            }

            try {
                PdfReader r = DetermineReader(bytes, s.Credentials);

                SignatureFieldProperties properties = Verify(r, name, s, false);

                r.Close();

                return properties;
            }
            catch (Exception f) {
                throw f;

            }
            finally {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Verifies a file, identified by its path, using the given library's options.
        /// </summary>
        public static List<SignatureFieldProperties> Verify(string path, PDFSnSPolicy s) {
            // Verifies every signature field of the document, blank fields first and then signed
            // ones, in the order AcroFields reports them. The list can contain null entries for
            // fields that Verify could not locate.
            CheckLicense(s.Logger, s.VerificationID);

            if (_licStat == LicenseState.IgnoreLicense || _licUsage != LicenseEdition.Desktop) {
            }
            else {
                if (_isRunning == false)
                { _isRunning = true; }
                else {
                    List<SignatureFieldProperties> str = null;

                    return str;
                }
            }

            try {
                PdfReader r = DetermineReader(path, s.Credentials);
                IList<string> blankNames = r.AcroFields.GetBlankSignatureNames();
                IList<string> names = r.AcroFields.GetSignatureNames();

                int i = 0;

                // Don't miss any signature, even spurious ones (additional signature fields on pages)
                List<SignatureFieldProperties> items = new List<SignatureFieldProperties>();

                foreach (var item in blankNames) {
                    items.Add(Verify(r, item as string, s, true));

                    ++i;
                }

                foreach (var item in names) {
                    items.Add(Verify(r, item as string, s, false));

                    ++i;
                }


                return items;
            }
            catch (Exception ex) {
                throw ex;

            }
            finally {
                _isRunning = false;
            }
        }

        /// <summary>
        /// Describes a single signature field of the document
        /// </summary>
        /// <param name="r"></param>
        /// <param name="name"></param>
        /// <param name="blanksig"></param>
        /// <returns></returns>
        private static SignatureField EnumerateSingleSignatueField(PdfReader r, string name, bool blanksig) {
            // Describes one field without verifying it: its page and, for visible widgets, a
            // top-left-origin rectangle relative to the page box. Signed fields also get their
            // metadata, revision number and flags for an embedded timestamp and embedded
            // revocation data.
            AcroFields af = r.AcroFields;

            // Checks whether the current signature's field is empty
            bool blnkIsEmpty = blanksig;
            SignatureField sf;
            if (blnkIsEmpty == true) {
                sf = new EmptySignatureField();
                // this is a blank sigfield
            }
            else {
                sf = new FilledSignatureField();
                // .. and this is a filled one
            }
            sf.Name = name;
            float[] sigInfos = af.GetFieldPositions(name);

            // Parse signature's page location using sigInfos
            SignaturePosition sPos = new SignaturePosition();
            sPos.Position = SignaturePosition.DefaultSignaturePosition.Custom;
            sPos.Page = SignaturePosition.PageType.Any;
            sPos.Pages = new int[] { (int)sigInfos[0] };


            // Any non-zero corner coordinate marks the widget as visible; an all-zero rectangle
            // leaves Rect unset.
            Boolean _visibleSignature = ((sigInfos[1] != 00)
                                       || (sigInfos[2] != 00)
                                       || (sigInfos[3] != 00)
                                       || (sigInfos[4] != 00));

            if (_visibleSignature == true) {
                iTextSharp.text.Rectangle tmpRect = new iTextSharp.text.Rectangle(
                    sigInfos[1], sigInfos[2], sigInfos[3], sigInfos[4]);

                iTextSharp.text.Rectangle picked =
                    r.GetBoxSize((int)sigInfos[0], "trimbox");

                // box not present
                if (picked == null)
                    picked = r.GetPageSize((int)sigInfos[0]);

                int rotation = r.GetPageRotation((int)sigInfos[0]); // page rotated 90°

                // Only the field rectangle is rotated per 90 degrees here; the page box stored in
                // PageRect and used for the conversion stays as read.
                while (rotation > 0) {
                    tmpRect = tmpRect.Rotate(); // rotate the field rectangle
                    rotation -= 90;
                }

                tmpRect.Normalize();

                sPos.PageRect = picked;
                sPos.Rect = ConvertSignaturePosition2PDFSpace(tmpRect, picked);
            }

            sf.Position = sPos;



            // Extended result generation

            if (!blnkIsEmpty) {
                FilledSignatureField fsf = sf as FilledSignatureField;

                SignatureDictionary sig = new SignatureDictionary((PdfDictionary)af.GetSignatureDictionary(name));

                // Signer information
                CmsSignedData signedData = new CmsSignedData(sig.Contents);

                SignerInformation SI = PdfHelpers.GetFirstSigner(signedData);

                // Some DSGE adds PdfLegalAttribute and Adobe adds signature timestamp (to its unsigned attributes)or revocation data (to its signed attributes)

                Org.BouncyCastle.Asn1.Cms.AttributeTable SignedAttributes = SI.SignedAttributes;
                Org.BouncyCastle.Asn1.Cms.AttributeTable UnsignedAttributes = SI.UnsignedAttributes;

                // Only the presence of a signature timestamp token is recorded; its validity is
                // checked by Verify, not here.
                if (UnsignedAttributes != null) {
                    Org.BouncyCastle.Asn1.Cms.Attribute ContentAttr =
                                                            UnsignedAttributes[PkcsObjectIdentifiers.IdAASignatureTimeStampToken];

                    if (ContentAttr != null) {
                        if (ContentAttr.AttrValues.Count > 0) {
                            fsf.IsSignatureTimestamped = true;
                        }
                    }
                }

                if (SignedAttributes != null) {
                    Org.BouncyCastle.Asn1.Cms.Attribute OcspAttrValue =
                        SignedAttributes[new DerObjectIdentifier(PDFSnSSigner.AdobeProprietaryOID)];

                    // Presence of the attribute under AdobeProprietaryOID, which Sign uses for
                    // embedded revocation data, sets IsEmbeddedRevocationFound.
                    if (OcspAttrValue != null) {
                        fsf.IsEmbeddedRevocationFound = true;
                    }
                }

                // Complete Data:
                // -> Name
                // -> Location,Reason
                // -> Contact
                // -> Date
                fsf.SignedBy = sig.Name;
                // The dictionary's PDF date string is decoded into a DateTime.
                fsf.Time = iTextSharp.text.pdf.PdfDate.Decode(sig.Date.ToString());
                fsf.Reason = sig.Reason;
                fsf.Location = sig.Location;
                fsf.ContactInfo = sig.Contact;

                fsf.RevisionNumber = af.GetRevision(fsf.Name);
            }

            return sf;
        }

        /// <summary>
        /// Enumerates the signature forms within a pdf document by retreiving the information about each signature's location (position and page) and its name
        /// </summary>
        /// <param name="path">The file's path</param>
        /// <param name="cred">The file's credentials</param>
        /// <returns>A list of signature fields</returns>
        public static List<SignatureField> EnumerateSignatueFields(string path, PDFCredentials cred) {
            // Lists blank fields first, then signed ones, reading the document through
            // DetermineReader with the given credentials.
            PdfReader tempReader = DetermineReader(path, cred);

            IList<string> blanks = tempReader.AcroFields.GetBlankSignatureNames();
            IList<string> names = tempReader.AcroFields.GetSignatureNames();

            List<SignatureField> ff = new List<SignatureField>();

            foreach (string name in blanks) {
                ff.Add(EnumerateSingleSignatueField(tempReader, name, true));
            }

            foreach (string name in names) {
                ff.Add(EnumerateSingleSignatueField(tempReader, name, false));
            }

            tempReader.Close();

            return ff;
        }

        /// <summary>
        /// Enumerates the signature forms within a pdf's byte form
        /// </summary>
        /// <param name="path">The file's bytes</param>
        /// <returns></returns>
        public static List<SignatureField> EnumerateSignatueFields(byte[] path) {
            // Same listing for a document held in memory, opened without any password.
            PdfReader tempReader = new PdfReader(path);

            IList<string> blanks = tempReader.AcroFields.GetBlankSignatureNames();
            IList<string> names = tempReader.AcroFields.GetSignatureNames();

            List<SignatureField> ff = new List<SignatureField>();

            foreach (string name in blanks) {
                ff.Add(EnumerateSingleSignatueField(tempReader, name, true));
            }

            foreach (string name in names) {
                ff.Add(EnumerateSingleSignatueField(tempReader, name, false));
            }

            tempReader.Close();

            return ff;
        }
    }
}
