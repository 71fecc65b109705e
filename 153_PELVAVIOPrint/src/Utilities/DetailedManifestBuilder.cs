/*
 * Turns a base64-encoded consignment batch XML from a print request into two PDF documents and
 * returns them in a PrintResponse. GetDetailedManifest decodes and repairs the XML and
 * deserializes it into a CONSIGNMENTBATCH. It then draws a landscape A4 manifest with up to three
 * consignment blocks per page, each with a Code 39 barcode of its consignment number. Next it
 * calls GetDetailedManifestPdf417, which draws up to six PDF417 barcodes per page; each barcode
 * holds one consignment, encoded as a fixed-width UK record or a pipe-delimited record depending
 * on the request's account type. Both documents share the same header layout and the date and time
 * strings captured once at the start, so every page of one run shows the same timestamp. The two
 * documents are saved through ClassUtils, and the manifest's saved entries come before the barcode
 * document's in the response data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;

using PdfSharp.Drawing;
using PdfSharp.Pdf;

using PELVAVIO.Shipping.BusinessObjects.Print;
using static PELVAVIO.Print.Models.DetailedManifest;

namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// Holds no state of its own besides the ClassUtils helper. Each GetDetailedManifest call
    /// creates its own PdfDocument objects and local page counters.
    /// </summary>
    internal class DetailedManifestBuilder
    {
        /// <summary>
        /// Shared helper used for base64 decoding, fonts, pens, Code 39 and PDF417 image
        /// generation, the documents directory and saving. Every drawing call in both page builders
        /// goes through it.
        /// </summary>
        ClassUtils _Utilities = new ClassUtils();

        /// <summary>
        /// Entry point. It expects myPrintRequest.Data[0] to hold the batch XML as a base64 string.
        /// The logo path may point to a missing file, in which case a text logo is drawn.
        /// InfoToolbox is printed in grey at the foot of every page of both documents. Returns a
        /// PrintResponse whose Data holds the saved manifest output followed by the saved PDF417
        /// output, with the request's metadata copied across.
        /// </summary>
        internal PrintResponse GetDetailedManifest(PrintItem myPrintRequest, string PELVAVIO_Logo_File_Name, string InfoToolbox)
        {
            #region Formatted Date / Manifest Number

            // The clock is read once, so the header date and time are identical on every page of
            // both documents. In .NET custom formats the "/" and ":" in these patterns are
            // replaced by the current culture's date and time separators.
            DateTime dtNow = DateTime.Now;
            // dt and ht are the only timestamp strings shown on the pages. Both are passed on to
            // the PDF417 builder so its header matches the manifest's.
            string dt = dtNow.ToString("yyyy/MM/dd");
            string ht = dtNow.ToString("HH:mm");
            string date = dtNow.ToString("yyyyMMdd");
            string time = dtNow.ToString("HHmmss");
            // The manifest number comes from the request, not from the XML. It appears in the
            // title and in the Manifest Id field of every page of both documents.
            string Manifest_Number = myPrintRequest.ManifestNumber;

            #endregion

            int pageNumber = 0;
            PrintResponse printResponse = new PrintResponse();

            //deserialize the xml and create the results data object
            string receivedString = _Utilities.GetBase64Decode((String)myPrintRequest.Data[0]);
            
            //manually fix any occurrences of unencoded URLs if they are found in BARCODEURL (observed when testing)
            if (receivedString.IndexOf("<BARCODEURL>") >= 0)
            {
                // Only the first BARCODEURL element is handled. 13 is the length of the closing
                // tag "</BARCODEURL>", so the slice runs from the start of the opening tag through
                // the end of the closing tag.
                int indexOfBarcodeURL = receivedString.IndexOf("<BARCODEURL>");
                int indexOfEndOfBarcodeURL = receivedString.IndexOf("</BARCODEURL>");
                // A bare ampersand is not well-formed XML and would make deserialization fail. For
                // content a?x=1&y=2, the slice becomes <BARCODEURL>a?x=1&amp;y=2</BARCODEURL>.
                string badBarcodeURLString = receivedString.Substring(indexOfBarcodeURL, indexOfEndOfBarcodeURL + 13 - indexOfBarcodeURL);
                badBarcodeURLString = badBarcodeURLString.Replace("&", "&amp;");
                // The string is rebuilt from three pieces: the text before the opening tag, the
                // escaped slice, and everything after the closing tag. The rest of the XML is left
                // as it was.
                receivedString = receivedString.Substring(0, indexOfBarcodeURL) + badBarcodeURLString + receivedString.Substring(indexOfEndOfBarcodeURL + 13, receivedString.Length - (indexOfEndOfBarcodeURL + 13));
            }
            // The XML root must match the CONSIGNMENTBATCH model. A mismatched or malformed
            // document makes Deserialize throw, and no PDF is produced.
            XmlSerializer serializer = new XmlSerializer(typeof(PELVAVIO.Print.Models.DetailedManifest.CONSIGNMENTBATCH));
            CONSIGNMENTBATCH consignmentBatch;
            using (StringReader reader = new StringReader(receivedString))
            {
                // After this point consignmentBatch.CONSIGNMENT is indexed directly by both page
                // builders and by the record builders.
                consignmentBatch = (CONSIGNMENTBATCH)serializer.Deserialize(reader);
            }

            //initialise the pdf document
            PdfDocument document = new PdfDocument();

            // totalPageNumber is the ceiling of the consignment count divided by three, computed
            // with doubles. 7 consignments give 2.33, which exceeds its floor of 2, so there are 3
            // pages. 6 consignments give exactly 2.0, so there are 2 pages. An empty CONSIGNMENT
            // array gives 0 and the page loop never runs.
            int totalPageNumber = 0;
            if ((Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 3) > Math.Floor((Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 3)))
            {
                // Remainder case: the floor plus one page for the last, partly filled page.
                totalPageNumber = Convert.ToInt32(Math.Floor(Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 3)) + 1;
            }
            else
            {
                // Exact multiple of three, so every page is full.
                totalPageNumber = Convert.ToInt32(Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 3);
            }
            
            pageNumber++;
            #region consignment element loop
            // Loop for consignment which will be print in one page
            int ii = 0;
            // Each pass builds one page. The index ii lives outside this loop so each page resumes
            // at the first consignment not yet drawn.
            for (int m = 0; m < totalPageNumber; m++)
            {
                //print a new page
                PdfPage page = document.AddPage();
                // gfx draws only onto this page; a new XGraphics is created for every page.
                XGraphics gfx = XGraphics.FromPdfPage(page);
                page.Orientation = PdfSharp.PageOrientation.Landscape;
                page.Size = PdfSharp.PageSize.A4;

                // Loop for consignment printed every page
                int count = 1;
                // The loop bound is the whole batch, but k is reset to ii on the first pass. The
                // loop therefore runs from the next undrawn consignment until three are drawn or
                // the batch ends. For 7 consignments, page 2 starts at k=3 and draws 3, 4 and 5.
                // Page 3 starts at k=6 and stops after one block when k reaches 7.
                for (int k = 0; k < consignmentBatch.CONSIGNMENT.Count(); k++)
                {
                    // Only at first loop, print Customer and Shipment Info (Traditional table)
                    if (count == 1)
                    {
                        // Jumps k to the first undrawn consignment. Without this, every page would
                        // start again from index 0.
                        k = ii;
                        #region Customer and Shipment Info
                        // The logo file is checked and loaded on every page. If it is absent, the
                        // word is drawn in 32pt bold near the same top-left corner.
                        if (File.Exists(PELVAVIO_Logo_File_Name))
                        {
                            XImage imageLogo = XImage.FromFile(PELVAVIO_Logo_File_Name);
                            // The logo is scaled to a 112 by 58 point box at the page corner,
                            // above the sender block that starts at y=60.
                            gfx.DrawImage(imageLogo, 1, 1, 112, 58);
                        }
                        else
                        {
                            gfx.DrawString("PELVAVIO", _Utilities.GetFont("Arial", 32, "Bold"), XBrushes.Black, 20, 7, XStringFormats.TopLeft);
                        }

                        // The title takes its payment type and market type from the first
                        // consignment on the page. A page mixing payment types shows only the
                        // first one's. Any value other than "S", including a missing one, is
                        // treated as receiver pays.
                        string PaymentIND = consignmentBatch.CONSIGNMENT[k].PAYMENTIND != null ? consignmentBatch.CONSIGNMENT[k].PAYMENTIND : "";
                        string PayType = PaymentIND == "S" ? "SENDER PAYS" : "RECEIVER PAYS";
                        // marketType is concatenated directly, so a null value adds nothing and
                        // the title reads "COLLECTION MANIFEST (DETAIL) - (RECEIVER PAYS) - "
                        // followed by the number.
                        string OutputTitle = "COLLECTION MANIFEST (DETAIL) - " + consignmentBatch.CONSIGNMENT[k].marketType + "(" + PayType + ") - " + Manifest_Number;
                        gfx.DrawString(OutputTitle, _Utilities.GetFont("Arial", 12, "Underline"), XBrushes.Black, 200, 11, XStringFormats.TopLeft);

                        // Sender Account & Name
                        if (myPrintRequest.PrintedAccountType == PrintedAccountType.Sender || myPrintRequest.PrintedAccountType == PrintedAccountType.Both)
                        {
                            // The sender account line appears only for the Sender or Both account
                            // types. The sender name and address below are drawn in every case.
                            gfx.DrawString("Sender Account", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 60, XStringFormats.TopLeft);
                            string AccountNumberString = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.ACCOUNT != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.ACCOUNT : "";
                            gfx.DrawString(": " + AccountNumberString, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 88, 60, XStringFormats.TopLeft);
                        }

                        gfx.DrawString("Sender Name", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 70, XStringFormats.TopLeft);
                        // HEADER and HEADER.SENDER are dereferenced without checks, so every
                        // consignment must carry both elements.
                        string CompanyNameString = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COMPANYNAME != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COMPANYNAME : "";
                        gfx.DrawString(": " + CompanyNameString, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 88, 70, XStringFormats.TopLeft);

                        // Sender Address
                        gfx.DrawString("& Address", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 80, XStringFormats.TopLeft);
                        // The street lines are joined by GetAddressConcat with empty parts
                        // dropped. For example, "1 High St", "" and "Unit 4" give "1 High St, Unit
                        // 4".
                        string AddressLine1 = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS1 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS1 : "";
                        string AddressLine2 = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS2 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS2 : "";
                        string AddressLine3 = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS3 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS3 : "";
                        gfx.DrawString(": " + GetAddressConcat(AddressLine1, AddressLine2, AddressLine3, ""), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 88, 80, XStringFormats.TopLeft);

                        string City = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CITY != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CITY : "";
                        string Province = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.PROVINCE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.PROVINCE : "";
                        string Postcode = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.POSTCODE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.POSTCODE : "";
                        string Country = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COUNTRY != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COUNTRY : "";
                        // The city line has no ": " prefix and starts at x=92, so it lines up
                        // under the text after the colon on the line above.
                        gfx.DrawString(GetAddressConcat(City, Province, Postcode, Country), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 92, 90, XStringFormats.TopLeft);

                        // Right-hand header block. Shipment Date shows dt, the date the PDF was
                        // generated.
                        gfx.DrawString("PELVAVIO Express", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 406, 35, XStringFormats.TopLeft);
                        gfx.DrawString("Shipment Date", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 375, 45, XStringFormats.TopLeft);
                        gfx.DrawString(": " + dt, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 438, 45, XStringFormats.TopLeft);
                        gfx.DrawString("Manifest Id", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 395, 55, XStringFormats.TopLeft);
                        gfx.DrawString(": " + Manifest_Number, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 438, 55, XStringFormats.TopLeft);

                        // Page numbers are 1-based from m, with the total from the ceiling
                        // computed above, for example "Page 3 of 3".
                        gfx.DrawString("Page " + (m + 1) + " of " + totalPageNumber, _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 775, 11, XStringFormats.TopLeft);
                        gfx.DrawString("Printed on", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 711, 65, XStringFormats.TopLeft);
                        gfx.DrawString(": " + dt, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 772, 65, XStringFormats.TopLeft);
                        gfx.DrawString("at", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 745, 75, XStringFormats.TopLeft);
                        gfx.DrawString(": " + ht, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 772, 75, XStringFormats.TopLeft);
                        #endregion
                    }
                    // Draw the horizonal line
                    gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 10, 100 + (count - 1) * 158, page.Width - 10, 100 + (count - 1) * 158);

                    #region Barcode

                    // barcodeId is the raw CONNUMBER. Separator lines and barcodes step 158 points
                    // per slot from y=100, so the slots start at 100, 258 and 416.
                    string barcodeId = consignmentBatch.CONSIGNMENT[k].CONNUMBER;

                    // ClassUtils returns Code 39 image bytes. They are wrapped in a stream so
                    // PdfSharp can load them as an XImage, which is drawn in a 200 by 40 point box
                    // under the slot's separator.
                    byte[] barcodeBytes = _Utilities.GenerateBarCodeZXingCode39(barcodeId, false, false, 0, 0);
                    MemoryStream barcodems = new MemoryStream(barcodeBytes);
                    XImage image = XImage.FromStream(barcodems);
                    gfx.DrawImage(image, 10, 105 + (count - 1) * 158, 200, 40);

                    #endregion

                    #region Service / Route


                    // Text rows use base offsets plus 157 points per slot, so the first text row
                    // sits at y=110 in slot 1 and y=424 in slot 3. The depot labels have no values
                    // drawn beside them.
                    gfx.DrawString("Sending", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 240, 110 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString("Depot", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 240, 120 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Receiving", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 290, 110 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString("Depot", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 290, 120 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Special Instructions", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 350, 110 + (count - 1) * 157, XStringFormats.TopLeft);
                    // Delivery instructions are drawn as one unwrapped line starting at x=350,
                    // below the Special Instructions label.
                    gfx.DrawString(consignmentBatch.CONSIGNMENT[k].DELIVERYINST != null ? consignmentBatch.CONSIGNMENT[k].DELIVERYINST : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 350, 120 + (count - 1) * 157, XStringFormats.TopLeft);
                    // Per-block payment flag. Only an exact "S" prints SENDER PAYS; null, empty,
                    // lowercase "s" or any other code prints RECEIVER PAYS.
                    string PayType2 = consignmentBatch.CONSIGNMENT[k].PAYMENTIND != null ? consignmentBatch.CONSIGNMENT[k].PAYMENTIND : "";
                    if (PayType2 == "S")
                    {
                        gfx.DrawString("SENDER PAYS", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 350, 130 + (count - 1) * 157, XStringFormats.TopLeft);
                    }
                    else
                    {
                        gfx.DrawString("RECEIVER PAYS", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 350, 130 + (count - 1) * 157, XStringFormats.TopLeft);
                    }
                    // Only an exact "N" prints NON DANGEROUS GOODS. A missing element or any other
                    // value prints DANGEROUS GOODS.
                    string DangerousGoods = consignmentBatch.CONSIGNMENT[k].DANGEROUSGOODS != null ? consignmentBatch.CONSIGNMENT[k].DANGEROUSGOODS : "";
                    if (DangerousGoods == "N")
                    {
                        gfx.DrawString("NON DANGEROUS GOODS", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 700, 120 + (count - 1) * 157, XStringFormats.TopLeft);
                    }
                    else
                    {
                        gfx.DrawString("DANGEROUS GOODS", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 700, 120 + (count - 1) * 157, XStringFormats.TopLeft);
                    }

                    #endregion

                    #region Sender Contact Person

                    // Sender contact line, at y=148 in slot 1. It shows the contact name, dial
                    // code and number, and the customer reference, placed left to right.
                    gfx.DrawString("Sender Contact", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 148 + (count - 1) * 157, XStringFormats.TopLeft);
                    string SenderContactName = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CONTACTNAME != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CONTACTNAME : "";
                    gfx.DrawString(": " + SenderContactName, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 148 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Tel:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 215, 148 + (count - 1) * 157, XStringFormats.TopLeft);
                    string SenderContactDialCode = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CONTACTDIALCODE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CONTACTDIALCODE : "";
                    string SenderContactTelephone = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CONTACTTELEPHONE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CONTACTTELEPHONE : "";
                    // Dial code and number are joined by a space. When both are missing, this
                    // draws a single space.
                    gfx.DrawString(SenderContactDialCode + " " + SenderContactTelephone, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 235, 148 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Sender Ref:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 320, 148 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString(consignmentBatch.CONSIGNMENT[k].CUSTOMERREF != null ? consignmentBatch.CONSIGNMENT[k].CUSTOMERREF : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 370, 148 + (count - 1) * 157, XStringFormats.TopLeft);

                    //display Receiver VAT number
                    gfx.DrawString("Receiver VAT Nr:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 520, 148 + (count - 1) * 157, XStringFormats.TopLeft);
                    // RECEIVER is dereferenced without a null check, so every consignment must
                    // have a RECEIVER element for this and the following lines.
                    gfx.DrawString(consignmentBatch.CONSIGNMENT[k].RECEIVER.VAT != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.VAT : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 590, 148 + (count - 1) * 157, XStringFormats.TopLeft);

                    //display Account number on receiver page when account is printed
                    if (myPrintRequest.PrintedAccountType == PrintedAccountType.Receiver || myPrintRequest.PrintedAccountType == PrintedAccountType.Both)
                    {
                        // The receiver account appears only when two conditions hold: the request
                        // prints Receiver or Both, and the payment indicator is "R" in either
                        // case, since it is upper-cased before comparing.
                        if (consignmentBatch.CONSIGNMENT[k].PAYMENTIND != null && consignmentBatch.CONSIGNMENT[k].PAYMENTIND.ToString().ToUpper() == "R")
                        {
                            gfx.DrawString("Receiver Acc Number:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 680, 148 + (count - 1) * 157, XStringFormats.TopLeft);
                            gfx.DrawString(consignmentBatch.CONSIGNMENT[k].RECEIVER.ACCOUNT != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.ACCOUNT : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 775, 148 + (count - 1) * 157, XStringFormats.TopLeft);
                        }
                    }

                    #endregion

                    #region Receiver Contact Person

                    // The receiver name line packs the company and its three street lines into one
                    // comma-separated string. The next line holds city, postcode and country.
                    gfx.DrawString("Receiver Name", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 158 + (count - 1) * 157, XStringFormats.TopLeft);

                    string ReceiverCompanyName = consignmentBatch.CONSIGNMENT[k].RECEIVER.COMPANYNAME != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.COMPANYNAME : "";
                    string ReceiverStreetAddress1 = consignmentBatch.CONSIGNMENT[k].RECEIVER.STREETADDRESS1 != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.STREETADDRESS1 : "";
                    string ReceiverStreetAddress2 = consignmentBatch.CONSIGNMENT[k].RECEIVER.STREETADDRESS2 != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.STREETADDRESS2 : "";
                    string ReceiverStreetAddress3 = consignmentBatch.CONSIGNMENT[k].RECEIVER.STREETADDRESS3 != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.STREETADDRESS3 : "";
                    gfx.DrawString(": " + GetAddressConcat(ReceiverCompanyName, ReceiverStreetAddress1, ReceiverStreetAddress2, ReceiverStreetAddress3), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 158 + (count - 1) * 157, XStringFormats.TopLeft);

                    // Receiver Address
                    gfx.DrawString("& Address", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 168 + (count - 1) * 157, XStringFormats.TopLeft);
                    string ReceiverCity = consignmentBatch.CONSIGNMENT[k].RECEIVER.CITY != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.CITY : "";
                    string ReceiverPostcode = consignmentBatch.CONSIGNMENT[k].RECEIVER.POSTCODE != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.POSTCODE : "";
                    string ReceiverCountry = consignmentBatch.CONSIGNMENT[k].RECEIVER.COUNTRY != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.COUNTRY : "";
                    // Passing "" as the second part keeps the order city, postcode, country, and
                    // empty parts add no comma. For example, "Paris", "", "75001", "FR" gives
                    // "Paris, 75001, FR".
                    gfx.DrawString(": " + GetAddressConcat(ReceiverCity, "", ReceiverPostcode, ReceiverCountry), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 168 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Receiver Tel", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 178 + (count - 1) * 157, XStringFormats.TopLeft);
                    string ReceiverContactDialCode = consignmentBatch.CONSIGNMENT[k].RECEIVER.CONTACTDIALCODE != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.CONTACTDIALCODE : "";
                    string ReceiverContactTelephone = consignmentBatch.CONSIGNMENT[k].RECEIVER.CONTACTTELEPHONE != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.CONTACTTELEPHONE : "";
                    gfx.DrawString(": " + ReceiverContactDialCode + " " + ReceiverContactTelephone, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 178 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Receiver Contact:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 230, 178 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString(consignmentBatch.CONSIGNMENT[k].RECEIVER.CONTACTNAME != null ? consignmentBatch.CONSIGNMENT[k].RECEIVER.CONTACTNAME : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 300, 178 + (count - 1) * 157, XStringFormats.TopLeft);

                    // Service and options sit in a right-hand column at x=650. The full SERVICE
                    // text is drawn here, whereas the PDF417 records keep only its first word.
                    gfx.DrawString("Serv:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 650, 178 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString(consignmentBatch.CONSIGNMENT[k].SERVICE != null ? consignmentBatch.CONSIGNMENT[k].SERVICE : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 680, 178 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Opts:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 650, 198 + (count - 1) * 157, XStringFormats.TopLeft);
                    string option1 = consignmentBatch.CONSIGNMENT[k].OPTION1 != null ? consignmentBatch.CONSIGNMENT[k].OPTION1 : "";
                    string option2 = consignmentBatch.CONSIGNMENT[k].OPTION2 != null ? consignmentBatch.CONSIGNMENT[k].OPTION2 : "";
                    string option3 = consignmentBatch.CONSIGNMENT[k].OPTION3 != null ? consignmentBatch.CONSIGNMENT[k].OPTION3 : "";
                    string option4 = consignmentBatch.CONSIGNMENT[k].OPTION4 != null ? consignmentBatch.CONSIGNMENT[k].OPTION4 : "";
                    string option5 = consignmentBatch.CONSIGNMENT[k].OPTION5 != null ? consignmentBatch.CONSIGNMENT[k].OPTION5 : "";
                    // The five options are laid out two, two and one across three lines. A missing
                    // option still leaves the joining space, so "PR" and null give "PR ".
                    gfx.DrawString(option1 + " " + option2, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 680, 198 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString(option3 + " " + option4, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 680, 208 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString(option5, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 680, 218 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Collection", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 188 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString("& Address", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 198 + (count - 1) * 157, XStringFormats.TopLeft);
                    // The collection and delivery labels are always drawn, but their values only
                    // when the element exists. An absent element leaves the labels with no text
                    // beside them.
                    if (consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION != null)
                    {
                        string PickUpCompanyName = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.COMPANYNAME != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.COMPANYNAME : "";
                        string PickUpStreetAddress1 = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.STREETADDRESS1 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.STREETADDRESS1 : "";
                        string PickUpStreetAddress2 = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.STREETADDRESS2 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.STREETADDRESS2 : "";
                        string PickUpStreetAddress3 = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.STREETADDRESS3 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.STREETADDRESS3 : "";
                        // The first collection line is the company and street lines. The second
                        // line, ten points lower, is city, province, postcode and country.
                        gfx.DrawString(": " + GetAddressConcat(PickUpCompanyName, PickUpStreetAddress1, PickUpStreetAddress2, PickUpStreetAddress3), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 188 + (count - 1) * 157, XStringFormats.TopLeft);

                        string PickUpCity = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.CITY != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.CITY : "";
                        string PickUpProvince = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.PROVINCE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.PROVINCE : "";
                        string PickUpPostcode = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.POSTCODE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.POSTCODE : "";
                        string PickUpCountry = consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.COUNTRY != null ? consignmentBatch.CONSIGNMENT[k].HEADER.COLLECTION.COUNTRY : "";
                        gfx.DrawString(": " + GetAddressConcat(PickUpCity, PickUpProvince, PickUpPostcode, PickUpCountry), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 198 + (count - 1) * 157, XStringFormats.TopLeft);
                    }

                    gfx.DrawString("Delivery", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 208 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString("& Address", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 218 + (count - 1) * 157, XStringFormats.TopLeft);
                    if (consignmentBatch.CONSIGNMENT[k].DELIVERY != null)
                    {
                        string DeliveryCompanyName = consignmentBatch.CONSIGNMENT[k].DELIVERY.COMPANYNAME != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.COMPANYNAME : "";
                        string DeliveryStreetAddress1 = consignmentBatch.CONSIGNMENT[k].DELIVERY.STREETADDRESS1 != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.STREETADDRESS1 : "";
                        string DeliveryStreetAddress2 = consignmentBatch.CONSIGNMENT[k].DELIVERY.STREETADDRESS2 != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.STREETADDRESS2 : "";
                        string DeliveryStreetAddress3 = consignmentBatch.CONSIGNMENT[k].DELIVERY.STREETADDRESS3 != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.STREETADDRESS3 : "";
                        gfx.DrawString(": " + GetAddressConcat(DeliveryCompanyName, DeliveryStreetAddress1, DeliveryStreetAddress2, DeliveryStreetAddress3), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 208 + (count - 1) * 157, XStringFormats.TopLeft);

                        string DeliveryCity = consignmentBatch.CONSIGNMENT[k].DELIVERY.CITY != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.CITY : "";
                        string DeliveryPostcode = consignmentBatch.CONSIGNMENT[k].DELIVERY.POSTCODE != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.POSTCODE : "";
                        string DeliveryCountry = consignmentBatch.CONSIGNMENT[k].DELIVERY.COUNTRY != null ? consignmentBatch.CONSIGNMENT[k].DELIVERY.COUNTRY : "";
                        // The second delivery line passes "" in the province position, the same
                        // layout as the receiver address.
                        gfx.DrawString(": " + GetAddressConcat(DeliveryCity, "", DeliveryPostcode, DeliveryCountry), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 218 + (count - 1) * 157, XStringFormats.TopLeft);
                    }

                    // Totals line: piece count, weight with units, insurance value with currency,
                    // and goods value with currency. All values are drawn as text from the XML
                    // without parsing.
                    gfx.DrawString("No.Pieces", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 228 + (count - 1) * 157, XStringFormats.TopLeft);
                    string TotalItems = consignmentBatch.CONSIGNMENT[k].TOTALITEMS != null ? consignmentBatch.CONSIGNMENT[k].TOTALITEMS : "";
                    gfx.DrawString(": " + TotalItems, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 80, 228 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString("Weight:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 150, 228 + (count - 1) * 157, XStringFormats.TopLeft);
                    // TOTALWEIGHT is an element with a Value and a units part. If it is absent,
                    // both parts are empty and the field shows only a space.
                    string TotalWeightValue = consignmentBatch.CONSIGNMENT[k].TOTALWEIGHT != null ? consignmentBatch.CONSIGNMENT[k].TOTALWEIGHT.Value : "";
                    string TotalWeightUnits = consignmentBatch.CONSIGNMENT[k].TOTALWEIGHT != null ? consignmentBatch.CONSIGNMENT[k].TOTALWEIGHT.units : "";
                    gfx.DrawString(TotalWeightValue + " " + TotalWeightUnits, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 185, 228 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Insurance Value:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 300, 228 + (count - 1) * 157, XStringFormats.TopLeft);
                    string InsuranceValue = consignmentBatch.CONSIGNMENT[k].INSURANCEVALUE != null ? consignmentBatch.CONSIGNMENT[k].INSURANCEVALUE : "";
                    string InsuranceCurrency = consignmentBatch.CONSIGNMENT[k].INSURANCECURRENCY != null ? consignmentBatch.CONSIGNMENT[k].INSURANCECURRENCY : "";
                    gfx.DrawString(InsuranceValue + " " + InsuranceCurrency, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 370, 228 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Invoice Value:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 500, 228 + (count - 1) * 157, XStringFormats.TopLeft);
                    string InvoiceValue = consignmentBatch.CONSIGNMENT[k].GOODSVALUE != null ? consignmentBatch.CONSIGNMENT[k].GOODSVALUE : "";
                    string InvoiceCurrency = consignmentBatch.CONSIGNMENT[k].CURRENCY != null ? consignmentBatch.CONSIGNMENT[k].CURRENCY : "";
                    gfx.DrawString(InvoiceValue + " " + InvoiceCurrency, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 560, 228 + (count - 1) * 157, XStringFormats.TopLeft);

                    // The description shows only GOODSDESC1. The Dimensions heading has no values
                    // drawn under it; only the total volume is printed on this row.
                    gfx.DrawString("Description (Including packing and marks)", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 239 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString(consignmentBatch.CONSIGNMENT[k].GOODSDESC1 != null ? consignmentBatch.CONSIGNMENT[k].GOODSDESC1 : "", _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 10, 249 + (count - 1) * 157, XStringFormats.TopLeft);

                    gfx.DrawString("Dimensions (L x W x H)", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 300, 239 + (count - 1) * 157, XStringFormats.TopLeft);
                    gfx.DrawString("Total Consignment Volume:", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 450, 239 + (count - 1) * 157, XStringFormats.TopLeft);
                    // Same handling as weight: an absent TOTALVOLUME element leaves a single
                    // space.
                    string TotalVolumeValue = consignmentBatch.CONSIGNMENT[k].TOTALVOLUME != null ? consignmentBatch.CONSIGNMENT[k].TOTALVOLUME.Value : "";
                    string TotalVolumeUnits = consignmentBatch.CONSIGNMENT[k].TOTALVOLUME != null ? consignmentBatch.CONSIGNMENT[k].TOTALVOLUME.units : "";
                    gfx.DrawString(TotalVolumeValue + " " + TotalVolumeUnits, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 570, 239 + (count - 1) * 157, XStringFormats.TopLeft);

                    #endregion

                    // Draw the horizonal line
                    if (count == 3 || k == consignmentBatch.CONSIGNMENT.Count() - 1)
                    {
                        // Closing rule under the last block, drawn after the third block or after
                        // the batch's final consignment at 100 + count × 158. A page with one
                        // block ends at y=258 and a full page at y=574.
                        gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 10, 100 + (count) * 158, page.Width - 10, 100 + (count) * 158);
                    }

                    // To detect the consignment already print actual count + 1
                    ii++;

                    #region Stop when print 3 consignment elements

                    // if already print 3 consignment, break the loop of consignment
                    if (count == 3)
                    {
                        // Leaves the inner loop after the third block. count is not incremented
                        // here, and the next page resets it to 1.
                        break;
                    }

                    #endregion

                    // Moves to the next slot. When fewer than three consignments remain, the for
                    // condition ends the loop instead.
                    count++;
                }
                // Footer text, drawn once per page 15 points above the bottom edge after the
                // blocks.
                gfx.DrawString(InfoToolbox, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Gray, 10, page.Height - 15, XStringFormats.TopLeft);
            }
            #endregion
            // The PDF417 document reuses the same deserialized batch and header strings, so both
            // outputs describe the same consignments.
            PdfDocument pdfBarcodeDoc = GetDetailedManifestPdf417(consignmentBatch, myPrintRequest, PELVAVIO_Logo_File_Name, dt, ht, Manifest_Number, InfoToolbox);

            // The directory is derived from the request by ClassUtils and used for both saves.
            string Documents_Directory = _Utilities.GetDocuments_Directory(myPrintRequest);

            // FileMultiple and FileSingle requests use the multiple-object save; all other types
            // use the single-object save. Each branch saves twice, passing false for the manifest
            // and true for the barcode document as the last argument.
            if (myPrintRequest.PrintItemType == PrintItemType.FileMultiple || myPrintRequest.PrintItemType == PrintItemType.FileSingle)
            {
                List<object> pdfD = _Utilities.SavePdfDocumentMultipleObject(document, Documents_Directory, myPrintRequest, false);
                List<object> pdfD30 = _Utilities.SavePdfDocumentMultipleObject(pdfBarcodeDoc, Documents_Directory, myPrintRequest, true);
                // Concat keeps the manifest's entries first, then the barcode document's, so
                // callers receive them in that order.
                List<object> pdfD2 = pdfD.Concat(pdfD30).ToList();
                printResponse.Data = pdfD2;
            }
            else
            {
                List<object> pdfD = _Utilities.SavePdfDocumentSingleObject(document, Documents_Directory, myPrintRequest, false);
                List<object> pdfD30 = _Utilities.SavePdfDocumentSingleObject(pdfBarcodeDoc, Documents_Directory, myPrintRequest, true);
                List<object> pdfD2 = pdfD.Concat(pdfD30).ToList();
                printResponse.Data = pdfD2;
            }

            // Response metadata is copied field by field from the request, and Template is set to
            // an empty string.
            printResponse.DocumentReference = myPrintRequest.DocumentReference;
            printResponse.PrintItemType = myPrintRequest.PrintItemType;
            printResponse.FilePath = myPrintRequest.FilePath;
            printResponse.FileBaseName = myPrintRequest.FileBaseName;
            printResponse.PrintItemDateTime = myPrintRequest.PrintItemDateTime;
            printResponse.From = myPrintRequest.From;
            printResponse.DocumentType = myPrintRequest.DocumentType;
            printResponse.Printer = myPrintRequest.Printer;
            printResponse.DocumentFormatType = myPrintRequest.DocumentFormatType;
            printResponse.ManifestNumber = myPrintRequest.ManifestNumber;
            printResponse.PrintedAccountType = myPrintRequest.PrintedAccountType;
            printResponse.PELVAVIOAccountType = myPrintRequest.PELVAVIOAccountType;
            printResponse.Template = "";

            return printResponse;
        }

        /// <summary>
        /// Builds the second document: a grid of two columns by three rows of PDF417 barcodes per
        /// page, each labelled with its consignment number, under the same header block as the
        /// manifest. dt, ht and Manifest_Number are the strings computed by the caller, so both
        /// documents show identical headers. Returns the unsaved document; GetDetailedManifest
        /// saves it.
        /// </summary>
        private PdfDocument GetDetailedManifestPdf417(CONSIGNMENTBATCH consignmentBatch, PrintItem myPrintRequest, string PELVAVIO_Logo_File_Name, string dt, string ht, string Manifest_Number, string InfoToolbox)
        {
            int pageNumber = 0;

            //initialise the pdf document
            PdfDocument document = new PdfDocument();
            // Passed as the sourceSystem argument to whichever record builder is chosen.
            // GetPdf417String writes it as the field after the consignment number.
            string dataIdentifier = "I6";

            int totalPageNumber = 0;
            // Ceiling of the count divided by six. 13 consignments give 2.17, so 3 pages; 12 give
            // exactly 2 pages; an empty batch gives none.
            if ((Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 6) > Math.Floor((Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 6)))
            {
                totalPageNumber = Convert.ToInt32(Math.Floor(Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 6)) + 1;
            }
            else
            {
                totalPageNumber = Convert.ToInt32(Convert.ToDouble(consignmentBatch.CONSIGNMENT.Length) / 6);
            }

            pageNumber++;
            #region consignment element loop
            // Loop for consignment which will be print in one page
            int ii = 0;
            // Same paging scheme as the manifest: ii carries the next undrawn index across pages,
            // and count restarts at 1 on each page.
            for (int m = 0; m < totalPageNumber; m++)
            {
                //print a new page
                PdfPage page = document.AddPage();
                XGraphics gfx = XGraphics.FromPdfPage(page);
                page.Orientation = PdfSharp.PageOrientation.Landscape;
                page.Size = PdfSharp.PageSize.A4;

                // Loop for consignment printed every page
                int count = 1;
                // Reset for each page so the first barcode lands at (50, 120), just below the
                // header rule at y=100.
                int xPosition = 50;
                int yPosition = 120;

                for (int k = 0; k < consignmentBatch.CONSIGNMENT.Count(); k++)
                {
                    // Only at first loop, print Customer and Shipment Info (Traditional table)
                    if (count == 1)
                    {
                        // Resumes at the first consignment not yet encoded; without it each page
                        // would restart at index 0.
                        k = ii;
                        #region Customer and Shipment Info
                        if (File.Exists(PELVAVIO_Logo_File_Name))
                        {
                            XImage imageLogo = XImage.FromFile(PELVAVIO_Logo_File_Name);
                            gfx.DrawImage(imageLogo, 1, 1, 112, 58);
                        }
                        else
                        {
                            gfx.DrawString("PELVAVIO", _Utilities.GetFont("Arial", 32, "Bold"), XBrushes.Black, 20, 7, XStringFormats.TopLeft);
                        }

                        // As on the manifest, the title reflects the payment indicator and market
                        // type of the first consignment on the page.
                        string PaymentIND = consignmentBatch.CONSIGNMENT[k].PAYMENTIND != null ? consignmentBatch.CONSIGNMENT[k].PAYMENTIND : "";
                        string PayType = PaymentIND == "S" ? "SENDER PAYS" : "RECEIVER PAYS";
                        string OutputTitle = "COLLECTION MANIFEST (DETAIL) - " + consignmentBatch.CONSIGNMENT[k].marketType + "(" + PayType + ") - " + Manifest_Number;
                        gfx.DrawString(OutputTitle, _Utilities.GetFont("Arial", 12, "Underline"), XBrushes.Black, 200, 11, XStringFormats.TopLeft);

                        // Sender Account & Name
                        if (myPrintRequest.PrintedAccountType == PrintedAccountType.Sender || myPrintRequest.PrintedAccountType == PrintedAccountType.Both)
                        {
                            gfx.DrawString("Sender Account", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 60, XStringFormats.TopLeft);
                            string AccountNumberString = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.ACCOUNT != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.ACCOUNT : "";
                            gfx.DrawString(": " + AccountNumberString, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 88, 60, XStringFormats.TopLeft);
                        }

                        gfx.DrawString("Sender Name", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 70, XStringFormats.TopLeft);
                        string CompanyNameString = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COMPANYNAME != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COMPANYNAME : "";
                        gfx.DrawString(": " + CompanyNameString, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 88, 70, XStringFormats.TopLeft);

                        // Sender Address
                        gfx.DrawString("& Address", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 10, 80, XStringFormats.TopLeft);
                        string AddressLine1 = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS1 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS1 : "";
                        string AddressLine2 = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS2 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS2 : "";
                        string AddressLine3 = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS3 != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.STREETADDRESS3 : "";
                        gfx.DrawString(": " + GetAddressConcat(AddressLine1, AddressLine2, AddressLine3, ""), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 88, 80, XStringFormats.TopLeft);

                        string City = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CITY != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.CITY : "";
                        string Province = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.PROVINCE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.PROVINCE : "";
                        string Postcode = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.POSTCODE != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.POSTCODE : "";
                        string Country = consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COUNTRY != null ? consignmentBatch.CONSIGNMENT[k].HEADER.SENDER.COUNTRY : "";
                        gfx.DrawString(GetAddressConcat(City, Province, Postcode, Country), _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 92, 90, XStringFormats.TopLeft);

                        gfx.DrawString("PELVAVIO Express", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 406, 35, XStringFormats.TopLeft);
                        gfx.DrawString("Shipment Date", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 375, 45, XStringFormats.TopLeft);
                        gfx.DrawString(": " + dt, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 438, 45, XStringFormats.TopLeft);
                        gfx.DrawString("Manifest Id", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 395, 55, XStringFormats.TopLeft);
                        gfx.DrawString(": " + Manifest_Number, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 438, 55, XStringFormats.TopLeft);

                        gfx.DrawString("Page " + (m + 1) + " of " + totalPageNumber, _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 775, 11, XStringFormats.TopLeft);
                        gfx.DrawString("Printed on", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 711, 65, XStringFormats.TopLeft);
                        gfx.DrawString(": " + dt, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 772, 65, XStringFormats.TopLeft);
                        gfx.DrawString("at", _Utilities.GetFont("Arial", 8, "Bold"), XBrushes.Black, 745, 75, XStringFormats.TopLeft);
                        gfx.DrawString(": " + ht, _Utilities.GetFont("Arial", 8, "Regular"), XBrushes.Black, 772, 75, XStringFormats.TopLeft);
                        #endregion
                        // The rule under the header is drawn once per page, because the barcode
                        // grid has no separators between cells.
                        gfx.DrawLine(_Utilities.GetPen(1, "Solid"), 10, 100, page.Width - 10, 100);
                    }

                    // Even slots go to the right column at x=420. Odd slots go to the left column
                    // at x=50 and, after the first, move down 150 points. Slots 1 to 6 land at
                    // (50,120), (420,120), (50,270), (420,270), (50,420) and (420,420).
                    if (count % 2 == 0)
                    {
                        xPosition = 420;
                    }
                    else
                    {
                        xPosition = 50;
                        if (count > 1)
                        {
                            yPosition += 150;
                        }
                    }

                    string Pdf417String;
                    // UK_National accounts get the fixed-width record. Every other account type
                    // gets the pipe-delimited PL05 or PL07 record.
                    switch (myPrintRequest.PELVAVIOAccountType)
                    {
                        case PELVAVIOAccountType.UK_National:
                            Pdf417String = GetPdf417StringUK(consignmentBatch, k, dataIdentifier);
                            break;

                        default:
                            Pdf417String = GetPdf417String(consignmentBatch, k, dataIdentifier);
                            break;
                    }
                    // ClassUtils renders the string as PDF417 image bytes, which are stretched to
                    // a 350 by 150 point box. Because the rows step by 150 points, consecutive
                    // rows touch with no vertical gap.
                    byte[] barcodePdf417Bytes = _Utilities.GenerateBarCodeZXingPdf417(Pdf417String, false, 0, 0);
                    MemoryStream barcodemsPdf417 = new MemoryStream(barcodePdf417Bytes);
                    XImage imagePdf417 = XImage.FromStream(barcodemsPdf417);
                    gfx.DrawImage(imagePdf417, xPosition, yPosition, 350, 150);

                    // An empty or missing CONNUMBER is drawn as a single space. The label sits 130
                    // points right of and 135 points below the barcode's top-left corner, inside
                    // its box.
                    string connumber = consignmentBatch.CONSIGNMENT[k].CONNUMBER != null && consignmentBatch.CONSIGNMENT[k].CONNUMBER != "" ? consignmentBatch.CONSIGNMENT[k].CONNUMBER : " ";
                    gfx.DrawString(connumber, _Utilities.GetFont("Arial", 12, "Bold"), XBrushes.Black, xPosition + 130, yPosition + 135, XStringFormats.TopLeft);
                    
                    ii++;
                    // if already print 6 consignment, break the loop of consignment
                    if (count == 6)
                    {
                        // Six barcodes fill a page. count stays at 6 and is reset on the next
                        // page.
                        break;
                    }
                    count++;
                }
                // Same grey footer as the manifest, drawn once per page.
                gfx.DrawString(InfoToolbox, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Gray, 10, page.Height - 15, XStringFormats.TopLeft);
            }
            #endregion

            return document;
        }

        private string GetPdf417StringUK(CONSIGNMENTBATCH consignmentBatch, int i, string sourceSystem)
        {
            StringBuilder strBuilder = new StringBuilder();

            // Fixed two-character record prefix.
            strBuilder.Append("02");

            string preAlert = string.Empty;
            // The check digit is added only for an 8-character consignment number. Otherwise
            // preAlert stays empty and the 9-character slot holds filler only.
            if (consignmentBatch != null && consignmentBatch.CONSIGNMENT != null && consignmentBatch.CONSIGNMENT.Count() >= i
                && !string.IsNullOrWhiteSpace(consignmentBatch.CONSIGNMENT[i].CONNUMBER) && consignmentBatch.CONSIGNMENT[i].CONNUMBER.Length == 8)
            {
                preAlert = ModifyConsignmentNumberMod11(consignmentBatch.CONSIGNMENT[i].CONNUMBER);
            }

            // preAlert is trimmed and placed in a 9-character field. This call passes false as the
            // third argument, where every later field passes true.
            strBuilder.Append(_Utilities.FillString(preAlert.Trim(), 9, false, " "));

            string division = consignmentBatch.CONSIGNMENT[i].DIVISION != null && consignmentBatch.CONSIGNMENT[i].DIVISION != "" ? consignmentBatch.CONSIGNMENT[i].DIVISION : " ";
            // Default
            if (string.IsNullOrEmpty(division.Trim()))
            {
                // A blank DIVISION defaults to "G" before it is upper-cased into the 3-character
                // field.
                division = "G";
            }

            strBuilder.Append(_Utilities.FillString(division.Trim().ToUpper(), 3, true, " "));

            // Only the first word of SERVICE is kept, so "15N Express" becomes "15N". A missing
            // service becomes an empty string, because GetServiceOption(" ") returns "".
            string serviceOption = GetServiceOption(consignmentBatch.CONSIGNMENT[i].SERVICE != null && consignmentBatch.CONSIGNMENT[i].SERVICE != "" ? consignmentBatch.CONSIGNMENT[i].SERVICE.Trim() : " ");
            strBuilder.Append(_Utilities.FillString(serviceOption.ToUpper(), 5, true, " "));


            // destinationDepotNumericCode fills the 3-character bag number field, copied without
            // case change.
            string bagNumber = consignmentBatch.CONSIGNMENT[i].destinationDepotNumericCode != null && consignmentBatch.CONSIGNMENT[i].destinationDepotNumericCode != "" ? consignmentBatch.CONSIGNMENT[i].destinationDepotNumericCode : " ";
            strBuilder.Append(_Utilities.FillString(bagNumber, 3, true, " "));

            // The receiver company and three street lines are upper-cased and given 30 characters
            // each.
            string cmpanyName = consignmentBatch.CONSIGNMENT[i].RECEIVER.COMPANYNAME != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.COMPANYNAME != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.COMPANYNAME.ToUpper() : " ";
            strBuilder.Append(_Utilities.FillString(cmpanyName, 30, true, " "));

            string streetAddress1 = consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS1 != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS1 != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS1.ToUpper() : " ";
            strBuilder.Append(_Utilities.FillString(streetAddress1, 30, true, " "));

            string streetAddress2 = consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS2 != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS2 != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS2.ToUpper() : " ";
            strBuilder.Append(_Utilities.FillString(streetAddress2, 30, true, " "));

            string streetAddress3 = consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS3 != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS3 != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS3.ToUpper() : " ";
            strBuilder.Append(_Utilities.FillString(streetAddress3, 30, true, " "));

            //Barcode will only display 1 city, which is City. TOWN simply put, it's a space.
            string city = consignmentBatch.CONSIGNMENT[i].RECEIVER.CITY != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.CITY != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.CITY.ToUpper() : " ";
            strBuilder.Append(_Utilities.FillString(city, 15, true, " "));
            strBuilder.Append(_Utilities.FillString(city, 15, true, " "));
            strBuilder.Append(_Utilities.FillString("", 15, true, " "));

            string postalCode = consignmentBatch.CONSIGNMENT[i].RECEIVER.POSTCODE != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.POSTCODE != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.POSTCODE : " ";
            // The postcode keeps its original case and gets 10 characters.
            strBuilder.Append(_Utilities.FillString(postalCode, 10, true, " "));

            // Total PIECES
            string noOfPieces = consignmentBatch.CONSIGNMENT[i].TOTALITEMS != null && consignmentBatch.CONSIGNMENT[i].TOTALITEMS != "" ? consignmentBatch.CONSIGNMENT[i].TOTALITEMS : " ";
            // TOTALITEMS is copied as text into 5 characters; it is not parsed here.
            strBuilder.Append(_Utilities.FillString(noOfPieces, 5, true, " "));

            // Weight
            string weight = consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT != null && consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value != null && consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value != "" ? consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value : " ";
            if (weight.Trim() != "")
            {
                // The weight text has commas changed to dots and is parsed and written back with
                // the en-US culture and two decimals. For example, "2.5" is written as
                // "2.50", making the decimal point stable in the payload.
                double weightNumber = Convert.ToDouble(weight.Replace(",", "."), CultureInfo.GetCultureInfo("en-US"));
                strBuilder.Append(_Utilities.FillString((weightNumber.ToString("0.00", CultureInfo.GetCultureInfo("en-US"))), 7, true, " "));
            }
            else
            {
                // A missing weight yields a 7-character field built from an empty string.
                strBuilder.Append(_Utilities.FillString("", 7, true, " "));
            }

            string consRef = consignmentBatch.CONSIGNMENT[i].CUSTOMERREF != null && consignmentBatch.CONSIGNMENT[i].CUSTOMERREF != "" ? consignmentBatch.CONSIGNMENT[i].CUSTOMERREF.ToUpper() : " ";
            // Customer reference, upper-cased, in 15 characters.
            strBuilder.Append(_Utilities.FillString(consRef, 15, true, " "));

            string fromAccount = consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT.Trim() : "";
            // The sender account is the only field filled with "0" instead of spaces. A missing
            // account passes an empty string, so the whole 10-character field is zero filler.
            strBuilder.Append(_Utilities.FillString(fromAccount, 10, true, "0"));

            string senderName = consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME.ToUpper() : " ";
            // Sender company name, upper-cased, in 30 characters.
            strBuilder.Append(_Utilities.FillString(senderName, 30, true, " "));

            // Fixed literal fields follow the sender name: "11", five spaces and "CN".
            strBuilder.Append("11");
            strBuilder.Append("     ");
            strBuilder.Append("CN");

            // The insurance flag reuses GetServiceOption to take the first word. A missing value
            // becomes " ", which GetServiceOption turns into "", so the flag is "0".
            string insuranceFlag = GetServiceOption(consignmentBatch.CONSIGNMENT[i].INSURANCEVALUE != null && consignmentBatch.CONSIGNMENT[i].INSURANCEVALUE != "" ? consignmentBatch.CONSIGNMENT[i].INSURANCEVALUE : " ");
            if (string.IsNullOrEmpty(insuranceFlag))
            {
                strBuilder.Append("0");
            }
            else
            {
                double insuranceValue = Convert.ToDouble(insuranceFlag);
                if (insuranceValue > 0)
                {
                    strBuilder.Append("1");
                }
                else
                {
                    strBuilder.Append("0");
                }
            }

            // Fixed "    0" and five spaces, followed by the special instructions in the last 37
            // characters.
            strBuilder.Append("    0");
            strBuilder.Append("     ");
            string specialInstructions = consignmentBatch.CONSIGNMENT[i].DELIVERYINST != null && consignmentBatch.CONSIGNMENT[i].DELIVERYINST != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERYINST : " ";
            strBuilder.Append(_Utilities.FillString(specialInstructions, 37, true, " "));

            string pdfString = strBuilder.ToString();
            
            return pdfString;
        }
        /// <summary>
        /// Appends a check digit to an 8-digit number. The digits are weighted 8, 6, 4, 2, 3, 5, 9
        /// and 7 and summed, and the remainder modulo 11 is taken. The check digit is 11 minus the
        /// remainder, with 10 mapped to 0 and 11 mapped to 5. For "12345678" the sum is 204, the
        /// remainder is 6 and the digit is 5, giving "123456785". Any non-digit character makes
        /// Convert.ToInt32 throw a FormatException.
        /// </summary>
        private string ModifyConsignmentNumberMod11(string consignmentNumber)
        {
            int connumber = Convert.ToInt32(consignmentNumber);

            // Each Substring(n, 1) picks one digit, left to right, and multiplies it by its
            // position's weight.
            int mod11 = Convert.ToInt32(consignmentNumber.Substring(0, 1)) * 8;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(1, 1)) * 6;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(2, 1)) * 4;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(3, 1)) * 2;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(4, 1)) * 3;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(5, 1)) * 5;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(6, 1)) * 9;
            mod11 = mod11 + Convert.ToInt32(consignmentNumber.Substring(7, 1)) * 7;

            // The remainder is found through the fractional part. 204/11 is 18.545..., subtracting
            // the integer quotient 18 leaves 0.545..., and 0.545... × 11 rounds to 6.
            double mod11Number = (double)mod11 / 11;
            mod11Number = mod11Number - (mod11 / 11);
            mod11 = (int)Math.Round((double)mod11Number * 11);
            int bitValue = 11 - mod11;
            // Remainder 1 gives 10, written as 0. Remainder 0 gives 11, written as 5. Remainders 2
            // to 10 give the single digits 9 down to 1.
            switch (bitValue)
            {
                case 10:
                    bitValue = 0;
                    break;
                case 11:
                    bitValue = 5;
                    break;
            }
            // Appending the digit makes the result 9 characters, which fills the 9-character
            // preAlert field.
            consignmentNumber += bitValue.ToString();

            return consignmentNumber;
        }

        /// <summary>
        /// Builds the pipe-delimited PDF417 record in this order: a "~~~" marker, then fixed fields
        /// for consignment, sender, receiver, goods, options, collection, delivery, payment and COD
        /// data, then piece groups and reference groups, and finally a newline. Missing values
        /// become a single space, so each fixed field keeps its position. The body is prefixed with
        /// a PL05 or PL07 head and a four-digit total length.
        /// </summary>
        private string GetPdf417String(CONSIGNMENTBATCH consignmentBatch, int i, string sourceSystem)
        {
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.Append("~~~");
            // The consignment number comes first, then sourceSystem and the sender block with
            // account, name, two street lines, city, postcode, province, country code, contact and
            // telephone.
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].CONNUMBER != null && consignmentBatch.CONSIGNMENT[i].CONNUMBER != "" ? consignmentBatch.CONSIGNMENT[i].CONNUMBER : " "));

            strBuilder.Append("|" + sourceSystem);

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.ACCOUNT : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COMPANYNAME : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS1 != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS1 != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS1 : " "));
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS2 != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS2 != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.STREETADDRESS2 : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CITY != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CITY != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CITY : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.POSTCODE != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.POSTCODE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.POSTCODE : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.PROVINCE != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.PROVINCE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.PROVINCE : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COUNTRYCODE != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COUNTRYCODE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.COUNTRYCODE : " "));

            //Consignment Sender Contact
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CONTACTNAME != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CONTACTNAME != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CONTACTNAME : " "));

            //Consignment Sender Telephone
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CONTACTTELEPHONE != null && consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CONTACTTELEPHONE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SENDER.CONTACTTELEPHONE : " "));


            // Receiver block: company, two street lines, city, postcode, a blank province, country
            // code, contact and telephone.
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.COMPANYNAME != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.COMPANYNAME != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.COMPANYNAME : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS1 != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS1 != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS1 : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS2 != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS2 != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.STREETADDRESS2 : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.CITY != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.CITY != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.CITY : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.POSTCODE != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.POSTCODE != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.POSTCODE : " "));

            //Province Missing in the 3.1 api/conote
            strBuilder.Append("|" + " ");

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.COUNTRYCODE != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.COUNTRYCODE != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.COUNTRYCODE : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.CONTACTNAME != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.CONTACTNAME != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.CONTACTNAME : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.CONTACTTELEPHONE != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.CONTACTTELEPHONE != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.CONTACTTELEPHONE : " "));



            // GOODSDESC1 is followed by an always-blank field.
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].GOODSDESC1 != null && consignmentBatch.CONSIGNMENT[i].GOODSDESC1 != "" ? consignmentBatch.CONSIGNMENT[i].GOODSDESC1 : " "));
            strBuilder.Append("|" + " ");

            // Total PIECES
            int noOfPC = Convert.ToInt32(consignmentBatch.CONSIGNMENT[i].TOTALITEMS != null && consignmentBatch.CONSIGNMENT[i].TOTALITEMS != "" ? consignmentBatch.CONSIGNMENT[i].TOTALITEMS : " ");
            // TOTALITEMS must hold an integer because it goes through Convert.ToInt32. Its value
            // is written here and later caps the reference list.
            strBuilder.Append("|" + noOfPC);

            // Weight
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT != null && consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value != null && consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value != "" ? consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value : " "));
            // Volume
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].TOTALVOLUME != null && consignmentBatch.CONSIGNMENT[i].TOTALVOLUME.Value != null && consignmentBatch.CONSIGNMENT[i].TOTALVOLUME.Value != "" ? consignmentBatch.CONSIGNMENT[i].TOTALVOLUME.Value : " "));

            // The service keeps only its first word. The four options go through GenerateOption,
            // which writes an empty field for EL and RT.
            string serviceOption = GetServiceOption(consignmentBatch.CONSIGNMENT[i].SERVICE != null && consignmentBatch.CONSIGNMENT[i].SERVICE != "" ? consignmentBatch.CONSIGNMENT[i].SERVICE.Trim() : " ");
            strBuilder.Append("|" + serviceOption);

            // Empty options still add a "|", so OPTION1 to OPTION4 always take exactly four
            // fields.
            strBuilder.Append("|" + GenerateOption(consignmentBatch.CONSIGNMENT[i].OPTION1));
            strBuilder.Append("|" + GenerateOption(consignmentBatch.CONSIGNMENT[i].OPTION2));
            strBuilder.Append("|" + GenerateOption(consignmentBatch.CONSIGNMENT[i].OPTION3));
            strBuilder.Append("|" + GenerateOption(consignmentBatch.CONSIGNMENT[i].OPTION4));

            //Insurance Value
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].INSURANCEVALUE != null && consignmentBatch.CONSIGNMENT[i].INSURANCEVALUE != "" ? consignmentBatch.CONSIGNMENT[i].INSURANCEVALUE : " "));

            //Insurance Currency
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].INSURANCECURRENCY != null && consignmentBatch.CONSIGNMENT[i].INSURANCECURRENCY != "" ? consignmentBatch.CONSIGNMENT[i].INSURANCECURRENCY : " "));

            //Revers
            strBuilder.Append("|" + "N");


            // These collection fields are read only when HEADER.COLLECTION exists, as in the
            // drawn manifest.
            if (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION != null)
            {
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.COMPANYNAME != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.COMPANYNAME != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.COMPANYNAME : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.STREETADDRESS1 != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.STREETADDRESS1 != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.STREETADDRESS1 : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.STREETADDRESS2 != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.STREETADDRESS2 != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.STREETADDRESS2 : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CITY != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CITY != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CITY : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.POSTCODE != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.POSTCODE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.POSTCODE : " "));

            //Collection State Missing
            strBuilder.Append("|" + " ");

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.COUNTRYCODE != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.COUNTRYCODE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.COUNTRYCODE : " "));
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CONTACTNAME != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CONTACTNAME != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CONTACTNAME : " "));

            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CONTACTTELEPHONE != null && consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CONTACTTELEPHONE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.COLLECTION.CONTACTTELEPHONE : " "));
            }
            else
            {
                // Nine blank fields match the nine written when COLLECTION is present, which keeps
                // later fields in position.
                strBuilder.Append("| | | | | | | | | ");
            }

            if (consignmentBatch.CONSIGNMENT[i].DELIVERY != null)
            {
                // Delivery block: company, two street lines, city, postcode, a blank field,
                // country code, contact and telephone, nine fields in all.
                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.COMPANYNAME != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.COMPANYNAME != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.COMPANYNAME : " "));

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.STREETADDRESS1 != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.STREETADDRESS1 != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.STREETADDRESS1 : " "));

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.STREETADDRESS2 != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.STREETADDRESS2 != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.STREETADDRESS2 : " "));

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.CITY != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.CITY != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.CITY : " "));

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.POSTCODE != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.POSTCODE != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.POSTCODE : " "));

                strBuilder.Append("|" + " ");

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.COUNTRYCODE != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.COUNTRYCODE != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.COUNTRYCODE : " "));

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.CONTACTNAME != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.CONTACTNAME != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.CONTACTNAME : " "));

                strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERY.CONTACTTELEPHONE != null && consignmentBatch.CONSIGNMENT[i].DELIVERY.CONTACTTELEPHONE != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERY.CONTACTTELEPHONE : " "));
            }
            else
            {
                // Nine blank fields, the same count the delivery branch writes.
                string temp = "| | | | | | | | | ";
                strBuilder.Append(temp);
            }

            // Receiver VAT comes first here, followed by goods value, instructions, customer
            // reference and payment indicator, in that order.
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].RECEIVER.VAT != null && consignmentBatch.CONSIGNMENT[i].RECEIVER.VAT != "" ? consignmentBatch.CONSIGNMENT[i].RECEIVER.VAT : " "));

            //Goods Value
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].GOODSVALUE != null && consignmentBatch.CONSIGNMENT[i].GOODSVALUE != "" ? consignmentBatch.CONSIGNMENT[i].GOODSVALUE : " "));

            //Specical Instructions
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].DELIVERYINST != null && consignmentBatch.CONSIGNMENT[i].DELIVERYINST != "" ? consignmentBatch.CONSIGNMENT[i].DELIVERYINST : " "));


            //Customer Job/Reference
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].CUSTOMERREF != null && consignmentBatch.CONSIGNMENT[i].CUSTOMERREF != "" ? consignmentBatch.CONSIGNMENT[i].CUSTOMERREF : " "));

            //Paymment Indicator
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].PAYMENTIND != null && consignmentBatch.CONSIGNMENT[i].PAYMENTIND != "" ? consignmentBatch.CONSIGNMENT[i].PAYMENTIND : " "));

            //CC Ind
            strBuilder.Append("|" + " ");

            //Shipment Date
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].HEADER.SHIPMENTDATE != null && consignmentBatch.CONSIGNMENT[i].HEADER.SHIPMENTDATE != "" ? consignmentBatch.CONSIGNMENT[i].HEADER.SHIPMENTDATE : " "));

            //Shipment Time
            strBuilder.Append("|" + "00:00");

            //Division
            string divisionElem = consignmentBatch.CONSIGNMENT[i].DIVISION != null && consignmentBatch.CONSIGNMENT[i].DIVISION != "" ? consignmentBatch.CONSIGNMENT[i].DIVISION : " ";
            // Default
            if (string.IsNullOrEmpty(divisionElem.Trim()))
            {
                // A blank DIVISION defaults to "G", the same default as in the UK record.
                divisionElem = "G";
            }
            strBuilder.Append("|" + divisionElem.Trim().ToUpper());

            //Service
            strBuilder.Append("|" + ("0"));

            //Account Number
            strBuilder.Append("|" + ("0"));

            //Do not Deliver
            strBuilder.Append("|" + ("N"));

            //Loading Paid
            strBuilder.Append("|" + ("N"));

            //Time Relianse
            strBuilder.Append("| ");

            //Cub Lifter
            strBuilder.Append("| ");

            //Sig On
            strBuilder.Append("| ");


            //COD Type
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].CODTYPE != null && consignmentBatch.CONSIGNMENT[i].CODTYPE != "" ? consignmentBatch.CONSIGNMENT[i].CODTYPE : " "));
            // COD amount and currency are copied as text without parsing, after the COD type.
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].CODAMOUNT != null && consignmentBatch.CONSIGNMENT[i].CODAMOUNT != "" ? consignmentBatch.CONSIGNMENT[i].CODAMOUNT : " "));
            strBuilder.Append("|" + (consignmentBatch.CONSIGNMENT[i].CODCURRENCY != null && consignmentBatch.CONSIGNMENT[i].CODCURRENCY != "" ? consignmentBatch.CONSIGNMENT[i].CODCURRENCY : " "));

            //PDF417FORMAT
            string pdf417Format = "";
            // PDF417FORMAT selects the layout. Only "PL05", in any case, skips the five extra
            // fields below and uses the PL05 head; any other value, or none, uses PL07.
            if (consignmentBatch.CONSIGNMENT[i].PDF417FORMAT != null)
            {
                pdf417Format = (consignmentBatch.CONSIGNMENT[i].PDF417FORMAT != null ? consignmentBatch.CONSIGNMENT[i].PDF417FORMAT : "");
            }
            if (pdf417Format.ToUpper() != "PL05")
            {
                // Non-PL05 records get "N" followed by four blank fields.
                strBuilder.Append("|N");

                //PS Transit Instructions
                strBuilder.Append("| ");

                //International Doc Proc Fee
                strBuilder.Append("| ");

                //IDP Tax ID
                strBuilder.Append("| ");

                //IDP Tax Type
                strBuilder.Append("| ");
            }

            //Variable Length Piece data for (PL07) or 1 peice for PL05
            List<string> variablePiece = new List<string>();
            // Up to five packages are written, eight fields each: index, description, volume,
            // weight, height, width, length and summed invoice value.
            if (consignmentBatch.CONSIGNMENT[i].PACKAGE != null)
            {
                for (int j = 0; j < consignmentBatch.CONSIGNMENT[i].PACKAGE.Length && j < 5; j++)
                {
                    variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].PACKAGEINDEX != null && consignmentBatch.CONSIGNMENT[i].PACKAGE[j].PACKAGEINDEX != "" ? consignmentBatch.CONSIGNMENT[i].PACKAGE[j].PACKAGEINDEX : " "));
                    variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].GOODSDESC != null && consignmentBatch.CONSIGNMENT[i].PACKAGE[j].GOODSDESC != "" ? consignmentBatch.CONSIGNMENT[i].PACKAGE[j].GOODSDESC : " "));
                    if (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].VOLUME != null && !String.IsNullOrWhiteSpace(consignmentBatch.CONSIGNMENT[i].PACKAGE[j].VOLUME.Value))
                    {
                        variablePiece.Add("|" + consignmentBatch.CONSIGNMENT[i].PACKAGE[j].VOLUME.Value);
                    }
                    else
                    {
                        // A missing package volume is written as zero with three decimals using
                        // the current thread's decimal separator, for example "0.000" or "0,000".
                        // The invoice value below always uses en-US formatting instead.
                        string vol = "0" + Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator + "000";
                        variablePiece.Add("|" + vol);
                    }
                    // Package weight, like volume and the dimensions, is checked for a missing
                    // element.
                    variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WEIGHT != null && consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WEIGHT.Value != null && consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WEIGHT.Value != "" ? consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WEIGHT.Value : " "));

                    // Missing or blank dimensions become "0"; present ones are copied as text.
                    if (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].HEIGHT != null && !String.IsNullOrWhiteSpace(consignmentBatch.CONSIGNMENT[i].PACKAGE[j].HEIGHT.Value))
                    {
                        variablePiece.Add("|" + consignmentBatch.CONSIGNMENT[i].PACKAGE[j].HEIGHT.Value);
                    }
                    else
                    {
                        variablePiece.Add("|" + ("0"));
                    }

                    if (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WIDTH != null && !String.IsNullOrWhiteSpace(consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WIDTH.Value))
                    {
                        variablePiece.Add("|" + consignmentBatch.CONSIGNMENT[i].PACKAGE[j].WIDTH.Value);
                    }
                    else
                    {
                        variablePiece.Add("|" + ("0"));
                    }
                    if (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].LENGTH != null && !String.IsNullOrWhiteSpace(consignmentBatch.CONSIGNMENT[i].PACKAGE[j].LENGTH.Value))
                    {
                        variablePiece.Add("|" + consignmentBatch.CONSIGNMENT[i].PACKAGE[j].LENGTH.Value);
                    }
                    else
                    {
                        variablePiece.Add("|" + ("0"));
                    }

                    // The invoice value is the sum of the package's article INVOICEVALUE strings.
                    // Commas become dots and the text is parsed as en-US, so "10,5" and "4.25"
                    // give 14.75, written "14.75". A package with no articles gives "0.00".
                    double InvoiceValueDouble = 0;
                    CultureInfo provider = CultureInfo.GetCultureInfo("en-US");
                    if (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].ARTICLE != null)
                    {
                        for (int k = 0; k < consignmentBatch.CONSIGNMENT[i].PACKAGE[j].ARTICLE.Length; k++)
                        {
                            if (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].ARTICLE[k].INVOICEVALUE != null && consignmentBatch.CONSIGNMENT[i].PACKAGE[j].ARTICLE[k].INVOICEVALUE != "")
                            {
                                string InvoiceValueString = consignmentBatch.CONSIGNMENT[i].PACKAGE[j].ARTICLE[k].INVOICEVALUE;
                                InvoiceValueString = InvoiceValueString.Replace(",", ".");
                                // double.Parse throws when the text is not a number after the
                                // comma swap.
                                double InvoiceValueNew = double.Parse(InvoiceValueString, provider);
                                InvoiceValueDouble += InvoiceValueNew;
                            }
                        }
                    }
                    variablePiece.Add("|" + InvoiceValueDouble.ToString("0.00", provider));
                }
            }
            else
            {
                // Without PACKAGE elements, one synthetic piece is written. It uses index 1, the
                // consignment totals for description, volume and weight, 0.001 for each dimension,
                // and the goods value.
                variablePiece.Add("|" + "1");
                variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].GOODSDESC1 != null && consignmentBatch.CONSIGNMENT[i].GOODSDESC1 != "" ? consignmentBatch.CONSIGNMENT[i].GOODSDESC1 : " "));
                variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].TOTALVOLUME != null && consignmentBatch.CONSIGNMENT[i].TOTALVOLUME.Value != null && consignmentBatch.CONSIGNMENT[i].TOTALVOLUME.Value != "" ? consignmentBatch.CONSIGNMENT[i].TOTALVOLUME.Value : " "));
                variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT != null && consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value != null && consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value != "" ? consignmentBatch.CONSIGNMENT[i].TOTALWEIGHT.Value : " "));
                variablePiece.Add("|" + "0.001");
                variablePiece.Add("|" + "0.001");
                variablePiece.Add("|" + "0.001");
                variablePiece.Add("|" + (consignmentBatch.CONSIGNMENT[i].GOODSVALUE != null && consignmentBatch.CONSIGNMENT[i].GOODSVALUE != "" ? consignmentBatch.CONSIGNMENT[i].GOODSVALUE : " "));

            }
            // The piece fields follow the fixed fields in the order they were collected.
            for (int j = 0; j < variablePiece.Count; j++)
            {
                strBuilder.Append(variablePiece[j]);
            }

            //Variable Length Reference
            if (noOfPC > 5)
            {
                // The reference list is capped at five entries, matching the five-package limit
                // above.
                noOfPC = 5;
            } 

            List<string> variableReference = new List<string>();
            if (consignmentBatch.CONSIGNMENT[i].PACKAGE != null)
            {
                int refCounter = 0;
                for (int j = 0; j < consignmentBatch.CONSIGNMENT[i].PACKAGE.Length && j < 5; j++)
                {
                    // Each package contributes one reference entry per item, numbered from 1
                    // across packages, until noOfPC entries exist. For example, take TOTALITEMS 4,
                    // a first package with ITEMS 2 and REFERENCE "A", and a second with ITEMS 1
                    // and no reference. This yields |1|A|2|A|3| and the filler then adds
                    // |4|Piece4.
                    for (int q = 0; q < Convert.ToInt32(consignmentBatch.CONSIGNMENT[i].PACKAGE[j].ITEMS); q++)
                    {
                        if (refCounter < noOfPC)
                        {
                            variableReference.Add("|" + (refCounter + 1) + "|" + (consignmentBatch.CONSIGNMENT[i].PACKAGE[j].REFERENCE != null && consignmentBatch.CONSIGNMENT[i].PACKAGE[j].REFERENCE != "" ? consignmentBatch.CONSIGNMENT[i].PACKAGE[j].REFERENCE : " "));
                            refCounter++;
                        }
                        else
                        {
                            // Stops this package's items once the cap is reached. Later packages
                            // still enter the inner loop but stop at once.
                            break;
                        }
                    }
                }
                // Pads up to noOfPC with generated "PieceN" references, numbered after the entries
                // already present.
                for (int j = variableReference.Count; j < noOfPC; j++)
                {
                    string piece = "Piece" + (j + 1);
                    variableReference.Add("|" + (j + 1) + "|" + piece);
                }
            }
            else
            {
                // With no packages, the references run from |1|Piece1 up to noOfPC; a TOTALITEMS
                // of 0 adds none.
                for (int j = 1; j <= noOfPC; j++)
                {
                    string piece = "Piece" + (j);
                    variableReference.Add("|" + j + "|" + piece);
                }
            }
            for (int j = 0; j < variableReference.Count; j++)
            {
                strBuilder.Append(variableReference[j]);
            }

            // The newline is part of the body and is counted in the length below.
            // Environment.NewLine is two characters on Windows and one elsewhere.
            strBuilder.Append(Environment.NewLine);
            
            string pdf417IA_part1 = strBuilder.ToString();
            string dataHead;

            if (pdf417Format.ToUpper() == "PL05")
            {
                // Each head is 10 characters: the format name followed by six tildes.
                dataHead = "PL05~~~~~~";
            }
            else
            {
                dataHead = "PL07~~~~~~";
            }

            // The length covers the head, the four length digits and the body, so it equals the
            // final string's length. A 600-character body gives 614, written "0614". Above 9999,
            // the "0000" format writes all the digits and the prefix grows.
            int fullLength = dataHead.Length + pdf417IA_part1.Length + 4;
            string finalLen = fullLength.ToString("0000");
            string pdfString = dataHead + finalLen + pdf417IA_part1;
            return pdfString;
        }

        /// <summary>
        /// Reduces an option to its first word and returns it, unless it is blank or one of the
        /// excluded codes. Null becomes empty. For example, "PR Priority" gives "PR", "RT" gives
        /// "", and null gives "".
        /// </summary>
        private string GenerateOption(string input)
        {
            string optionCode = string.Empty;

            input = GetServiceOption(input ?? string.Empty);

            if (!string.IsNullOrWhiteSpace(input))
            {
                if (DetermineIfOptionShouldBePrinted(input))
                {
                    optionCode = input;
                }
            }

            return optionCode;
        }

        /// <summary>
        /// Returns false only for an exact, case-sensitive match with "EL" or "RT", so "el" is
        /// still printed.
        /// </summary>
        private bool DetermineIfOptionShouldBePrinted(string option)
        {
            bool shouldBePrinted = false;
            List<string> exceptions = new List<string>()
            {
              "EL", "RT"
            };
            // Find returns null when no entry matches. A match returns the two-character code
            // itself, so the Count check only matters in the null case.
            string exceptionFound = exceptions.Find(k => k == option);
            if (exceptionFound == null || exceptionFound.Count() <= 0)
            {
                shouldBePrinted = true;
            }

            return shouldBePrinted;
        }

        /// <summary>
        /// Returns the text before the first space, or the whole string if it has no space. A
        /// leading space gives an empty result, so " " or " X" gives "". A null argument would
        /// throw on IndexOf, so every caller passes a non-null value.
        /// </summary>
        private string GetServiceOption(string ServiceOrOption)
        {
            string s = "";
            if (ServiceOrOption.IndexOf(" ") == -1)
            {
                s = ServiceOrOption;
            }
            else
            {
                string[] vs = ServiceOrOption.Split(' ');
                // Split on a single space keeps empty entries, so vs[0] is "" when the string
                // starts with a space.
                s = vs[0];
            }
            return s;
        }

        /// <summary>
        /// Joins the four parts in order with ", ", skipping null or empty parts so no doubled or
        /// leading commas appear. For example, ("", "B", "", "D") gives "B, D", and four empty
        /// parts give "". Parts that are only whitespace are kept.
        /// </summary>
        public string GetAddressConcat(string address1, string address2, string address3, string address4)
        {
            string formatted = "";
            if (!string.IsNullOrEmpty(address1))
            {
                formatted += address1;
            }
            if (!string.IsNullOrEmpty(address2))
            {
                // The first non-empty part is added without a separator; each later one gets ", "
                // in front of it.
                if (formatted == "")
                {
                    formatted += address2;
                }
                else
                {
                    formatted = formatted + ", " + address2;
                }
            }
            if (!string.IsNullOrEmpty(address3))
            {
                if (formatted == "")
                {
                    formatted += address3;
                }
                else
                {
                    formatted = formatted + ", " + address3;
                }
            }
            if (!string.IsNullOrEmpty(address4))
            {
                if (formatted == "")
                {
                    formatted += address4;
                }
                else
                {
                    formatted = formatted + ", " + address4;
                }
            }
            return formatted;
        }
    }
}
