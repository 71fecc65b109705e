/*
 * Provides printing helpers. ZXing renders PDF417, Code 128 and Code 39 barcodes to PNG bytes.
 * Bitmaps are resized and turned into a ~DG graphic download command. Style and dash names map to
 * PdfSharp fonts and pens. PDF, EPL and ZPL output goes either to disk or to memory, depending on
 * the request's PrintItemType. When a method writes a file it returns the base64 of the file path,
 * not of the content; the in-memory branches return raw PDF bytes or the base64 of the label text.
 * GetDocuments_Directory chooses the output folder that the save methods can be given, and the
 * class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PriraVik.Client.Infrastructure;
using System.Text;
using ZXing;
using PELVAVIO.Shipping.BusinessObjects.Print;


namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// Has no fields, so every method depends only on its arguments, apart from file system and
    /// installed-font lookups.
    /// </summary>
    internal class ClassUtils
    {
        // Generamos el código de barras en formato PDF417
        internal byte[] GenerateBarCodeZXingPdf417(string data, bool removeMargins = false, int width = 0, int height = 0)
        {
            // Starts from 200x50 pixels; the width and height arguments replace these only when
            // positive, so the default 0 keeps them.
            var barCodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.PDF_417,
                Options = new ZXing.Common.EncodingOptions { Width = 200, Height = 50 }, // Sizes for PDF417
            };

            // Set unconditionally, so this PDF417 output never carries human-readable text under
            // the symbol.
            barCodeWriter.Options.PureBarcode = true;

            if (height > 0)
            {
                barCodeWriter.Options.Height = height;
            }

            if (width > 0)
            {
                barCodeWriter.Options.Width = width;
            }

            if (removeMargins)
            {
                // Without removeMargins the writer keeps ZXing's own default quiet zone; with it
                // the margin shrinks to 1, not 0.
                barCodeWriter.Options.Margin = 1;
            }

            var barCodeBitmap = barCodeWriter.Write(data);
            // Changes only the DPI stored in the PNG, not the pixel count. A 200x50 image at 200
            // dpi therefore prints as 1 by 0.25 inch.
            barCodeBitmap.SetResolution(200, 200);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                barCodeBitmap.Save(memoryStream, ImageFormat.Png);
                // ToArray copies the buffer, so the returned bytes stay valid after the using
                // block disposes the stream.
                return memoryStream.ToArray();
            }
        }

        //Generamos el código de barras en formato CODE_128
        internal byte[] GenerateBarCodeZXingCode128(string data, bool barcodeOnly = false, bool isRalrinia = false)
        {
            // PureBarcode comes from barcodeOnly here, so the default false draws the encoded text
            // under the bars.
            var barCodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new ZXing.Common.EncodingOptions { Width = 400, Height = 200, PureBarcode = barcodeOnly },
            };

            // For Ralrinia the options are replaced entirely, so the 400x200 size is dropped and
            // ZXing falls back to its own default size, with no quiet-zone margin.
            if (isRalrinia == true)
            {
                barCodeWriter.Options = new ZXing.Common.EncodingOptions { Margin = 0, PureBarcode = barcodeOnly };
            }
            var barCodeBitmap = barCodeWriter.Write(data);
            barCodeBitmap.SetResolution(200, 200);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                barCodeBitmap.Save(memoryStream, ImageFormat.Png);
                return memoryStream.ToArray();
            }
        }

        //Generamos el código de barras en formato CODE_39
        internal byte[] GenerateBarCodeZXingCode39(string data, bool barcodeOnly = false, bool noMargins = false, int width = 0, int height = 0)
        {

            var barCodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_39,
                Options = new ZXing.Common.EncodingOptions { Width = 200, Height = 50, PureBarcode = barcodeOnly }
            };

            // Width and height are honoured only together with noMargins.
            // GenerateBarCodeZXingCode39("X", false, false, 300, 80) still renders at 200x50.
            if (noMargins)
            {

                barCodeWriter.Options.Margin = 0;
                if (height > 0)
                {
                    barCodeWriter.Options.Height = height;
                }

                if (width > 0)
                {
                    barCodeWriter.Options.Width = width;
                }
            }

            var barCodeBitmap = barCodeWriter.Write(data);
            barCodeBitmap.SetResolution(200, 200);

            using (MemoryStream memoryStream = new MemoryStream())
            {
                barCodeBitmap.Save(memoryStream, ImageFormat.Png);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Método que recibe un string con el contenido del pdf417, lo procesa para convertirlo en un pdf417 y lo regresa de nuevo como un memoryStream
        /// </summary>
        /// <param name="cad">Contenido del pdf417</param>
        internal MemoryStream GetPdf417(String cad)
        {

            // Uses the fixed defaults: 200x50 pixels with ZXing's normal margin. The returned
            // stream wraps the PNG bytes at position 0, and the caller owns it.
            byte[] graphicBytes = GenerateBarCodeZXingPdf417(cad, false, 0, 0);
            MemoryStream ms = new MemoryStream(graphicBytes);
            return ms;

        }

        /// <summary>
        /// Método que recibe un string con el contenido del code128, lo procesa para convertirlo en un code128 y lo regresa de nuevo como un memoryStream
        /// </summary>
        /// <param name="cad">Contenido del code128</param>
        internal MemoryStream GetCode128(String cad)
        {

            // Renders at 400x200 with the human-readable text, because barcodeOnly and isRalrinia
            // both stay false.
            byte[] graphicBytes = GenerateBarCodeZXingCode128(cad);
            MemoryStream ms = new MemoryStream(graphicBytes);
            return ms;

        }

        /// <summary>
        /// Método que codifica en base64 un string
        /// </summary>
        /// <param name="plainText">Texto en claro</param>
        internal string GetBase64Encode(string plainText)
        {
            // UTF-8 then base64, so "abc" becomes "YWJj". A null argument throws inside
            // Encoding.GetBytes.
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        /// <summary>
        /// Método que decodifica de base64 un string y lo devuelve en claro
        /// </summary>
        /// <param name="base64EncodedData">Texto codificado</param>
        internal string GetBase64Decode(string base64EncodedData)
        {
            // Throws FormatException when the input is not valid base64; the bytes are read back
            // as UTF-8.
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        //* Recupera un número de caracteres 
        internal string GetSubstring(String myString, int end)
        {
            String result = "";
            // Returns the first end characters, or the whole string when it is shorter. ("ABCDE",
            // 3) gives "ABC", ("ABCDE", 10) gives "ABCDE", and end <= 0 gives "". The loop walks
            // the full string regardless of end.
            for (int i = 0; i < myString.Length; i++)
            {
                if (i < end) result += myString.Substring(i, 1);

            }
            return result;
        }

        //* Rellena una cadena hasta el tamaño indicado
        internal string FillString(String str, int size, Boolean left, String fill)
        {
            String res = "";
            int j = 0;
            // Copies str one character at a time while res is shorter than size, so a longer str
            // is cut to size. Once str runs out, fill is prepended when left is true and appended
            // otherwise. FillString("42", 5, true, "0") builds "42", "042", "0042", then "00042".
            // Length is checked only before each step, so the result hits size exactly only when
            // fill is one character. A size of 0 or less returns "".
            while (res.Length < size)
            {
                if (j < str.Length)
                {
                    res += str.Substring(j, 1);
                }
                else
                {
                    if (left)
                    {
                        res = fill + res;
                    }
                    else
                    {
                        res = res + fill;
                    }

                }
                j++;
            }
            return res;
        }

        //Redimensiona una imagen
        internal Bitmap GetResizedImage(System.Drawing.Image image, int width, int height)
        {
            // Stretches the source to exactly width x height with no aspect-ratio correction; the
            // caller owns the returned bitmap.
            var destRect = new System.Drawing.Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            // Copying the source DPI keeps the resized image's dpi metadata the same as the
            // source.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                // SourceCopy overwrites destination pixels, alpha included, instead of blending
                // them with the new bitmap's transparent background.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // Mirrored tiling gives the bicubic filter real pixels to sample beyond the
                    // image borders, which avoids a faded fringe along the edges.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

        /// <summary>
        /// Convierte una imagen en formato GRF
        /// </summary>
        internal string CreateGRF(System.Drawing.Bitmap resizedImage, String imageName)
        {
            Bitmap bmp = null;
            BitmapData bmd = null;

            try
            {
                bmp = resizedImage;
                // Requesting Format1bppIndexed gives one bit per pixel; each row is padded up to
                // bmd.Stride bytes.
                bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);

                // Bytes needed per row, rounded up to a whole byte: a width of 100 gives (100 + 7)
                // / 8 = 13.
                Int32 bww = (bmp.Width + 7) / 8;
                Byte[] bytez = new Byte[bww];
                Int32 col;
                Int32 row;
                StringBuilder CompleteArray = new StringBuilder(bww * bmp.Height * 2);



                IntPtr pNative = bmd.Scan0;

                for (row = 0; row < bmp.Height; row++)
                {
                    // Copies only the bww meaningful bytes of each row; the pointer then advances
                    // by the full Stride so the padding is skipped.
                    System.Runtime.InteropServices.Marshal.Copy(pNative, bytez, 0, bww);

                    for (col = 0; col < bww; col++)
                        CompleteArray.AppendFormat("{0:X2}", (byte)~bytez[col]);
                    pNative = new IntPtr(pNative.ToInt64() + bmd.Stride);
                }

                // After the loop row equals the height. A 100x50 image yields
                // "~DG<name>.GRF,650,13," followed by 1300 hex characters.
                return String.Format("~DG{0}.GRF,{1},{2},", imageName, (bww * row), bww) + CompleteArray.ToString();

            }
            finally
            {
                // Also disposes the bitmap passed in as resizedImage, so callers must not use it
                // after this call.
                if (bmp != null)
                {
                    if (bmd != null)
                        bmp.UnlockBits(bmd);
                    bmp.Dispose();

                }
            }
        }

        internal XFontStyleEx GetXFontSyle(string style)
        {
            XFontStyleEx result = XFontStyleEx.Regular;
            // Matching ignores case, and any unrecognised name yields Regular. A null style throws
            // at ToLower.
            switch (style.ToLower())
            {
                case "regular": result = XFontStyleEx.Regular; break;
                case "bold": result = XFontStyleEx.Bold; break;
                case "bolditalic": result = XFontStyleEx.BoldItalic; break;
                case "italic": result = XFontStyleEx.Italic; break;
                case "strikeout": result = XFontStyleEx.Strikeout; break;
                case "underline": result = XFontStyleEx.Underline; break;
                default: result = XFontStyleEx.Regular; break;
            }
            return result;
        }

        internal XFont GetFont(string familyName, double emSize, string style)
        {
            XFont myFont = new XFont("Arial", 1, XFontStyleEx.Regular);
            bool result = false;
            // Looks the family up by exact, case-sensitive name among installed System.Drawing
            // families. On a miss the font becomes Arial at the requested size and style.
            foreach (FontFamily family in System.Drawing.FontFamily.Families)
            {
                if (family.Name == familyName)
                {
                    result = true;
                    break;
                }
            }

            if (result)
            {
                myFont = new XFont(familyName, emSize, GetXFontSyle(style));
            }
            else
            {
                myFont = new XFont("Arial", emSize, GetXFontSyle(style));
            }


            return myFont;
        }

        internal XPen GetPen(double width, string DashStyle = "solid")
        {
            XPen myPen = new XPen(XColors.Black);
            // The pen is always black. Known dash names, in any letter case, use the given width.
            // An unknown name such as "dashed" gives a solid pen of width 2 and ignores the width
            // argument.
            switch (DashStyle.ToLower())
            {
                case "dash":
                    myPen.DashStyle = XDashStyle.Dash;
                    myPen.Width = width;
                    break;
                case "dashdot":
                    myPen.DashStyle = XDashStyle.DashDot;
                    myPen.Width = width;
                    break;
                case "dashdotdot":
                    myPen.DashStyle = XDashStyle.DashDotDot;
                    myPen.Width = width;
                    break;
                case "dot":
                    myPen.DashStyle = XDashStyle.Dot;
                    myPen.Width = width;
                    break;
                case "solid":
                    myPen.DashStyle = XDashStyle.Solid;
                    myPen.Width = width;
                    break;
                default:
                    myPen.DashStyle = XDashStyle.Solid;
                    myPen.Width = 2;
                    break;
            }

            return myPen;
        }

        internal string GetDocuments_Directory(PrintItem myPrintRequest)
        {
            string result = string.Empty;

            // Directory.Exists is false for a missing, empty or null FilePath, so each of these
            // falls back to the PELVAVIOPrintDLLDocs folder under Paths.LabelsPath, created on
            // demand. An existing FilePath is returned as is.
            if (!Directory.Exists(myPrintRequest.FilePath))
            {

                result = Path.Combine(PriraVik.Client.Infrastructure.Paths.LabelsPath, "PELVAVIOPrintDLLDocs");

                if (!Directory.Exists(result))
                    Directory.CreateDirectory(result);
            }

            else
            {
                result = myPrintRequest.FilePath;
            }

            return result;
        }

        internal List<Object> SavePdfDocumentSingleObject(PdfDocument myDoc, string filePath, PrintItem myPrintRequest, bool isPdf417)
        {
            List<Object> myList = new List<Object>();

            // FileMultiple writes one file into filePath, which must already exist, and returns
            // the base64 of its full path. Every other type returns the whole PDF as raw bytes.
            // With reference "A1" the file is "A1-<DocumentType>.pdf", with "-pdf417" before the
            // extension when isPdf417 is set.
            if (myPrintRequest.PrintItemType == PrintItemType.FileMultiple)
            {
                string fileName="";
                if (isPdf417)
                {
                    fileName = myPrintRequest.DocumentReference + "-" + myPrintRequest.DocumentType.ToString() + "-pdf417.pdf";
                }
                else
                {
                    fileName = myPrintRequest.DocumentReference + "-" + myPrintRequest.DocumentType.ToString() + ".pdf";
                }
                myDoc.Save(Path.Combine(filePath, fileName));
                myList.Add(GetBase64Encode(Path.Combine(filePath, fileName)));

            }
            else
            {
                MemoryStream stream = new MemoryStream();
                myDoc.Save(stream);
                byte[] myByteArray = stream.ToArray();
                myList.Add(myByteArray);
            }

            return myList;
        }

        internal List<Object> SavePdfDocumentMultipleObject(PdfDocument document, string pathDocument, PrintItem myPrintRequest, bool isPdf417)
        {
            List<Object> myListObject = new List<Object>();

            // Splits the document into one-page PDFs. FileSingle writes one file per page and
            // returns base64 paths; every other type returns each page's raw bytes. The list gets
            // one entry per page in page order.
            if (myPrintRequest.PrintItemType == PrintItemType.FileSingle)
            {
                string fileName;
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    PdfDocument myDoc = new PdfDocument();
                    MemoryStream myMemory = new MemoryStream();
                    // The false argument keeps myMemory open after saving, so PdfReader can still
                    // read it on the next line.
                    document.Save(myMemory, false);
                    // The whole document is saved and reopened on every pass because a page can
                    // only be imported into another PdfDocument from a document opened in Import
                    // mode, not from the one still being built.
                    PdfDocument outputDoc = PdfReader.Open(myMemory, PdfDocumentOpenMode.Import);
                    PdfPage pageOld = new PdfPage();
                    pageOld = outputDoc.Pages[i];
                    myDoc.AddPage(outputDoc.Pages[i]);
                    if (myDoc.Pages.Count > 1)
                    {
                        myDoc.Pages.RemoveAt(1);
                    }
                    if (isPdf417)
                    {
                        // Adds a 1-based, three-digit page number straight after the reference,
                        // with no separator: page 1 of "A1" becomes
                        // "A1001-<DocumentType>-pdf417.pdf".
                        fileName = myPrintRequest.DocumentReference + (i + 1).ToString("000") + "-" + myPrintRequest.DocumentType.ToString() + "-pdf417.pdf";
                    }
                    else
                    {
                        fileName = myPrintRequest.DocumentReference + (i + 1).ToString("000") + "-" + myPrintRequest.DocumentType.ToString() + ".pdf";
                    }
                    myDoc.Save(Path.Combine(pathDocument, fileName));
                    myListObject.Add(GetBase64Encode(Path.Combine(pathDocument, fileName)));
                }

            }
            else
            {
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    PdfDocument myDoc = new PdfDocument();
                    MemoryStream myMemory = new MemoryStream();
                    // Same save-and-reopen step as the file branch, with the stream left open for
                    // PdfReader.
                    document.Save(myMemory, false);
                    PdfDocument outputDoc = PdfReader.Open(myMemory, PdfDocumentOpenMode.Import);
                    PdfPage pageOld = new PdfPage();
                    pageOld = outputDoc.Pages[i];
                    myDoc.AddPage(outputDoc.Pages[i]);
                    if (myDoc.Pages.Count > 1)
                    {
                        myDoc.Pages.RemoveAt(1);
                    }
                    MemoryStream myStream = new MemoryStream();
                    myDoc.Save(myStream);
                    byte[] myByteArray = myStream.ToArray();
                    myListObject.Add(myByteArray);
                }
            }


            return myListObject;


        }

        internal List<String> SavePdfDocumentMultiple(PdfDocument document, string pathDocument, string fileName, PrintItem myPrintRequest)
        {
            List<String> myList = new List<String>();

            // Only FileSingle writes pages, as fileName-0.pdf, fileName-1.pdf and so on, with a
            // zero-based, unpadded index. Other types write nothing but still return one base64
            // "Not created" marker per page. Either way the list length equals the page count.
            if (myPrintRequest.PrintItemType == PrintItemType.FileSingle)
            {
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    PdfDocument myDoc = new PdfDocument();
                    MemoryStream myMemory = new MemoryStream();
                    document.Save(myMemory, false);
                    PdfDocument outputDoc = PdfReader.Open(myMemory, PdfDocumentOpenMode.Import);
                    PdfPage pageOld = new PdfPage();
                    pageOld = outputDoc.Pages[i];
                    myDoc.AddPage(outputDoc.Pages[i]);
                    if (myDoc.Pages.Count > 1)
                    {
                        myDoc.Pages.RemoveAt(1);
                    }
                    myDoc.Save(Path.Combine(pathDocument, fileName + "-" + i + ".pdf"));
                    myList.Add(GetBase64Encode(Path.Combine(pathDocument, fileName + "-" + i + ".pdf")));

                }

            }
            else
            {
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    myList.Add(GetBase64Encode("Not created"));
                }
            }

            return myList;
        }

        internal string SavePdfDocumentSingle(PdfDocument myDoc, string fullPathDocument, PrintItem myPrintRequest)
        {
            string result = "";
            // Saves only for FileMultiple and returns the base64 of fullPathDocument. Every other
            // type returns the base64 of "Not created" without touching the document.
            if (myPrintRequest.PrintItemType == PrintItemType.FileMultiple)
            {
                myDoc.Save(fullPathDocument);
                result = GetBase64Encode(fullPathDocument);
                return result;
            }
            else
            {
                result = GetBase64Encode("Not created");
                return result;
            }
        }

        internal List<Object> SaveEPLSingle(Dictionary<string, string>[] fileEPL, string fullPathDocument, PrintItem myPrintRequest)
        {
            List<Object> myList = new List<Object>();
            string result = "";
            // BufferSingle joins every value of every dictionary, in array order and each
            // dictionary's enumeration order. Each value gets Environment.NewLine appended, keys
            // are ignored, and the base64 of the text is returned. The result list always holds
            // exactly one string.
            if (myPrintRequest.PrintItemType == PrintItemType.BufferSingle)
            {
                string auxiliar = "";

                foreach (Dictionary<string, string> myDictionary in fileEPL)
                {

                    foreach (KeyValuePair<string, string> entry in myDictionary)
                    {
                        auxiliar += entry.Value + Environment.NewLine;
                    }


                }

                byte[] bytes = Encoding.UTF8.GetBytes(auxiliar);
                // The UTF-8 round trip returns the same text, except that any unpaired surrogate
                // comes back as the replacement character.
                string auxiliar2 = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                result = GetBase64Encode(auxiliar2);
            }
            else
            {
                // Every other type overwrites fullPathDocument with one value per line and returns
                // the base64 of the path, not of the content.
                using (StreamWriter m_StreamWriter = new StreamWriter(fullPathDocument, false))
                {
                    foreach (Dictionary<string, string> myDictionary in fileEPL)
                    {

                        foreach (KeyValuePair<string, string> entry in myDictionary)
                        {
                            m_StreamWriter.WriteLine(entry.Value);
                        }


                    }
                }
                result = GetBase64Encode(fullPathDocument);
            }

            myList.Add(result);
            return myList;


        }

        internal List<Object> SaveZPLSingle(Dictionary<string, string>[] fileZPL, string fullPathDocument, PrintItem myPrintRequest)
        {
            List<Object> myList = new List<Object>();
            string result = "";
            // Follows the same rules as SaveEPLSingle: BufferSingle gives the base64 of the joined
            // values, and any other type writes the file and gives the base64 of its path.
            if (myPrintRequest.PrintItemType == PrintItemType.BufferSingle)
            {
                string auxiliar = "";

                foreach (Dictionary<string, string> myDictionary in fileZPL)
                {

                    foreach (KeyValuePair<string, string> entry in myDictionary)
                    {
                        auxiliar += entry.Value + Environment.NewLine;
                    }


                }

                byte[] bytes = Encoding.UTF8.GetBytes(auxiliar);
                string auxiliar2 = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                result = GetBase64Encode(auxiliar2);
            }
            else
            {
                // The false argument truncates any existing file rather than appending to it.
                using (StreamWriter m_StreamWriter = new StreamWriter(fullPathDocument, false))
                {
                    foreach (Dictionary<string, string> myDictionary in fileZPL)
                    {

                        foreach (KeyValuePair<string, string> entry in myDictionary)
                        {
                            m_StreamWriter.WriteLine(entry.Value);
                        }


                    }
                }
                result = GetBase64Encode(fullPathDocument);
            }

            myList.Add(result);
            return myList;


        }
    }
}
