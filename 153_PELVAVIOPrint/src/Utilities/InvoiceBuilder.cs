/*
 * Turns a base64-encoded consignment batch XML from a print request into a paginated A4 PDF
 * commercial invoice, saves it through the shared utilities, and answers with the request's own
 * metadata. GetInvoice deserializes the payload and computes the page count. It then walks each
 * package's articles and draws up to 19 item rows per page, carrying count, skip, articleCount and
 * overRows across pages so each page resumes where the previous one stopped. GetInvoiceHeader
 * draws the address blocks, invoice details and column labels on each page. GetInvoiceTotals draws
 * the footer on the page with the last article or, when that page would hold too many rows, on an
 * extra page. Values absent from the XML come from the request's extended fields through
 * GetExtendedFieldValueByKey, and SplitText wraps long declaration text.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using System.IO;
using System.Windows;
using static PELVAVIO.Print.Models.Invoice;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Controls;
using PELVAVIO.Print.Utilities;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PdfSharp.Drawing.Layout;
using PELVAVIO.Shipping.BusinessObjects;
using System.Globalization;

namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// Holds no state apart from the helper instance below. Each GetInvoice call builds and saves
    /// its own PdfDocument, and the private drawing methods only draw onto the XGraphics they are
    /// handed and return that same object.
    /// </summary>
    internal class InvoiceBuilder
    {
        /// <summary>
        /// Helper used by every method here for base64 decoding, fonts, pens, the output directory
        /// and saving the finished PDF.
        /// </summary>
        ClassUtils _Utilities = new ClassUtils();

        /// <summary>
        /// Invoice build
        /// </summary>
        /// <param name="myPrintRequest">Request Invoice object</param>
        /// <param name="InfoToolbox">Application Information</param>
        internal PrintResponse GetInvoice(PrintItem myPrintRequest, string InfoToolbox)
        {
            // Only the first element of the request's Data is read, as a base64-encoded XML
            // string. The method runs in three stages: decode and count the articles, draw the
            // pages, then save the document and copy the request's fields into the response.
            string _CurrentDate = DateTime.Now.ToString("yyyyMMdd");
            string _CurrentTime = DateTime.Now.ToString("HHmmss");
            bool pageOver = false;
            bool overRows = false;
            int articleCount = 0;
            PrintResponse myResponse = new PrintResponse();
            XmlSerializer serializer = new XmlSerializer(typeof(CONSIGNMENTBATCH));
            CONSIGNMENTBATCH myObject;
            // The payload is decoded here into the typed CONSIGNMENTBATCH that all drawing reads
            // from. It is decoded a second time below into an XElement used only for counting. A
            // payload that is not valid base64, or XML that does not match the serializer's type,
            // throws out of this method.
            using (StringReader reader = new StringReader(_Utilities.GetBase64Decode((string)myPrintRequest.Data[0])))
            {
                myObject = (CONSIGNMENTBATCH)serializer.Deserialize(reader);
            }

            PdfDocument _PdfDocument = new PdfDocument();
            // Counts every ARTICLE element anywhere in the XML tree. The drawing loop compares its
            // running count against this number to decide where the totals go and when the extra
            // totals page applies.
            XElement el = XElement.Parse(_Utilities.GetBase64Decode((string)myPrintRequest.Data[0]));

            // Cálculo de cantidad de páginas
            var countArticles = el.Descendants("ARTICLE").Count();
            // Rows per full page. It is a double so the divisions below are floating point, and
            // the int rowCount is compared against it directly. Rows start at y 380 and step at
            // least 15 points, so 19 rows reach about y 665. That is below where the footer begins
            // on an A4 page (842 − 240 = 602), which is why full pages never carry totals.
            double perPage = 19.0;
            int pages = 0;
            // Hand-written ceiling of countArticles / 19: a fractional quotient rounds up, and an
            // exact one is used as it is. Example: 25 articles give 1.31, so 2 pages; 38 articles
            // give exactly 2 pages.
            if ((countArticles / perPage) > (Math.Floor(countArticles / perPage)))
            {
                pages = Convert.ToInt32(Math.Floor(countArticles / perPage)) + 1;
            }
            else
            {
                pages = (Int32)(countArticles / perPage);
            }

            // Rows left for the last page. Nine rows end at 380 + 9 × 15 = 515, clear of the
            // footer at 602; more would collide with it. In that case one more page is added, and
            // pageOver makes it carry only header and totals. Examples: 25 articles leave 6 rows,
            // so no extra page; 30 leave 11, giving 3 pages; 38 leave 19, giving 3 pages. With 0
            // articles, pages is 0 and the expression gives 0 − (−1) × 19 = 19, so one
            // header-and-totals page is still produced.
            if ((countArticles - (pages - 1) * perPage) > 9)
            {
                pages = pages + 1;
                pageOver = true;
            }
            // count is the number of articles drawn so far across all pages. skip is the package
            // index that the next page starts from.
            int count = 0;
            int skip = 0;
            for (int i = 0; i < pages; i++)
            {
                // Each iteration makes a new page with its own XGraphics, and that page's header,
                // rows and totals are all drawn through it.
                PdfPage myPage = _PdfDocument.AddPage();
                XGraphics gfx = XGraphics.FromPdfPage(myPage);
                myPage.Orientation = PdfSharp.PageOrientation.Portrait;
                myPage.Size = PdfSharp.PageSize.A4;

                // Reached only on the extra page added for pageOver, after every article has been
                // drawn. That page gets the header, with its own page number, and the totals, and
                // then pagination stops.
                if (count >= countArticles && pageOver)
                {
                    gfx = GetInvoiceHeader(myObject, myPage, gfx, i, pages, InfoToolbox, myPrintRequest.ExtendedFields);
                    gfx = GetInvoiceTotals(myObject, myPage, gfx, myPrintRequest.ExtendedFields);
                    break;
                }

                int rowCount = 0;
                // rowCount counts rows on this page and is compared with perPage. pointRow is the
                // y coordinate of the next row, starting just below the column-label band that the
                // header draws between y 355 and 370.
                int pointRow = 380;
                if (myObject.CONSIGNMENT.PACKAGE != null)
                {

                    // Package loop for one page. It restarts from 0 on each page and jumps to skip
                    // on its first pass, so packages finished on earlier pages are not drawn
                    // again.
                    for (int iCons = 0; iCons < myObject.CONSIGNMENT.PACKAGE.Length; iCons++)
                    {
                        // Once the page is full, the next page resumes at an unfinished package,
                        // or past one that was finished exactly.
                        if (rowCount == perPage)
                        {
                            if (!overRows) skip++;
                            break;
                        }

                        if (rowCount == 0)
                        {
                            // Jump to the package this page should start with. skip is incremented
                            // together with iCons for every package that ends without filling the
                            // page, including packages with no ARTICLE array. So while rowCount is
                            // still 0, this assignment keeps pointing at the package the loop has
                            // reached.
                            iCons = skip;
                        }

                        // A package without an ARTICLE array draws nothing here and only advances
                        // skip below.
                        if (myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE != null)
                        {
                            if (!overRows)
                            {
                                // Each package starts at its first article, unless the previous
                                // page stopped inside this package. In that case articleCount
                                // still holds the index to resume from.
                                articleCount = 0;
                            }
                            for (int iArticle = 0; iArticle < myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE.Length; iArticle++)
                            {
                                if (rowCount == 0)
                                {
                                    // On a page's first row, a page that broke off inside this
                                    // package jumps to articleCount and clears overRows, so later
                                    // packages start at 0 again. The header is drawn at this
                                    // point, so a page gets it once it has a row to show.
                                    if (overRows)
                                    {
                                        iArticle = articleCount;
                                        overRows = false;
                                    }
                                    gfx = GetInvoiceHeader(myObject, myPage, gfx, i, pages, InfoToolbox, myPrintRequest.ExtendedFields);
                                }


                                //Cantidad
                                string quantity = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].ITEMS != null ? myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].ITEMS : "";
                                // Row columns use the x positions of the header labels: quantity
                                // at 10, weight at 80, description at 150, tariff code at 257,
                                // origin at 355, unit value right-aligned in 470–508, and total
                                // value right-aligned in 530–573. The quantity text is also the
                                // divisor for the unit value below.
                                gfx.DrawString(quantity, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 10, pointRow, XStringFormats.TopLeft);

                                //Peso
                                string weight = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].WEIGHT.Value != null ? myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].WEIGHT.Value : "";
                                // WEIGHT itself must be present; only its Value and units fall
                                // back to empty. They are drawn as the value and the unit
                                // separated by a single space.
                                string unit = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].WEIGHT.units != null ? myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].WEIGHT.units : "";
                                gfx.DrawString(weight + " " + unit, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 80, pointRow, XStringFormats.TopLeft);

                                //Descripcion
                                string description = string.Empty;
                                // A blank or whitespace-only description is drawn as an empty
                                // string.
                                if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].DESCRIPTION))
                                    description = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].DESCRIPTION;

                                gfx.DrawString(description, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 150, pointRow, XStringFormats.TopLeft);

                                //HTS
                                string hts = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].HTS != null ? myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].HTS : "";
                                gfx.DrawString(hts, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 257, pointRow, XStringFormats.TopLeft);

                                //Pais de origen - Lugar de orígen
                                string originCountry = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].ORIGINCOUNTRY != null ? myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].ORIGINCOUNTRY : "";
                                gfx.DrawString(originCountry, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 355, pointRow, XStringFormats.TopLeft);


                                //Valor total
                                CultureInfo provider = CultureInfo.GetCultureInfo("en-US");
                                string invoiceValue = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].INVOICEVALUE != null ? myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].INVOICEVALUE : "";

                                // Commas are turned into dots so that "12,5" and "12.5" both parse
                                // with the en-US culture as 12.5 and print as "12.50".
                                // INVOICEVALUE must hold a number here, because the empty fallback
                                // for a missing value does not parse.
                                string removePoint = invoiceValue.Replace(",", ".");
                                double cadenacifra = double.Parse(removePoint, provider);
                                XTextFormatter tf = new XTextFormatter(gfx);
                                XRect rect = new XRect(530, pointRow, 43, 15);
                                tf.Alignment = XParagraphAlignment.Right;
                                // A right-aligned XTextFormatter inside a fixed rectangle keeps
                                // the two-decimal figures of the value column aligned on their
                                // last digit.
                                tf.DrawString(cadenacifra.ToString("0.00", provider), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, rect, XStringFormats.TopLeft);

                                //Valor de Unidad
                                double cifra = double.Parse(removePoint, provider);
                                // The unit value is the total divided by the integer quantity: a
                                // total of 25.00 with ITEMS "4" gives 6.25, printed as "6.25".
                                // ITEMS must be an integer string. Because the division is double
                                // by int, a quantity of 0 yields infinity instead of throwing.
                                int cantidadint = int.Parse(quantity, provider);
                                double valor = cifra / cantidadint;
                                string valorcadena = valor.ToString("0.00", provider);
                                XTextFormatter tf2 = new XTextFormatter(gfx);
                                XRect rect2 = new XRect(470, pointRow, 38, 15);
                                tf2.Alignment = XParagraphAlignment.Right;
                                tf2.DrawString(valorcadena, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, rect2, XStringFormats.TopLeft);

                                //Description Invoice - input area
                                string invoiceDescription = string.Empty;
                                // An optional INVOICEDESC is printed on extra lines under the row,
                                // starting at the quantity column, and each line moves pointRow
                                // down 8 points. Page capacity still counts articles rather than
                                // height, so these lines only push the page's later rows further
                                // down.
                                if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].INVOICEDESC))
                                {
                                    invoiceDescription = myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE[iArticle].INVOICEDESC;

                                    // In the separator array "\r\n" comes before "\r", so a CRLF
                                    // counts as one break. StringSplitOptions.None keeps empty
                                    // lines, and each still takes 8 points. Example: "A\r\nB"
                                    // draws A at +8 and B at +16.
                                    if (invoiceDescription.Contains("\r\n") | invoiceDescription.Contains("\r") | invoiceDescription.Contains(Environment.NewLine))
                                    {
                                        // We have mulitple lines, split at the line terminator and print them on seperate lines...
                                        List<string> wordArray = invoiceDescription.Split(new[] { "\r\n", "\r", Environment.NewLine }, StringSplitOptions.None).ToList();

                                        if ((wordArray != null) && (wordArray.Count() > 0))
                                        {
                                            for (int i2 = 0; i2 < wordArray.Count(); i2++)
                                            {
                                                pointRow = pointRow + 8;
                                                gfx.DrawString(wordArray[i2], _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 10, pointRow, XStringFormats.TopLeft);

                                            }
                                        }
                                    }
                                    else
                                    {

                                        pointRow = pointRow + 8;
                                        gfx.DrawString(invoiceDescription, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, 10, pointRow, XStringFormats.TopLeft);

                                    }
                                }

                                // Every article then advances 15 more points. A row at 380 with
                                // two description lines leaves the next row at 380 + 16 + 15 =
                                // 411.
                                pointRow = pointRow + 15;
                                // Both counters include the article just drawn: count across the
                                // whole document, articleCount within the current package.
                                count++;
                                articleCount++;


                                // When the last article is drawn and no extra page was planned,
                                // the totals go on this same page below the rows.
                                if (count == countArticles)
                                {
                                    if (!pageOver)
                                    {
                                        gfx = GetInvoiceTotals(myObject, myPage, gfx, myPrintRequest.ExtendedFields);
                                    }
                                }
                                // The page is full. overRows, set only while the package still has
                                // articles left, makes the next page resume at articleCount within
                                // the current package instead of restarting it.
                                rowCount++;
                                // Example: a package of 25 articles that starts a page breaks here
                                // with articleCount 19 and overRows true. The next page then draws
                                // its articles 19 to 24.
                                if (rowCount == perPage)
                                {
                                    overRows = articleCount < myObject.CONSIGNMENT.PACKAGE[iCons].ARTICLE.Length;
                                    break;
                                }
                            }
                        }

                        // Reaching this point without a full page means the package was drawn to
                        // its end, so the next page must start after it. A package that filled the
                        // page exactly is instead handled by the check at the top of the next
                        // iteration.
                        if (rowCount != perPage)
                        {
                            skip++;
                        }
                    }
                }

            }

            // Datos de respuesta 
            string directory = _Utilities.GetDocuments_Directory(myPrintRequest);
            // For the two file item types the document goes through the multiple-object saver;
            // every other type uses the single-object saver. Both receive the same document and
            // directory.
            if (myPrintRequest.PrintItemType == PrintItemType.FileMultiple
                || myPrintRequest.PrintItemType == PrintItemType.FileSingle)
            {
                myResponse.Data = _Utilities.SavePdfDocumentMultipleObject(_PdfDocument, directory, myPrintRequest, false);
            }
            else
            {
                List<object> myData = _Utilities.SavePdfDocumentSingleObject(_PdfDocument, directory, myPrintRequest, false);
                myResponse.Data = myData;
            }

            //Datos de respuesta
            myResponse.DocumentReference = myPrintRequest.DocumentReference;
            // The response echoes the request's identifying and routing fields unchanged, so the
            // caller can match it to its request. Template is always set to empty here.
            myResponse.PrintItemType = myPrintRequest.PrintItemType;
            myResponse.FilePath = myPrintRequest.FilePath;
            myResponse.FileBaseName = myPrintRequest.FileBaseName;
            myResponse.PrintItemDateTime = myPrintRequest.PrintItemDateTime;
            myResponse.From = myPrintRequest.From;
            myResponse.DocumentType = myPrintRequest.DocumentType;
            myResponse.Printer = myPrintRequest.Printer;
            myResponse.DocumentFormatType = myPrintRequest.DocumentFormatType;
            myResponse.ManifestNumber = myPrintRequest.ManifestNumber;
            myResponse.PrintedAccountType = myPrintRequest.PrintedAccountType;
            myResponse.PELVAVIOAccountType = myPrintRequest.PELVAVIOAccountType;
            myResponse.Template = "";


            return myResponse;
        }

        /// <summary>
        /// Build footer
        /// </summary>
        private XGraphics GetInvoiceTotals(CONSIGNMENTBATCH myObject, PdfPage page, XGraphics gfx, List<PrintItemExtendedField> extendedFields)
        {


            // TOTALWEIGHT itself must be present; its Value and units fall back to empty. The
            // weight cell stays blank when Value is empty.
            string totalWeight = myObject.CONSIGNMENT.TOTALWEIGHT.Value != null ? myObject.CONSIGNMENT.TOTALWEIGHT.Value : "";
            string totalWeightUnit = myObject.CONSIGNMENT.TOTALWEIGHT.units != null ? myObject.CONSIGNMENT.TOTALWEIGHT.units : "";


            // All footer geometry is measured from the page bottom, so on A4 (842 points) the
            // footer starts at y 602. These two rules frame the Total Weight / Discount row across
            // the full width.
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 240, page.Width - 7, page.Height - 240);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 220, page.Width - 7, page.Height - 220);

            // These rules span only the right half and separate the Sub-Total, Freight Charges,
            // Insurance and Other Charges rows. The left half stays open between Height − 220 and
            // Height − 140.
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 2, page.Height - 200, page.Width - 7, page.Height - 200);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 2, page.Height - 180, page.Width - 7, page.Height - 180);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 2, page.Height - 160, page.Width - 7, page.Height - 160);

            // Full-width rules around the INCO Terms / Invoice Total row. The declaration text is
            // drawn just below this row.
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 140, page.Width - 7, page.Height - 140);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 120, page.Width - 7, page.Height - 120);

            // The signature block has a label strip from Height − 80 to − 60 and a signing area
            // down to − 20. That leaves the last 15 points free for the page number and info text
            // that the header method writes at Height − 15.
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 80, page.Width - 7, page.Height - 80);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 60, page.Width - 7, page.Height - 60);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 20, page.Width - 7, page.Height - 20);

            // The left edge closes only the boxed rows. The quarter, half, three-quarter and
            // right-edge rules split each row into label and value cells.
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 240, 5, page.Height - 220);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 140, 5, page.Height - 120);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 5, page.Height - 80, 5, page.Height - 20);

            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 4, page.Height - 240, page.Width / 4, page.Height - 220);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 4, page.Height - 140, page.Width / 4, page.Height - 120);

            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 2, page.Height - 240, page.Width / 2, page.Height - 120);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width / 2, page.Height - 80, page.Width / 2, page.Height - 20);

            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width * 3 / 4, page.Height - 240, page.Width * 3 / 4, page.Height - 120);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width * 3 / 4, page.Height - 80, page.Width * 3 / 4, page.Height - 20);

            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width - 7, page.Height - 240, page.Width - 7, page.Height - 120);
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), page.Width - 7, page.Height - 80, page.Width - 7, page.Height - 20);



            // Labels are bold 8-point text placed 5 points below the top of their row, and each
            // value uses the same y in regular type.
            gfx.DrawString("Total Weight", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, page.Height - 235, XStringFormats.TopLeft);



            // The weight value starts just right of the quarter-width rule, in the cell beside its
            // label.
            gfx.DrawString(totalWeight != "" ? totalWeight + " " + totalWeightUnit : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, (page.Width / 4) + 5, page.Height - 235, XStringFormats.TopLeft);

            gfx.DrawString("INCO Terms", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, page.Height - 135, XStringFormats.TopLeft);

            gfx.DrawString("Discount", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 235, XStringFormats.TopLeft);
            gfx.DrawString("Invoice Sub-Total", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 215, XStringFormats.TopLeft);
            gfx.DrawString("Freight Charges", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 195, XStringFormats.TopLeft);
            gfx.DrawString("Insurance", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 175, XStringFormats.TopLeft);
            gfx.DrawString("Other Charges", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 155, XStringFormats.TopLeft);
            gfx.DrawString("Invoice Total", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 135, XStringFormats.TopLeft);


            gfx.DrawString("Shipper Name and Job Title", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, page.Height - 75, XStringFormats.TopLeft);


            // The Date label at x 512 and the shipment date at x 500 use fixed coordinates, unlike
            // the page-relative x of the other footer labels.
            gfx.DrawString("Shipper Signature", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, (page.Width / 2) + 2, page.Height - 75, XStringFormats.TopLeft);
            gfx.DrawString("Date", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 512, page.Height - 75, XStringFormats.TopLeft);
            // The same SHIPMENTDATE also appears in the header details, so HEADER must be present.
            gfx.DrawString(myObject.CONSIGNMENT.HEADER.SHIPMENTDATE != null ? myObject.CONSIGNMENT.HEADER.SHIPMENTDATE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 500, page.Height - 45, XStringFormats.TopLeft);

            // Everything below depends on extended fields. With none at all, the INCO Terms and
            // charge cells and the signer lines stay empty, and so does the declaration, including
            // its default text.
            if (extendedFields != null && extendedFields.Count > 0)
            {
                CommercialInvoice invoice = new CommercialInvoice();

                // Each lookup returns an empty string for a missing or blank key, which leaves
                // that cell empty. Charges are printed exactly as supplied, left-aligned at x 530,
                // with no number formatting.
                string incoTerms = GetExtendedFieldValueByKey(extendedFields, "IncoTerms");
                gfx.DrawString(incoTerms, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, (page.Width / 4) + 5, page.Height - 135, XStringFormats.TopLeft);


                string discount = GetExtendedFieldValueByKey(extendedFields, "Discount");
                gfx.DrawString(discount, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 530, page.Height - 235, XStringFormats.TopLeft);

                string invoiceSubtotal = GetExtendedFieldValueByKey(extendedFields, "InvoiceSubtotal");
                gfx.DrawString(invoiceSubtotal, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 530, page.Height - 215, XStringFormats.TopLeft);


                string freightCharges = GetExtendedFieldValueByKey(extendedFields, "FreightCharges");
                gfx.DrawString(freightCharges, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 530, page.Height - 195, XStringFormats.TopLeft);


                string insuranceCharges = GetExtendedFieldValueByKey(extendedFields, "InsuranceCharges");
                gfx.DrawString(insuranceCharges, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 530, page.Height - 175, XStringFormats.TopLeft);


                string otherCharges = GetExtendedFieldValueByKey(extendedFields, "OtherCharges");
                gfx.DrawString(otherCharges, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 530, page.Height - 155, XStringFormats.TopLeft);


                string invoiceTotal = GetExtendedFieldValueByKey(extendedFields, "InvoiceTotal");
                gfx.DrawString(invoiceTotal, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 530, page.Height - 135, XStringFormats.TopLeft);


                // The signer's name and title go in the signing area in 10-point type, at Height −
                // 55 and Height − 35.
                string signed = GetExtendedFieldValueByKey(extendedFields, "Signed");
                gfx.DrawString(signed, _Utilities.GetFont("Arial", 10, "Regular"), XBrushes.Black, 7, page.Height - 55, XStringFormats.TopLeft);


                string title = GetExtendedFieldValueByKey(extendedFields, "Title");
                gfx.DrawString(title, _Utilities.GetFont("Arial", 10, "Regular"), XBrushes.Black, 7, page.Height - 35, XStringFormats.TopLeft);

                string infoCode = GetExtendedFieldValueByKey(extendedFields, "InvoiceTextCode");
                // Without an InvoiceTextCode, a fixed declaration sentence is printed on one line.
                // Any supplied text replaces it.
                if (string.IsNullOrWhiteSpace(infoCode))
                {
                    infoCode = "I DECLARE THAT TO THE BEST OF MY KNOWLEDGE THE INFORMATION ON THIS INVOICE IS TRUE AND CORRECT.";
                    gfx.DrawString(infoCode, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 7, page.Height - 115, XStringFormats.TopLeft);
                }
                else
                {
                    // The length is taken before truncation. Truncation only happens above 680
                    // characters, so the > 150 test gives the same answer either way.
                    int Longitud_Texto = infoCode.Length;
                    // Cut at 680
                    if (infoCode.Length > 680)
                    {
                        // Text over 680 characters is cut to its first 680 before wrapping, which
                        // bounds how many lines the declaration can take in the footer.
                        infoCode = infoCode.Substring(0, 680);
                    }
                    // Text over 150 characters is wrapped into lines of about 170 characters, each
                    // 10 points below the last. Shorter text is drawn as one line at Height − 115.
                    if (Longitud_Texto > 150)
                    {
                        // Listado de las cadenas partidas
                        List<string> cadenas_recortadas;

                        cadenas_recortadas = SplitText(infoCode, 170);

                        // posY is an XUnit so it can start from page.Height, and each added 10
                        // moves down one line.
                        XUnit posY = page.Height - 118;
                        foreach (string s in cadenas_recortadas)
                        {
                            int longitud_cadena = s.Length;

                            gfx.DrawString(s, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 7, posY, XStringFormats.TopLeft);
                            posY = posY + 10;
                        }
                    }
                    else
                    {
                        gfx.DrawString(infoCode, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 7, page.Height - 115, XStringFormats.TopLeft);
                    }
                }
            }

            return gfx;
        }

        /// <summary>
        /// Wraps text at spaces into lines of about maxlength characters. It returns an empty list
        /// for null text or a non-positive maxlength, and also when the grouping throws, because
        /// the catch swallows the exception.
        /// </summary>
        private List<string> SplitText(string text, int maxlength)
        {
            List<string> Resultado = new List<string>();
            // Running character total updated inside the GroupBy key lambda: each word adds its
            // length plus one for the following space. This relies on LINQ to Objects evaluating
            // the key once per word, in order.
            int charCount = 0;

            try
            {
                if ((text != null) && (maxlength > 0))
                {
                    // Words are grouped by the maxlength-wide band that their running total falls
                    // into, so a line ends once the total crosses a multiple of maxlength. Example
                    // with maxlength 10 and "aaaa bbbb cccc": the totals 5, 10 and 15 give keys 0,
                    // 1 and 1, so the lines are "aaaa" and "bbbb cccc". RemoveEmptyEntries drops
                    // repeated spaces.
                    Resultado = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                                    .GroupBy(w => (charCount += w.Length + 1) / maxlength)
                                      .Select(g => string.Join(" ", g))
                                         .ToList();
                }
            }
            catch (Exception ex) { }

            // A single group longer than maxlength comes from text that did not wrap, typically a
            // long run without spaces. That text is cut into text.Length / maxlength pieces
            // (integer division) of exactly maxlength characters each; for example, 340 characters
            // at 170 give two pieces.
            if ((Resultado.Count == 1) && (Resultado[0].Length > maxlength))
            {
                Resultado = Enumerable.Range(0, text.Length / maxlength)
                                    .Select(k => text.Substring(k * maxlength, maxlength))
                                    .ToList();
            }
            return Resultado;
        }


        /// <summary>
        /// Returns the Value of the first field whose Key equals keyName by exact string equality,
        /// so duplicates after the first are ignored. It returns an empty string when the list is
        /// null or empty, when no key matches, or when the value is blank.
        /// </summary>
        private string GetExtendedFieldValueByKey(List<PrintItemExtendedField> extendedFields, string keyName)
        {
            string valueToReturn = string.Empty;
            if (extendedFields != null && extendedFields.Count > 0)
            {
                PrintItemExtendedField extendedFieldToProcess = null;
                try
                {
                    // First throws InvalidOperationException when nothing matches. The catch
                    // leaves the field null, which the check below treats as not found.
                    extendedFieldToProcess = extendedFields.First(k => k.Key == keyName);
                }
                catch (Exception ex)
                {

                }
                if (extendedFieldToProcess != null && !string.IsNullOrWhiteSpace(extendedFieldToProcess.Value))
                {
                    valueToReturn = extendedFieldToProcess.Value;
                }
            }
            return valueToReturn;
        }
        /// <summary>
        /// Buil header
        /// </summary>
        private XGraphics GetInvoiceHeader(CONSIGNMENTBATCH myObject, PdfPage page, XGraphics gfx, int contPages, int totalPages, string InfoToolbox, List<PrintItemExtendedField> extendedFields)
        {

            #region SENDER

            // The left column runs from x 5 to Width / 2 − 7 (290.5 on A4). It holds the sender
            // address box (y 5–110) and the sender contact box (y 115–175), each framed by four
            // 2-point lines.
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 5, page.Width / 2 - 7, 5);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 110, page.Width / 2 - 7, 110);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 5, 5, 110);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), page.Width / 2 - 7, 5, page.Width / 2 - 7, 110);

            gfx.DrawString("SENDER ADDRESS (Seller/Exporter)", _Utilities.GetFont("Arial", 11.5, "Underline"), XBrushes.Black, 7, 7, XStringFormats.TopLeft);

            gfx.DrawString("SENDER CONTACT (Seller/Exporter)", _Utilities.GetFont("Arial", 11.5, "Underline"), XBrushes.Black, 7, 117, XStringFormats.TopLeft);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 115, page.Width / 2 - 7, 115);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 175, page.Width / 2 - 7, 175);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 115, 5, 175);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), page.Width / 2 - 7, 115, page.Width / 2 - 7, 175);

            // The contact labels are drawn before the data source is chosen, so they appear even
            // when the values are blank. Their values go at x 70 on the same lines.
            gfx.DrawString("Name:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 135, XStringFormats.TopLeft);
            gfx.DrawString("Telephone:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 145, XStringFormats.TopLeft);
            gfx.DrawString("Email:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 155, XStringFormats.TopLeft);

            // control if the Sender info is COLLECTION or SENDER
            bool useCollectionForInvoiceSender = false;
            if (extendedFields != null && extendedFields.Count > 0)
            {
                string valueFromEF = GetExtendedFieldValueByKey(extendedFields, "UseCollectionForCI");
                // The value is compared after ToUpper, so "true" and "True" also select the
                // collection address; any other value keeps the sender.
                if (!string.IsNullOrWhiteSpace(valueFromEF) && string.Compare(valueFromEF.ToUpper(), "TRUE") == 0)
                {
                    useCollectionForInvoiceSender = true;
                }

            }

            // Even when requested, the collection address is used only if COLLECTION exists and
            // has a first street line. Otherwise the sender fields are drawn instead.
            if (useCollectionForInvoiceSender)
            {
                // USE COLLECTION If Was setted
                // the collection must have info so we check for FirstLine of StreetData to validate it
                if (myObject.CONSIGNMENT.HEADER.COLLECTION != null && !string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS1))
                {

                    // Address lines step 10 points from y 25 to 95: company, three street lines,
                    // city, province, postcode and country. Missing fields print as empty text, so
                    // every line keeps its fixed position.
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.COMPANYNAME != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.COMPANYNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 25, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS1 != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 35, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS2 != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS2 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 45, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS3 != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS3 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 55, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.CITY != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.CITY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 65, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.PROVINCE != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.PROVINCE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 75, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.POSTCODE != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.POSTCODE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 85, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.COUNTRY != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.COUNTRY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 95, XStringFormats.TopLeft);

                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTNAME != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 135, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTTELEPHONE != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 145, XStringFormats.TopLeft);
                    // The email is drawn only when it is not blank.
                    if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTEMAIL))
                    {
                        gfx.DrawString(myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTEMAIL != null ? myObject.CONSIGNMENT.HEADER.COLLECTION.CONTACTEMAIL : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 155, XStringFormats.TopLeft);
                    }
                }
                else
                {
                    // Fallback when the collection was requested but has no usable address: the
                    // same sender layout as the default branch below.
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.COMPANYNAME != null ? myObject.CONSIGNMENT.HEADER.SENDER.COMPANYNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 25, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS1 != null ? myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 35, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS2 != null ? myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS2 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 45, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS3 != null ? myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS3 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 55, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CITY != null ? myObject.CONSIGNMENT.HEADER.SENDER.CITY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 65, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.PROVINCE != null ? myObject.CONSIGNMENT.HEADER.SENDER.PROVINCE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 75, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.POSTCODE != null ? myObject.CONSIGNMENT.HEADER.SENDER.POSTCODE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 85, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.COUNTRY != null ? myObject.CONSIGNMENT.HEADER.SENDER.COUNTRY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 95, XStringFormats.TopLeft);

                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTNAME != null ? myObject.CONSIGNMENT.HEADER.SENDER.CONTACTNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 135, XStringFormats.TopLeft);
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTTELEPHONE != null ? myObject.CONSIGNMENT.HEADER.SENDER.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 145, XStringFormats.TopLeft);
                    if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTEMAIL))
                    {
                        gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTEMAIL != null ? myObject.CONSIGNMENT.HEADER.SENDER.CONTACTEMAIL : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 155, XStringFormats.TopLeft);
                    }
                }
            } else {
                // SENDER
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.COMPANYNAME != null ? myObject.CONSIGNMENT.HEADER.SENDER.COMPANYNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 25, XStringFormats.TopLeft);
                // Default source: the sender's address and contact, using the same positions as
                // the collection branch.
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS1 != null ? myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 35, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS2 != null ? myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS2 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 45, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS3 != null ? myObject.CONSIGNMENT.HEADER.SENDER.STREETADDRESS3 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 55, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CITY != null ? myObject.CONSIGNMENT.HEADER.SENDER.CITY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 65, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.PROVINCE != null ? myObject.CONSIGNMENT.HEADER.SENDER.PROVINCE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 75, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.POSTCODE != null ? myObject.CONSIGNMENT.HEADER.SENDER.POSTCODE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 85, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.COUNTRY != null ? myObject.CONSIGNMENT.HEADER.SENDER.COUNTRY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 95, XStringFormats.TopLeft);

                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTNAME != null ? myObject.CONSIGNMENT.HEADER.SENDER.CONTACTNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 135, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTTELEPHONE != null ? myObject.CONSIGNMENT.HEADER.SENDER.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 145, XStringFormats.TopLeft);
                if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTEMAIL))
                {
                    gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.CONTACTEMAIL != null ? myObject.CONSIGNMENT.HEADER.SENDER.CONTACTEMAIL : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 155, XStringFormats.TopLeft);
                }
            }
            #endregion
            #region RECEIVER

            //cabecera
            if (myObject.CONSIGNMENT.RECEIVER != null)
            {
                // The receiver boxes (y 180–285 and 290–350) are drawn only when RECEIVER exists;
                // otherwise that area stays blank.
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 180, page.Width / 2 - 7, 180);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 285, page.Width / 2 - 7, 285);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 180, 5, 285);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), page.Width / 2 - 7, 180, page.Width / 2 - 7, 285);
                gfx.DrawString("RECEIVER ADDRESS (Buyer/Importer)", _Utilities.GetFont("Arial", 11.5, "Underline"), XBrushes.Black, 7, 182, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.COMPANYNAME != null ? myObject.CONSIGNMENT.RECEIVER.COMPANYNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 200, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.STREETADDRESS1 != null ? myObject.CONSIGNMENT.RECEIVER.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 210, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.STREETADDRESS2 != null ? myObject.CONSIGNMENT.RECEIVER.STREETADDRESS2 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 220, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.STREETADDRESS3 != null ? myObject.CONSIGNMENT.RECEIVER.STREETADDRESS3 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 230, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.CITY != null ? myObject.CONSIGNMENT.RECEIVER.CITY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 240, XStringFormats.TopLeft);
                // The receiver address leaves out y 250, where the sender layout has its province
                // line. Postcode and country follow at 260 and 270.
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.POSTCODE != null ? myObject.CONSIGNMENT.RECEIVER.POSTCODE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 260, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.COUNTRY != null ? myObject.CONSIGNMENT.RECEIVER.COUNTRY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7, 270, XStringFormats.TopLeft);

                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 290, page.Width / 2 - 7, 290);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 350, page.Width / 2 - 7, 350);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5, 290, 5, 350);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), page.Width / 2 - 7, 290, page.Width / 2 - 7, 350);
                gfx.DrawString("RECEIVER CONTACT (Buyer/Importer)", _Utilities.GetFont("Arial", 11.5, "Underline"), XBrushes.Black, 7, 292, XStringFormats.TopLeft);
                gfx.DrawString("Name:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 310, XStringFormats.TopLeft); ;
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.CONTACTNAME != null ? myObject.CONSIGNMENT.RECEIVER.CONTACTNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 310, XStringFormats.TopLeft);
                gfx.DrawString("Telephone:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 320, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.CONTACTTELEPHONE != null ? myObject.CONSIGNMENT.RECEIVER.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 320, XStringFormats.TopLeft);
                gfx.DrawString("Email:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 330, XStringFormats.TopLeft);
                if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.RECEIVER.CONTACTEMAIL))
                {
                    gfx.DrawString(myObject.CONSIGNMENT.RECEIVER.CONTACTEMAIL != null ? myObject.CONSIGNMENT.RECEIVER.CONTACTEMAIL : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70, 330, XStringFormats.TopLeft);
                }
            }

            #endregion
            #region DELIVERY ADDRESS

            // The deliver-to boxes mirror the receiver boxes in the right column and appear only
            // when DELIVERY exists.
            if (myObject.CONSIGNMENT.DELIVERY != null)
            {
                // The right column runs from 5 + Width / 2 − 2 to Width − 9 (300.5 to 586 on A4),
                // which leaves a 10-point gap after the left column.
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 180, (page.Width / 2) - 2 + page.Width / 2 - 7, 180);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 285, (page.Width / 2) - 7 + (page.Width / 2) - 2, 285);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 180, 5 + (page.Width / 2) - 2, 285);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), (page.Width / 2) - 7 + (page.Width / 2) - 2, 180, (page.Width / 2) - 7 + (page.Width / 2) - 2, 285);
                gfx.DrawString("DELIVER TO ADDRESS (if different from RECEIVER)", _Utilities.GetFont("Arial", 11.5, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 182, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.COMPANYNAME != null ? myObject.CONSIGNMENT.DELIVERY.COMPANYNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 200, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.STREETADDRESS1 != null ? myObject.CONSIGNMENT.DELIVERY.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 210, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.STREETADDRESS2 != null ? myObject.CONSIGNMENT.DELIVERY.STREETADDRESS2 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 220, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.STREETADDRESS3 != null ? myObject.CONSIGNMENT.DELIVERY.STREETADDRESS3 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 230, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.CITY != null ? myObject.CONSIGNMENT.DELIVERY.CITY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 240, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.POSTCODE != null ? myObject.CONSIGNMENT.DELIVERY.POSTCODE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 260, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.COUNTRY != null ? myObject.CONSIGNMENT.DELIVERY.COUNTRY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 7 + (page.Width / 2) - 2, 270, XStringFormats.TopLeft);


                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 290, (page.Width / 2) - 7 + (page.Width / 2) - 2, 290);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 350, (page.Width / 2) - 7 + (page.Width / 2) - 2, 350);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 290, 5 + (page.Width / 2) - 2, 350);
                gfx.DrawLine(_Utilities.GetPen(2, "Solid"), (page.Width / 2) - 7 + (page.Width / 2) - 2, 290, (page.Width / 2) - 7 + (page.Width / 2) - 2, 350);

                gfx.DrawString("DELIVER TO CONTACT (if different from RECEIVER)", _Utilities.GetFont("Arial", 11.5, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 292, XStringFormats.TopLeft);
                gfx.DrawString("Name:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7 + (page.Width / 2) - 2, 310, XStringFormats.TopLeft); ;
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.CONTACTNAME != null ? myObject.CONSIGNMENT.DELIVERY.CONTACTNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70 + (page.Width / 2) - 2, 310, XStringFormats.TopLeft);
                gfx.DrawString("Telephone:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7 + (page.Width / 2) - 2, 320, XStringFormats.TopLeft);
                gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.CONTACTTELEPHONE != null ? myObject.CONSIGNMENT.DELIVERY.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70 + (page.Width / 2) - 2, 320, XStringFormats.TopLeft);
                gfx.DrawString("Email:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7 + (page.Width / 2) - 2, 330, XStringFormats.TopLeft);
                if (!string.IsNullOrWhiteSpace(myObject.CONSIGNMENT.DELIVERY.CONTACTEMAIL))
                {
                    gfx.DrawString(myObject.CONSIGNMENT.DELIVERY.CONTACTEMAIL != null ? myObject.CONSIGNMENT.DELIVERY.CONTACTEMAIL : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 70 + (page.Width / 2) - 2, 330, XStringFormats.TopLeft);
                }
            }
            #endregion
            #region INVOICE

            // Invoice details in the right column: a title box from y 5 to 40 for the heading, and
            // a details box from 50 to 175. Its labels step 15 points from y 52, and the values at
            // x 425 sit mostly 2 points lower.
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 5, (page.Width / 2) - 7 + (page.Width / 2) - 2, 5);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 40, (page.Width / 2) - 7 + (page.Width / 2) - 2, 40);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 5, 5 + (page.Width / 2) - 2, 40);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), (page.Width / 2) - 7 + (page.Width / 2) - 2, 5, (page.Width / 2) - 7 + (page.Width / 2) - 2, 40);

            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 50, (page.Width / 2) - 7 + (page.Width / 2) - 2, 50);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 175, (page.Width / 2) - 7 + (page.Width / 2) - 2, 175);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), 5 + (page.Width / 2) - 2, 50, 5 + (page.Width / 2) - 2, 175);
            gfx.DrawLine(_Utilities.GetPen(2, "Solid"), (page.Width / 2) - 7 + (page.Width / 2) - 2, 50, (page.Width / 2) - 7 + (page.Width / 2) - 2, 175);

            // The invoice number, purchase order number and reason for exportation values are
            // filled in from the extended fields at the end of this method.
            gfx.DrawString("Invoice Number:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 52, XStringFormats.TopLeft);
            gfx.DrawString("Shipping Date:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 67, XStringFormats.TopLeft);
            gfx.DrawString(myObject.CONSIGNMENT.HEADER.SHIPMENTDATE != null ? myObject.CONSIGNMENT.HEADER.SHIPMENTDATE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 69, XStringFormats.TopLeft);

            gfx.DrawString("Consignment Number:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 82, XStringFormats.TopLeft);
            gfx.DrawString(myObject.CONSIGNMENT.CONNUMBER != null ? myObject.CONSIGNMENT.CONNUMBER : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 84, XStringFormats.TopLeft);

            gfx.DrawString("Purchase Order Number:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 97, XStringFormats.TopLeft);

            gfx.DrawString("Invoice Currency:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 112, XStringFormats.TopLeft);
            gfx.DrawString(myObject.CONSIGNMENT.CURRENCY != null ? myObject.CONSIGNMENT.CURRENCY : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 114, XStringFormats.TopLeft);

            gfx.DrawString("Reason for Exportation:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 127, XStringFormats.TopLeft);

            gfx.DrawString("Sender VAT number:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 142, XStringFormats.TopLeft);
            // SENDER must be present for this VAT line even when the collection address was drawn
            // above. RECEIVER, by contrast, is checked for null before its VAT is read.
            gfx.DrawString(myObject.CONSIGNMENT.HEADER.SENDER.VAT != null ? myObject.CONSIGNMENT.HEADER.SENDER.VAT : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 144, XStringFormats.TopLeft);

            gfx.DrawString("Receiver VAT Number:", _Utilities.GetFont("Arial", 10, "Underline"), XBrushes.Black, 7 + (page.Width / 2) - 2, 157, XStringFormats.TopLeft);
            gfx.DrawString(myObject.CONSIGNMENT.RECEIVER != null && myObject.CONSIGNMENT.RECEIVER.VAT != null ? myObject.CONSIGNMENT.RECEIVER.VAT : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 159, XStringFormats.TopLeft);

            // Gray 3-point rules at y 355 and 370 frame the item column labels. GetInvoice starts
            // its first row at y 380 using the same x positions, so the two layouts have to change
            // together.
            XPen col = new XPen(XColors.Gray, 3);
            gfx.DrawLine(col, 5, 355, page.Width - 7, 355);
            gfx.DrawLine(col, 5, 370, page.Width - 7, 370);
            gfx.DrawString("Quantity Units", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 7, 358, XStringFormats.TopLeft);
            gfx.DrawString("Total Weight", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 80, 358, XStringFormats.TopLeft);
            gfx.DrawString("Description of Goods", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 150, 358, XStringFormats.TopLeft);
            gfx.DrawString("HS Tariff Code", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 257, 358, XStringFormats.TopLeft);
            gfx.DrawString("Country/Location of Origin", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 355, 358, XStringFormats.TopLeft);
            gfx.DrawString("Unit Value", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 470, 358, XStringFormats.TopLeft);
            // The page label that follows uses zero-based contPages, so index 0 prints "Page 1",
            // and totalPages includes any extra totals page. The InfoToolbox text is printed in
            // gray at the left of the same bottom line.
            gfx.DrawString("Total Value", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 530, 358, XStringFormats.TopLeft);



            // control page count
            gfx.DrawString("Page " + (contPages + 1) + " of " + totalPages, _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 542, page.Height - 15, XStringFormats.TopLeft);



            // Info Page
            gfx.DrawString(InfoToolbox, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Gray, 7, page.Height - 15, XStringFormats.TopLeft);
            #endregion

            // The extended fields supply the invoice number, PO number, reason for export and
            // heading. With no fields at all, these cells and the whole title box stay empty.
            if (extendedFields != null && extendedFields.Count > 0)
            {
                CommercialInvoice invoice = new CommercialInvoice();



                string invoiceNumber = GetExtendedFieldValueByKey(extendedFields, "InvoiceNumber");
                gfx.DrawString(invoiceNumber, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 54, XStringFormats.TopLeft);

                string poNumber = GetExtendedFieldValueByKey(extendedFields, "PONumber");
                gfx.DrawString(poNumber, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 97, XStringFormats.TopLeft);

                string reasonExport = GetExtendedFieldValueByKey(extendedFields, "ReasonForExport");
                gfx.DrawString(reasonExport, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 425, 129, XStringFormats.TopLeft);

                // A blank or missing Heading falls back to "INVOICE", drawn in 18-point bold
                // inside the title box.
                string heading = GetExtendedFieldValueByKey(extendedFields, "Heading");
                if (string.IsNullOrWhiteSpace(heading))
                {
                    heading = "INVOICE";
                }
                gfx.DrawString(heading, _Utilities.GetFont("Arial", 18, "Bold"), XBrushes.Black, 7 + (page.Width / 2) - 2, 13, XStringFormats.TopLeft);
            
            }
            // Returns the same XGraphics it was given, so the caller's reassignment keeps drawing
            // on the same page.
            return gfx;
        }
    }
}
