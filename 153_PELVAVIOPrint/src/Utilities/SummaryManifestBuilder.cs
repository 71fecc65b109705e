/*
 * Turns a base64-encoded XML batch of consignments into a multi-page A4 PDF summary manifest and
 * returns it as a PrintResponse along with the request's metadata. GetSummaryManifest decodes and
 * deserializes the batch and works out the page count. It then fills each page with up to 37
 * consignment rows, calling AddHeader and AddFooter at the start of every page. After the last row
 * it calls AddTotals, either on that same page or, when more than 26 rows landed there, on one
 * extra page that holds only header, footer and totals. The counters contConsig,
 * grandTotalNumberPieces and grandTotalWeight run across all pages and feed the totals.
 */
using PdfSharp.Drawing;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using static PELVAVIO.Print.Models.DetailedManifest;
using static PELVAVIO.Print.Models.Invoice;
using CONSIGNMENTBATCH = PELVAVIO.Print.Models.DetailedManifest.CONSIGNMENTBATCH;
using PELVAVIO.Shipping.BusinessObjects.Print;


namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// Keeps no per-call state in fields. Each GetSummaryManifest call builds a fresh PdfDocument
    /// and its own counters, and the private drawing methods only draw on the XGraphics they are
    /// given and hand it back.
    /// </summary>
    internal class SummaryManifestBuilder
    {

        /// <summary>
        /// Helper whose GetBase64Decode, GetFont, GetPen, GetSubstring, GetDocuments_Directory and
        /// save methods are used by the main method and by all three drawing methods.
        /// </summary>
        private ClassUtils _Utilities = new ClassUtils();

        /// <summary>
        /// Only Data[0] is read and must hold the base64 XML. The logo is drawn only if the named
        /// file exists, and InfoToolbox is printed in grey at the foot of every page. Exceptions
        /// from decoding, deserializing or parsing numbers are not caught here, so they reach the
        /// caller and no file is saved.
        /// </summary>
        internal PrintResponse GetSummaryManifest(PrintItem myPrintRequest, string PELVAVIO_Logo_File_Name, string InfoToolbox)
        {
            // A single DateTime.Now is taken so every page shows the same print date and time. In
            // the custom format, "/" and ":" are the current culture's date and time separators,
            // so a culture whose date separator is a dot prints dots.
            DateTime ct = DateTime.Now;
            String dt = ct.ToString("yyyy/MM/dd");
            String ht = ct.ToString("HH:mm");

            String file_name = ct.ToString("yyyyMMdd");
            String hours = ct.ToString("HHmmss");

            // add_page marks the case where the totals get a page of their own. ypos and the two
            // sender strings carry what that extra page needs from the loop pass that drew the
            // last row.
            Boolean add_page = false;
            Int32 ypos = 0;
            String sender_account_total = "";
            String sender_name_total = "";
            Int32 total_contor_pages = 0;
            String Manifest_Number = myPrintRequest.ManifestNumber;

            PrintResponse myResponse = new PrintResponse();

            //Formatare sir - prefix
            String data_xml = _Utilities.GetBase64Decode((String)myPrintRequest.Data[0]);
            // Escapes ampersands inside the first BARCODEURL element only, so a raw & in that URL
            // does not break XML deserialization. If the closing tag is missing, IndexOf returns
            // -1 and the Substring call throws.
            if (data_xml.IndexOf("<BARCODEURL>") >= 0)
            {
                Int32 sPos = data_xml.IndexOf("<BARCODEURL>");
                Int32 ePos = data_xml.IndexOf("</BARCODEURL>");
                // 13 is the length of "</BARCODEURL>", so the span runs from the opening tag
                // through the end of the closing tag. For example, sPos 100 and ePos 140 give
                // length 153 - 100 = 53, covering characters 100 to 152.
                String toBeReplaced = data_xml.Substring(sPos, (ePos + 13) - sPos);
                toBeReplaced = toBeReplaced.Replace("&", "&amp;");
                data_xml = data_xml.Substring(0, sPos) + toBeReplaced + data_xml.Substring(ePos + 13, data_xml.Length - (ePos + 13));
            }

            // XmlSerializer.Deserialize throws InvalidOperationException when the text is not
            // valid XML for CONSIGNMENTBATCH, for example on an unescaped & outside the barcode
            // element.
            XmlSerializer serializer = new XmlSerializer(typeof(CONSIGNMENTBATCH));
            CONSIGNMENTBATCH myObject;
            using (StringReader reader = new StringReader(data_xml))
            {
                myObject = (CONSIGNMENTBATCH)serializer.Deserialize(reader);
            }

            PdfDocument outputDocument = new PdfDocument();

            XPen pen = new XPen(XColors.Gray, 3);

            // Rounds the consignment count up to whole pages of 37 rows. With 40 consignments,
            // 40/37 is about 1.08, which is above its floor of 1, giving 2 pages. With 37, 1.0 is
            // not above 1, giving exactly 1.
            int total_pagini = 0;
            if ((myObject.CONSIGNMENT.Length / 37.0) > Math.Floor(myObject.CONSIGNMENT.Length / 37.0))
                total_pagini = Convert.ToInt32(Math.Floor(myObject.CONSIGNMENT.Length / 37.0)) + 1;
            else
                total_pagini = (int)(myObject.CONSIGNMENT.Length / 37.0);

            // Counts the rows on the last page. If more than 26, the totals block is moved to one
            // extra page. For example, 30 consignments give 30 rows on page 1, so there are 2
            // pages with add_page set. 20 consignments stay on 1 page. 74 give 37 rows on page 2,
            // so there are 3 pages.
            if (myObject.CONSIGNMENT.Length - ((total_pagini - 1) * 37) > 26)
            {
                total_pagini++;
                add_page = true;
            }

            total_contor_pages++;
            // contConsig is the index of the next consignment to draw and, once the loop ends, the
            // total consignment count passed to AddTotals.
            int contConsig = 0;
            int grandTotalNumberPieces = 0;
            double grandTotalWeight = 0;
            // Each pass draws one page. contConsig carries where the previous page stopped, so the
            // row loop below can resume from there.
            for (int page_count = 0; page_count < total_pagini; page_count++)
            {
                PdfPage page = outputDocument.AddPage();
                XGraphics gfx = XGraphics.FromPdfPage(page);

                page.Orientation = PageOrientation.Portrait;
                page.Size = PageSize.A4;

                // Only reached on the extra page when add_page is set, because by then every
                // consignment has been drawn. That page gets the header for the last consignment's
                // sender, the footer and the totals, and then the page loop ends.
                if (contConsig == myObject.CONSIGNMENT.Count() && add_page)
                {
                    // Count() - 1 makes the header read the last consignment, since contConsig
                    // already equals the count and would be out of range.
                    gfx = AddHeader(gfx, myObject, PELVAVIO_Logo_File_Name, Manifest_Number, page, page_count, total_pagini, dt, myObject.CONSIGNMENT.Count() - 1, (myPrintRequest).PrintedAccountType);
                    gfx = AddFooter(gfx, page, dt, ht, InfoToolbox);
                    // ypos was set to 150 when the last row was drawn, so AddTotals starts its
                    // first rule at 165, just under the column headings.
                    gfx = AddTotals(gfx, page, myObject, ypos, contConsig, grandTotalNumberPieces, grandTotalWeight, sender_account_total, sender_name_total, (myPrintRequest).PrintedAccountType);
                    break;
                }

                // Rows begin at y 150, below the column headings that AddHeader draws at 110 and
                // 120, and step down 15 points per row.
                int contRows = 1;
                int row_y_axis = 150;
                for (int i = 0; i < myObject.CONSIGNMENT.Count(); i++)
                {
                    // The first row of each page draws the header and footer before any row
                    // content.
                    if (contRows == 1)
                    {
                        // Jumps the loop index to the first consignment not yet drawn, since the
                        // for loop always restarts at 0. The header therefore shows the sender of
                        // the first consignment on the page.
                        i = contConsig;
                        gfx = AddHeader(gfx, myObject, PELVAVIO_Logo_File_Name, Manifest_Number, page, page_count, total_pagini, dt, i, (myPrintRequest).PrintedAccountType);
                        gfx = AddFooter(gfx, page, dt, ht, InfoToolbox);
                    }

                    // Column x positions 10, 65, 95, 127, 193, 300, 400 and 510 match the headings
                    // drawn in AddHeader, so moving a column means changing both places.
                    gfx.DrawString((myObject.CONSIGNMENT[i].CONNUMBER != null ? myObject.CONSIGNMENT[i].CONNUMBER : ""), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(10, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    String val = (myObject.CONSIGNMENT[i].TOTALITEMS != null ? myObject.CONSIGNMENT[i].TOTALITEMS : "");
                    // Convert.ToInt32 throws FormatException on "", so a missing or non-numeric
                    // TOTALITEMS stops the whole manifest.
                    grandTotalNumberPieces = grandTotalNumberPieces + Convert.ToInt32(val);
                    gfx.DrawString(val, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(65, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    val = (myObject.CONSIGNMENT[i].TOTALWEIGHT.Value != null ? myObject.CONSIGNMENT[i].TOTALWEIGHT.Value : "");
                    // The weight has commas changed to dots and is parsed with the invariant
                    // culture, so "2.5" and "2,5" both read as 2.5 whatever the machine's culture.
                    // An empty value throws.
                    grandTotalWeight = grandTotalWeight + Double.Parse(val.Replace(",", "."), CultureInfo.InvariantCulture);
                    gfx.DrawString(val, _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(95, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    val = (myObject.CONSIGNMENT[i].CUSTOMERREF != null ? myObject.CONSIGNMENT[i].CUSTOMERREF : "");
                    // Customer reference, receiver company, city and country go through
                    // GetSubstring with limits 20, 28, 27 and 30. The consignment number and
                    // service are drawn as they are.
                    gfx.DrawString(_Utilities.GetSubstring(val, 20), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(127, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    val = (myObject.CONSIGNMENT[i].RECEIVER.COMPANYNAME != null ? myObject.CONSIGNMENT[i].RECEIVER.COMPANYNAME : "");
                    gfx.DrawString(_Utilities.GetSubstring(val, 28), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(193, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    val = (myObject.CONSIGNMENT[i].RECEIVER.CITY != null ? myObject.CONSIGNMENT[i].RECEIVER.CITY : "");
                    gfx.DrawString(_Utilities.GetSubstring(val, 27), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(300, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    val = (myObject.CONSIGNMENT[i].RECEIVER.COUNTRY != null ? myObject.CONSIGNMENT[i].RECEIVER.COUNTRY : "");
                    gfx.DrawString(_Utilities.GetSubstring(val, 30), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(400, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                    gfx.DrawString((myObject.CONSIGNMENT[i].SERVICE != null ? myObject.CONSIGNMENT[i].SERVICE : ""), _Utilities.GetFont("Arial", 6, "Regular"), XBrushes.Black, new XRect(new XPoint(510, row_y_axis), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);

                    // contConsig is advanced only after the row is drawn, so it always counts
                    // finished rows.
                    row_y_axis += 15;
                    contConsig++;

                    // True only on the row of the last consignment in the batch, which happens
                    // exactly once.
                    if (contConsig == myObject.CONSIGNMENT.Count())
                    {
                        // Here the last page holds at most 26 rows, so the totals go right under
                        // them, starting 15 points lower.
                        if (!add_page)
                        {
                            // The account and company name in the totals come from the last
                            // consignment's sender, not from each sender in the batch.
                            sender_account_total = (myObject.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT : "");
                            sender_name_total = (myObject.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME : "");
                            gfx = AddTotals(gfx, page, myObject, row_y_axis, contConsig, grandTotalNumberPieces, grandTotalWeight, sender_account_total, sender_name_total, (myPrintRequest).PrintedAccountType);
                        }
                        else
                        {
                            // Keeps the y for the extra totals page and the sender details from
                            // the last consignment. The page loop's next pass draws them.
                            ypos = 150;
                            sender_account_total = (myObject.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT : "");
                            sender_name_total = (myObject.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME : "");
                        }
                    }

                    // Caps a page at 37 rows. The check comes after the row is drawn, so contRows
                    // runs from 1 to 37.
                    if (contRows == 37)
                        break;

                    contRows++;
                }
            }

            // Both buffer item types go through the multiple-object save and every other type
            // through the single-object save. Whatever that call returns becomes the response
            // Data.
            String outputFilePath = _Utilities.GetDocuments_Directory(myPrintRequest);
            if ((myPrintRequest.PrintItemType == PELVAVIO.Shipping.BusinessObjects.Print.PrintItemType.BufferSingle) || (myPrintRequest.PrintItemType == PELVAVIO.Shipping.BusinessObjects.Print.PrintItemType.BufferMultiple))
                myResponse.Data = (_Utilities.SavePdfDocumentMultipleObject(outputDocument, outputFilePath, myPrintRequest, false));
            else
                myResponse.Data = (_Utilities.SavePdfDocumentSingleObject(outputDocument, outputFilePath, myPrintRequest, false));

            // The request's identifying fields are copied over unchanged. Only Data is produced
            // here, and Template is set to empty.
            myResponse.DocumentReference = myPrintRequest.DocumentReference;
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
        /// Draws three blocks, account, sender and grand totals, which all show the same count,
        /// pieces and weight, followed by two signature lines. Starting from y 540 after 26 rows,
        /// the rules fall at 555, 587, 619 and 651, and the signature lines at 691 and 731. That is
        /// above the footer text at page height minus 80, which is 762 on an 842-point A4 page.
        /// </summary>
        private XGraphics AddTotals(XGraphics gfx, PdfPage page, CONSIGNMENTBATCH myObject, int y, int contConsig, int grandTotalNumberPieces, double grandTotalWeight, String senderAccount, String senderCompanyName, PrintedAccountType myPrintedAccountType)
        {
            XPen pen = new XPen(XColors.Gray, 3);
            // Leaves a 15-point gap below the last drawn row before the first rule.
            y += 15;
            gfx.DrawLine(pen, 10, y, page.Width - 10, y);
            y += 5;
            gfx.DrawString("Account totals:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            // The account number is printed only for the Sender and Both account types. The sender
            // company name below is always printed.
            if (myPrintedAccountType == PrintedAccountType.Sender || myPrintedAccountType == PrintedAccountType.Both)
                gfx.DrawString(senderAccount, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(100, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            y += 15;
            // Count, pieces and weight sit at x 10, 65 and 95, under the matching row columns. The
            // weight uses "0.000" with the current culture's decimal separator, so 12.5 prints as
            // 12.500 or 12,500.
            gfx.DrawString(contConsig.ToString(), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(grandTotalNumberPieces.ToString(), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(65, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(grandTotalWeight.ToString("0.000"), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(95, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            y += 12;
            gfx.DrawLine(pen, 10, y, page.Width - 10, y);
            y += 5;
            gfx.DrawString("Sender totals:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(senderCompanyName, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(100, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            y += 15;
            gfx.DrawString(contConsig.ToString(), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(grandTotalNumberPieces.ToString(), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(65, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(grandTotalWeight.ToString("0.000"), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(95, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            y += 12;
            gfx.DrawLine(pen, 10, y, page.Width - 10, y);
            y += 5;
            gfx.DrawString("Grand Totals:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            y += 15;
            gfx.DrawString(contConsig.ToString(), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(grandTotalNumberPieces.ToString(), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(65, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(grandTotalWeight.ToString("0.000"), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(95, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            y += 12;
            gfx.DrawLine(pen, 10, y, page.Width - 10, y);

            // A 40-point gap leaves room to sign on each line.
            y += 40;

            gfx.DrawString("Sender's Signature _______________________________________________________", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Date ____/____/____", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(400, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);

            y += 40;

            gfx.DrawString("Received by PELVAVIO _________________________________________________________", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Date ____/____/____ Time ___:___ hrs", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(400, y), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);

            return gfx;
        }

        /// <summary>
        /// Positions everything relative to page.Height, so the footer stays at the bottom whatever
        /// height the page reports. It draws the loading statement, print date and time, a grey
        /// rule, two lines of liability text and InfoToolbox.
        /// </summary>
        private XGraphics AddFooter(XGraphics gfx, PdfPage page, String dt, String ht, String InfoToolbox)
        {
            XPen pen = new XPen(XColors.Gray, 3);

            // A black 5-point square with a white 3-point square drawn over it leaves an empty box
            // with a 1-point border beside the loading statement.
            gfx.DrawRectangle(XBrushes.Black, 10, page.Height - 79, 5, 5);
            gfx.DrawRectangle(XBrushes.White, 11, page.Height - 78, 3, 3);
            String footer_string = "The consignments(s) has been loaded by PELVAVIO or a designated agent of PELVAVIO and a check of the number and condition of the consignment(s) has been undertaken by PELVAVIO.";
            // The statement starts at x 17, just right of the box, at height minus 80, one point
            // above the box.
            gfx.DrawString(footer_string, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, new XRect(new XPoint(17, page.Height - 80), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Print Date: ", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(350, page.Height - 60), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(dt, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(400, page.Height - 60), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Print Time: ", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(470, page.Height - 60), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(ht, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(520, page.Height - 60), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            // The 3-point grey rule at height minus 50 separates the print stamp from the
            // liability text.
            gfx.DrawLine(pen, 10, page.Height - 50, page.Width - 10, page.Height - 50);

            // The liability text is split into two DrawString calls at height minus 40 and minus
            // 30, in 5-point type.
            String pelvavio_warranty_text = "PELVAVIO'S LIABILITY FOR LOSS, DAMAGE AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION, WHICHEVER IS APPLICABLE. THE SENDER AGREES THAT THE GENERAL CONDITIONS, ACCESSIBLE VIA THE PELVAVIO";
            gfx.DrawString(pelvavio_warranty_text, _Utilities.GetFont("Arial", 5, "Regular"), XBrushes.Black, new XRect(new XPoint(10, page.Height - 40), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            pelvavio_warranty_text = "HELP, ARE ACCEPTABLE AND GOVERN THIS CONTRACT. IF NO SERVICE OR BILLING OPTION IS SELECTED THEN THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.";
            gfx.DrawString(pelvavio_warranty_text, _Utilities.GetFont("Arial", 5, "Regular"), XBrushes.Black, new XRect(new XPoint(10, page.Height - 30), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);

            gfx.DrawString(InfoToolbox, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Gray, new XRect(new XPoint(10, page.Height - 15), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 15)), XStringFormats.TopLeft);

            return gfx;
        }

        /// <summary>
        /// i selects the consignment whose sender details and weight unit fill the header.
        /// contPages is zero-based. totalPages already includes any extra totals page, so "Page n
        /// of m" counts it.
        /// </summary>
        private XGraphics AddHeader(XGraphics gfx, CONSIGNMENTBATCH myObject, String PELVAVIO_Logo_File_Name, String Manifest_Number, PdfPage page, int contPages, int totalPages, String dt, int i, PrintedAccountType myPrintedAccountType)
        {
            // A new DetailedManifestBuilder is made on each call and used only for
            // GetAddressConcat.
            DetailedManifestBuilder detailedManifestBuilder = new DetailedManifestBuilder();
            // Falls back to the word PELVAVIO in 32-point bold text when the logo file does not
            // exist.
            if (File.Exists(PELVAVIO_Logo_File_Name))
            {
                XImage logoImage = XImage.FromFile(PELVAVIO_Logo_File_Name);
                // The logo is stretched into a 112 by 58 point box at (20, 1), whatever the
                // image's own proportions.
                gfx.DrawImage(logoImage, 20, 1, 7 * 16, 58);
            }
            else
            {
                gfx.DrawString("PELVAVIO", _Utilities.GetFont("Arial", 32, "Bold"), XBrushes.Black, new XRect(new XPoint(20, 7), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            }

            String title = "COLLECTION MANIFEST (SUMMARY) - " + Manifest_Number;
            gfx.DrawString(title, _Utilities.GetFont("Arial", 12, "Underline"), XBrushes.Black, new XRect(new XPoint(175, 11), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            // The account line follows the same Sender or Both rule as in AddTotals.
            if (myPrintedAccountType == PrintedAccountType.Sender || myPrintedAccountType == PrintedAccountType.Both)
            {
                gfx.DrawString("Sender Account", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, 60), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
                String var_details = (myObject.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT : "");
                gfx.DrawString(": " + var_details, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(88, 60), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            }
            gfx.DrawString("Sender Name", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, 70), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            String senderName = (myObject.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != null) ? myObject.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME : "";
            gfx.DrawString(": " + senderName, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(88, 70), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("& Address", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, 80), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            String senderStreet1 = (myObject.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS1 != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS1 : "");
            String senderStreet2 = (myObject.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS2 != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS2 : "");
            String senderStreet3 = (myObject.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS3 != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS3 : "");
            // The first address line joins the three street fields, with an empty fourth argument.
            gfx.DrawString(": " + detailedManifestBuilder.GetAddressConcat(senderStreet1, senderStreet2, senderStreet3, ""), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(88, 80), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            String senderCity = (myObject.CONSIGNMENT[i].HEADER.SENDER.CITY != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.CITY : "");
            String senderProvince = (myObject.CONSIGNMENT[i].HEADER.SENDER.PROVINCE != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.PROVINCE : "");
            String senderPostcode = (myObject.CONSIGNMENT[i].HEADER.SENDER.POSTCODE != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.POSTCODE : "");
            String senderCountry = (myObject.CONSIGNMENT[i].HEADER.SENDER.COUNTRY != null ? myObject.CONSIGNMENT[i].HEADER.SENDER.COUNTRY : "");
            // The second address line starts at x 92 with no ": " prefix, so it lines up under the
            // text after the colon at 88.
            gfx.DrawString(detailedManifestBuilder.GetAddressConcat(senderCity, senderProvince, senderPostcode, senderCountry), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(92, 90), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("PELVAVIO Express", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(270, 35), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            // contPages + 1 turns the zero-based page index into a page number.
            gfx.DrawString("Page " + (contPages + 1) + " of " + totalPages, _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(542, 65), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Date: ", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(510, 85), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString(dt, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, new XRect(new XPoint(545, 85), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);

            // A 1-point solid rule at y 100 separates the sender block from the column headings.
            gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 10, 100, page.Width - 10, 100);

            // The headings sit on two lines at y 110 and 120. Rows begin at 150, so the headings
            // must stay above that.
            gfx.DrawString("Con Nr", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(10, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("No. of", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(65, 110), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Pieces", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(65, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Weight", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(95, 110), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            // The unit in the Weight heading comes from consignment i alone. Row weights from
            // other consignments on the page are summed as plain numbers.
            String ts = (myObject.CONSIGNMENT[i].TOTALWEIGHT.units != null ? myObject.CONSIGNMENT[i].TOTALWEIGHT.units : "");
            gfx.DrawString("(" + ts + ")", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(95, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Shipper Ref.", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(127, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Receiver", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(193, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("City", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(300, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Destination", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(400, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);
            gfx.DrawString("Service", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, new XRect(new XPoint(510, 120), new XPoint(gfx.PageSize.Width, gfx.PageSize.Height - 20)), XStringFormats.TopLeft);

            return gfx;
        }
    }
}
