/*
 * Turns one print request into a consignment-note PDF. The request's first data item is
 * Base64-decoded into XML, the ampersands in the barcode URL element are escaped, and the XML is
 * deserialised into a CONSIGNMENTBATCH. Two pages are then drawn with PdfSharp, each holding the
 * same note in the top half of the page. The left column has numbered sections (collection,
 * receiver, goods, services), and the right column has lettered sections whose vertical positions
 * come from a running cursor. The first page is the customs copy and carries the insurance and
 * dutiable invoice fields, while the second, the receiver's copy, omits them. The document is
 * saved through a shared ClassUtils helper and returned in a PrintResponse that copies the
 * request's metadata.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using static PELVAVIO.Print.Models.ConsignmentNote;
using PELVAVIO.Print.Utilities;
using PELVAVIO.Shipping.BusinessObjects.Print;
namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// Holds no state besides the helper field, and all of its work happens inside a single call to
    /// GetConsignmentNote.
    /// </summary>
    class ConsignmentNoteBuilder
    {
        /// <summary>
        /// One helper instance serves every decode, pen, font, barcode, directory and save call
        /// below, so its behaviour decides line widths, fonts and where files are written.
        /// </summary>
        ClassUtils _Utilities = new ClassUtils();
        /// <summary>
        /// Builds and saves the note for one request. Data[0] must be a string holding
        /// Base64-encoded XML whose root maps to CONSIGNMENTBATCH. A missing logo file falls back
        /// to a text logo, and InfoToolbox is printed as given under the reception boxes.
        /// Deserialisation errors reach the caller unchanged. A null-reference error is raised if a
        /// required element such as CONSIGNMENT, HEADER, RECEIVER, TOTALWEIGHT or TOTALVOLUME is
        /// absent.
        /// </summary>
        internal PrintResponse GetConsignmentNote(PrintItem myPrintRequest, string PELVAVIO_Logo_File_Name, string InfoToolbox)
        {
            // The response is filled only after the PDF has been saved, so a failure at any
            // earlier step gives the caller an exception rather than a partly filled response.
            PrintResponse myPrintResponse = new PrintResponse();

            // The explicit string cast throws InvalidCastException if the first data item is not a
            // string, and an empty Data collection throws before any decoding happens.
            string xmldata = _Utilities.GetBase64Decode((string)myPrintRequest.Data[0]);

            // XmlSerializer rejects a bare '&', so every '&' in the barcode URL element is escaped
            // before parsing. For example, "a?x=1&y=2" becomes "a?x=1&amp;y=2". Only the first
            // <BARCODEURL> element is rewritten, and text outside it is left unchanged.
            if (xmldata.IndexOf("<BARCODEURL>") >= 0)
            {
                // Both searches run on the unmodified text, so start and end point at the first
                // opening tag and the first closing tag in the document.
                Int32 start = xmldata.IndexOf("<BARCODEURL>");
                Int32 end = xmldata.IndexOf("</BARCODEURL>");
                // The span covers both tags and the content between them. For
                // "x<BARCODEURL>u</BARCODEURL>y", start is 1 and end is 14, so the length is 14 +
                // 13 - 1 = 26 and the extracted text is the whole element from index 1 to 26.
                var textToReplace = xmldata.Substring(start, end + "</BARCODEURL>".Length - start);
                
                textToReplace = textToReplace.Replace("&","&amp;");
                // The text is rebuilt as prefix + escaped element + suffix. In the same example
                // the prefix is Substring(0, 1) = "x", and the suffix starts at 14 + 13 = 27 with
                // length 28 - 27 = 1, giving "y".
                xmldata = xmldata.Substring(0,start)+ textToReplace +  xmldata.Substring(end+ "</BARCODEURL>".Length,xmldata.Length- (end + "</BARCODEURL>".Length));

            }

            #region - XML Deserialising -
            // The serializer maps element names onto the CONSIGNMENTBATCH model. Malformed XML, or
            // a root element that does not match, makes Deserialize throw
            // InvalidOperationException.
            XmlSerializer xs = new XmlSerializer(typeof(CONSIGNMENTBATCH));
            CONSIGNMENTBATCH myConsignmentNote;
            using (StringReader sr = new StringReader(xmldata))
            {
                // The reader is disposed right after parsing. From here on only the deserialised
                // object is used, and both copies read from it without changing it.
                myConsignmentNote= (CONSIGNMENTBATCH)xs.Deserialize(sr);
            }
            #endregion

            // this is a single print method where no web call is required to get data
            PdfDocument document = new PdfDocument();

            // START: print 2 copies of consignment note on a A4
            for (int j = 0; j < 2; j++)
            {
 
            // Create an empty page
            PdfPage page = document.AddPage();

            // Get an XGraphics object for drawing
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // Portrait A4 in PdfSharp is about 595 by 842 points, so page.Width / 2 is about 297.6
            // and page.Height / 2 is about 421. Every coordinate below is in points, measured from
            // the top-left corner.
            page.Orientation = PageOrientation.Portrait;
            page.Size = PageSize.A4;

            // printing a large rectangle with border line
            gfx.DrawLine(_Utilities.GetPen(2d), 5d, 5d, page.Width - 5d, 5d);
            // The border encloses only the top half of the page. Its bottom edge sits at
            // page.Height / 2 - 5, about 416, and the rest of the layout is placed to stay above
            // it.
            gfx.DrawLine(_Utilities.GetPen(2d), 5d, page.Height / 2 - 5d, page.Width - 5d, page.Height / 2 - 5d);
            gfx.DrawLine(_Utilities.GetPen(2d), 5d, 5d, 5d, page.Height / 2 - 5d);
            gfx.DrawLine(_Utilities.GetPen(2d), page.Width - 5d, 5d, page.Width - 5d, page.Height / 2 - 5d);

            // Attemp to include the global PELVAVIO logo in the top right corner.
            // Substitute by a textual global PELVAVIO logo if file not found.
            if (File.Exists(PELVAVIO_Logo_File_Name))
            {
                // The logo is scaled into a 73 by 42 point box at (508, 9) whatever its native
                // size, so an image with a different aspect ratio is stretched to fit.
                XImage PELVAVIO_Logo = XImage.FromFile(PELVAVIO_Logo_File_Name);
                gfx.DrawImage(PELVAVIO_Logo, 508d, 9d, 73d, 42d);
            }
            else
            {
                // The fallback text is drawn at (525, 15) in the same corner, so nothing else in
                // the layout moves when the logo file is missing.
                gfx.DrawString("PELVAVIO", _Utilities.GetFont("Arial", 22, "Bold"), XBrushes.Black, 525d, 15d, XStringFormats.TopLeft);
            }

            // printing the 3 rectangles on the top right
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d, 10d, 500d, 10d);
            // These six lines outline two areas. One is the barcode area left of x = 500, from y =
            // 10 down to y = 100. The other is the panel under the logo, from y = 52 to 100, which
            // holds the enquiry text and the spaced consignment number.
            gfx.DrawLine(_Utilities.GetPen(1d), 500d, 52d, page.Width - 10d, 52d);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d, 100d, page.Width - 10d, 100d);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d, 10d, page.Width / 2 + 2d, 100d);
            gfx.DrawLine(_Utilities.GetPen(1d), 500d, 10d, 500d, 52d);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width - 10d, 52d, page.Width - 10d, 100d);
            // The enquiry text and the spaced number below it start at x = 493 in 7-point type, on
            // rows 10 points apart at 62, 72 and 82.
            gfx.DrawString("Please quote this Number", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 493d, 62d, XStringFormats.TopLeft);
            gfx.DrawString("if you have an enquiry.", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 493d, 72d, XStringFormats.TopLeft);

            string conno = "* ";
            // The readable number is spaced out one character at a time between asterisks,
            // mirroring the start and stop characters of a Code 39 symbol. "123" becomes "* 1 2 3
            // *", and an empty number gives "* *". A null CONNUMBER throws on the Length call.
            for (int x = 0; x < myConsignmentNote.CONSIGNMENT.CONNUMBER.Length; x++)
            {
                conno = conno + myConsignmentNote.CONSIGNMENT.CONNUMBER.Substring(x, 1) + " ";
            }

            conno = conno + "*";
            gfx.DrawString(conno, _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 493d, 82d, XStringFormats.TopLeft);


            string SENDERCONNUMBER = myConsignmentNote.CONSIGNMENT.CONNUMBER;
            // The same consignment number is encoded as a Code 39 barcode by the helper, which
            // returns image bytes that XImage.FromStream decodes on the next lines.
            Byte[] bytes = _Utilities.GenerateBarCodeZXingCode39(SENDERCONNUMBER, false, true, 175, 53);
            MemoryStream stream = new MemoryStream(bytes);
            XImage barcode = XImage.FromStream(stream);
            // The barcode is scaled into a 192 by 75 box at (301, 20). It ends at x = 493 and y =
            // 95, inside the outline drawn above.
            gfx.DrawImage(barcode, 301d, 20d, 192d, 75d);


            // Each section heading is a filled black band, page.Width / 2 - 12 wide and 15 high,
            // with 12-point white text offset by one point. The same pattern repeats for every
            // numbered and lettered section.
            gfx.DrawRectangle(XBrushes.Black, 10d, 10d, page.Width / 2 - 12d, 15d);
            gfx.DrawString("1. From (Collection Address)", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, 11d, 11d, XStringFormats.TopLeft);

            // The sender's account number line is drawn only when the request's printed account
            // type is Sender. For any other type the row at y = 27 stays blank.
            if (myPrintRequest.PrintedAccountType == PrintedAccountType.Sender |
                     myPrintRequest.PrintedAccountType == PrintedAccountType.Sender)
            {
                gfx.DrawString("Sender's Account No :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 27d, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.SENDER.ACCOUNT != null ? myConsignmentNote.CONSIGNMENT.HEADER.SENDER.ACCOUNT : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 90d, 27d, XStringFormats.TopLeft);

            }

            // Labels sit on fixed rows 10 points apart. Address takes two rows (47 and 57), so
            // City starts at 70 to leave room for the joined second address line.
            gfx.DrawString("Name :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 37d, XStringFormats.TopLeft);
            gfx.DrawString("Address :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 47d, XStringFormats.TopLeft);
            gfx.DrawString("City :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 70d, XStringFormats.TopLeft);
            gfx.DrawString("Province :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 80d, XStringFormats.TopLeft);
            gfx.DrawString("Contact Name :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 90d, XStringFormats.TopLeft);

            // The right-hand labels of each row start at x = 170, so their values are drawn
            // further right to clear the label text.
            gfx.DrawString("Postal/Zip Code :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 170d, 70d, XStringFormats.TopLeft);
            gfx.DrawString("Location :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 170d, 80d, XStringFormats.TopLeft);
            gfx.DrawString("Tel no :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 170d, 90d, XStringFormats.TopLeft);

            // Each value falls back to an empty string when its element is null. A missing
            // optional field therefore leaves a blank beside its label instead of failing the draw
            // call.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.COMPANYNAME != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.COMPANYNAME : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 37d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS1 != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 47d, XStringFormats.TopLeft);
            string collection_address_2 = myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS2 != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS2 : "";
            string collection_address_3 = myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS3 != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.STREETADDRESS3 : "";
            // The second and third address lines are joined with ", " only when both are
            // non-empty. "Unit 4" and "Dock Rd" give "Unit 4, Dock Rd", a single non-empty part is
            // printed alone, and two empty parts give an empty line.
            string collection_address = collection_address_2 != "" & collection_address_3 != "" ? collection_address_2 + ", " + collection_address_3 : collection_address_2 + collection_address_3;
            gfx.DrawString(collection_address, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 57d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.CITY != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.CITY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 70d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.PROVINCE != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.PROVINCE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 80d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.CONTACTNAME != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.CONTACTNAME : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 65d, 90d, XStringFormats.TopLeft);

            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.POSTCODE != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.POSTCODE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 240d, 70d, XStringFormats.TopLeft);
            // The COUNTRY value is drawn beside the "Location :" label at x = 210, which clears
            // the label starting at 170.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.COUNTRY != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.COUNTRY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 210d, 80d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.CONTACTTELEPHONE != null ? myConsignmentNote.CONSIGNMENT.HEADER.COLLECTION.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 210d, 90d, XStringFormats.TopLeft);


            // The receiver section repeats the collection layout shifted down by 85 points, with
            // rows 122 to 175 instead of 37 to 90. Its values come from RECEIVER instead of
            // HEADER.COLLECTION.
            gfx.DrawRectangle(XBrushes.Black, 10d, 105d, page.Width / 2 - 12d, 15d);
            gfx.DrawString("2.To (Receiver Address)", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, 11d, 106d, XStringFormats.TopLeft);

            gfx.DrawString("Name :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 122d, XStringFormats.TopLeft);
            gfx.DrawString("Address :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 132d, XStringFormats.TopLeft);
            gfx.DrawString("City :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 155d, XStringFormats.TopLeft);
            gfx.DrawString("Province :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 165d, XStringFormats.TopLeft);
            gfx.DrawString("Contact Name :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 175d, XStringFormats.TopLeft);

            gfx.DrawString("Postal/Zip Code :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 170d, 155d, XStringFormats.TopLeft);
            gfx.DrawString("Location :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 170d, 165d, XStringFormats.TopLeft);
            gfx.DrawString("Tel no :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 170d, 175d, XStringFormats.TopLeft);

            // Receiver values use the same x positions as the collection values. The main column
            // is at 50, the contact name at 65 to clear its longer label, the postal code at 240,
            // and country and telephone at 210.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.COMPANYNAME != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.COMPANYNAME : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 122d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.STREETADDRESS1 != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 132d, XStringFormats.TopLeft);
            string receiver_address_2 = myConsignmentNote.CONSIGNMENT.RECEIVER.STREETADDRESS2 != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.STREETADDRESS2 : "";
            string receiver_address_3 = myConsignmentNote.CONSIGNMENT.RECEIVER.STREETADDRESS3 != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.STREETADDRESS3 : "";
            // Uses the same joining rule as the collection address, so one empty part never leaves
            // a stray comma.
            string receiver_address = receiver_address_2 != "" & receiver_address_3 != "" ? receiver_address_2 + ", " + receiver_address_3 : receiver_address_2 + receiver_address_3;
            gfx.DrawString(receiver_address, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 142d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.CITY != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.CITY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 155d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.PROVINCE != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.PROVINCE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 165d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.CONTACTNAME != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.CONTACTNAME : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 65d, 175d, XStringFormats.TopLeft);

            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.POSTCODE != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.POSTCODE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 240d, 155d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.COUNTRY != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.COUNTRY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 210d, 165d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.CONTACTTELEPHONE != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 210d, 175d, XStringFormats.TopLeft);

            gfx.DrawRectangle(XBrushes.Black, 10d, 190d, page.Width / 2 - 12d, 15d);
            gfx.DrawString("3. Goods", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, 11d, 191d, XStringFormats.TopLeft);
            // The description is printed on the row below its label, at y = 217, rather than
            // beside it.
            gfx.DrawString("General Description :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 207d, XStringFormats.TopLeft);
            gfx.DrawString("Harmonized Tariff Code :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 237d, XStringFormats.TopLeft);
            gfx.DrawString("Total Packages :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 247d, XStringFormats.TopLeft);
            gfx.DrawString("Total Weight :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 105d, 247d, XStringFormats.TopLeft);
            gfx.DrawString("Total Volume :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 197d, 247d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.GOODSDESC1 != null ? myConsignmentNote.CONSIGNMENT.GOODSDESC1 : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 11d, 217d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.TOTALITEMS.ToString() != null ? myConsignmentNote.CONSIGNMENT.TOTALITEMS.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 75d, 247d, XStringFormats.TopLeft);
            // Weight and volume are printed as value, a space, then the unit, so "12.5" and "kg"
            // give "12.5 kg". A null part becomes empty, so a missing unit leaves just the value
            // followed by a space.
            gfx.DrawString((myConsignmentNote.CONSIGNMENT.TOTALWEIGHT.Value != null ? myConsignmentNote.CONSIGNMENT.TOTALWEIGHT.Value : "") + " " + (myConsignmentNote.CONSIGNMENT.TOTALWEIGHT.units != null ? myConsignmentNote.CONSIGNMENT.TOTALWEIGHT.units : ""), _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 160d, 247d, XStringFormats.TopLeft);
            gfx.DrawString((myConsignmentNote.CONSIGNMENT.TOTALVOLUME.Value != null ? myConsignmentNote.CONSIGNMENT.TOTALVOLUME.Value : "") + " " + (myConsignmentNote.CONSIGNMENT.TOTALVOLUME.units != null ? myConsignmentNote.CONSIGNMENT.TOTALVOLUME.units : ""), _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 248d, 247d, XStringFormats.TopLeft);

            // The services section starts at y = 263, one heading's height after the goods totals
            // row at 247.
            gfx.DrawRectangle(XBrushes.Black, 10d, 263d, page.Width / 2 - 12d, 15d);
            gfx.DrawString("4. Services", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, 11d, 264d, XStringFormats.TopLeft);
            gfx.DrawString("Service :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 280d, XStringFormats.TopLeft);
            gfx.DrawString("Options :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 290d, XStringFormats.TopLeft);

            // print only the first time
            if (j == 0)
            {
                // Only the first page (j == 0), which is labelled the customs copy, carries the
                // insurance labels and values. The receiver's copy leaves that row at y = 340
                // empty.
                gfx.DrawString("Insurance Currency :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 340d, XStringFormats.TopLeft);
                gfx.DrawString("Value :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 217d, 340d, XStringFormats.TopLeft);
            }


            // The signature line appears on both copies. The date beside it is filled further down
            // from the header's shipment date.
            gfx.DrawString("Sender's Signature :   ________________________", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 11d, 375d, XStringFormats.TopLeft);
            gfx.DrawString("Date : ", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 217d, 375d, XStringFormats.TopLeft);

            // The service and up to five option codes form a column at x = 50, one per 10-point
            // row from y = 280 to 330. A null option leaves its row blank.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.SERVICE != null ? myConsignmentNote.CONSIGNMENT.SERVICE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 280d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.OPTION1 != null ? myConsignmentNote.CONSIGNMENT.OPTION1 : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 290d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.OPTION2 != null ? myConsignmentNote.CONSIGNMENT.OPTION2.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 300d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.OPTION3 != null ? myConsignmentNote.CONSIGNMENT.OPTION3.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 310d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.OPTION4 != null ? myConsignmentNote.CONSIGNMENT.OPTION4.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 320d, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.OPTION5 != null ? myConsignmentNote.CONSIGNMENT.OPTION5.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 50d, 330d, XStringFormats.TopLeft);
            // A null indicator prints nothing. Otherwise only the exact, case-sensitive value "N"
            // prints the non-dangerous text, and any other value, such as "n" or "Y", prints
            // DANGEROUS GOODS.
            if (myConsignmentNote.CONSIGNMENT.DANGEROUSGOODS != null)
            {
                if (myConsignmentNote.CONSIGNMENT.DANGEROUSGOODS.ToString() == "N")
                {
                    gfx.DrawString("NON DANGEROUS GOODS", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 197d, 290d, XStringFormats.TopLeft);
                }
                else
                {
                    gfx.DrawString("DANGEROUS GOODS", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 197d, 290d, XStringFormats.TopLeft);
                }
            }
            // The payment indicator is upper-cased first, so "s" and "S" both print SENDER PAYS.
            // Any other non-null value prints RECEIVER PAYS, and null prints neither.
            if (myConsignmentNote.CONSIGNMENT.PAYMENTIND != null)
            {
                if (myConsignmentNote.CONSIGNMENT.PAYMENTIND.ToString().ToUpper() == "S")
                {
                    gfx.DrawString("SENDER PAYS", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 210d, 310d, XStringFormats.TopLeft);
                }
                else
                {
                    gfx.DrawString("RECEIVER PAYS", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, 210d, 310d, XStringFormats.TopLeft);
                }
            }

            // print only the first time
            if (j == 0)
            {
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.INSURANCECURRENCY != null ? myConsignmentNote.CONSIGNMENT.INSURANCECURRENCY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 85d, 340d, XStringFormats.TopLeft);
                // The insurance value is printed only when it is non-null and its string form
                // contains something other than whitespace. Otherwise the space beside "Value :"
                // stays blank.
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.INSURANCEVALUE != null && !string.IsNullOrWhiteSpace(myConsignmentNote.CONSIGNMENT.INSURANCEVALUE.ToString()) ? myConsignmentNote.CONSIGNMENT.INSURANCEVALUE.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 243d, 340d, XStringFormats.TopLeft);
            }
            // The shipment date is printed in whatever form its ToString produces, beside the
            // "Date :" label at x = 239.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.HEADER.SHIPMENTDATE.ToString() != null ? myConsignmentNote.CONSIGNMENT.HEADER.SHIPMENTDATE.ToString() : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, 239d, 375d, XStringFormats.TopLeft);

            // XGraphics.DrawString does not wrap text, so the 3.8-point gray footer is split by
            // hand into rows 6 points apart, from y = 391 to 409. This keeps it above the border
            // at about 416.
            gfx.DrawString("PELVAVIO'S LIABILITY FOR LOSS, DAMAGE AND DELAY IS LIMITED BY THE CMR CONVENTION OR THE WARSAW CONVENTION, WHICHEVER IS ", _Utilities.GetFont("Arial", 3.8, "Regular"), XBrushes.Gray, 11d, 391d, XStringFormats.TopLeft);
            gfx.DrawString("THE SENDER AGREES THAT THE GENERAL CONDITIONS, ACCESSIBLE VIA HTTPS://WWW.EXPRESS-CARRIER.EXAMPLE/TERMS-CONDITIONS.HTML,", _Utilities.GetFont("Arial", 3.8, "Regular"), XBrushes.Gray, 11d, 397d, XStringFormats.TopLeft);
            gfx.DrawString(" ARE ACCEPTABLE AND GOVERN THIS CONTRACT.", _Utilities.GetFont("Arial", 3.8, "Regular"), XBrushes.Gray, 11d, 403d, XStringFormats.TopLeft);
            gfx.DrawString("IF NO SERVICE OR BILLING OPTION IS SELECTED THEN THE FASTEST AVAILABLE SERVICE WILL BE CHARGED TO THE SENDER.", _Utilities.GetFont("Arial", 3.8, "Regular"), XBrushes.Gray, 11d, 409d, XStringFormats.TopLeft);

            #region " Delivery Address "

            // Y_START_L is the running vertical cursor for the right column. It starts at 105 so
            // the first right-hand heading lines up with the receiver heading on the left. Every
            // block below adds its own height to it, so removing or resizing a block shifts
            // everything after it.
            int Y_START_L = 105;
            // With a delivery address, the cursor steps through 105, 122, 132, 142, 155, 165 and
            // 175 and ends at 190, matching the left column's receiver rows and goods heading.
            // Without one, section B starts at 105 and the whole right column sits 85 points
            // higher.
            if (myConsignmentNote.CONSIGNMENT.DELIVERY != null)
            {
                gfx.DrawRectangle(XBrushes.Black, page.Width / 2 + 2d, Y_START_L, page.Width / 2 - 12d, 15d);
                gfx.DrawString("A. (Delivery Address)", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, page.Width / 2 + 3d, Y_START_L + 1, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 17;

                gfx.DrawString("Name :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
                // Values sit 50 points right of their labels. On shared rows the second label is
                // at offset 170 and its value at 210 or 240, the same spacing as the left column.
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.COMPANYNAME != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.COMPANYNAME : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 50d, Y_START_L, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 10;

                gfx.DrawString("Address :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.STREETADDRESS1 != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.STREETADDRESS1 : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 50d, Y_START_L, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 10;

                string delivery_address_2 = myConsignmentNote.CONSIGNMENT.DELIVERY.STREETADDRESS2 != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.STREETADDRESS2 : "";
                string delivery_address_3 = myConsignmentNote.CONSIGNMENT.DELIVERY.STREETADDRESS3 != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.STREETADDRESS3 : "";
                // Uses the same joining rule as the collection and receiver addresses.
                string delivery_address = delivery_address_2 != "" & delivery_address_3 != "" ? delivery_address_2 + ", " + delivery_address_3 : delivery_address_2 + delivery_address_3;
                gfx.DrawString(delivery_address, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 50d, Y_START_L, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 13;

                gfx.DrawString("City :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.CITY != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.CITY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 50d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString("Postal/Zip Code :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d + 170d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.POSTCODE != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.POSTCODE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 240d, Y_START_L, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 10;

                gfx.DrawString("Province :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.PROVINCE != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.PROVINCE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 50d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString("Location :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d + 170d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.COUNTRY != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.COUNTRY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 210d, Y_START_L, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 10;

                gfx.DrawString("Contact Name :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.CONTACTNAME != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.CONTACTNAME : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 65d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString("Tel no :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d + 170d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERY.CONTACTTELEPHONE != null ? myConsignmentNote.CONSIGNMENT.DELIVERY.CONTACTTELEPHONE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 210d, Y_START_L, XStringFormats.TopLeft);
                Y_START_L = Y_START_L + 15;
            }
            #endregion
            #region " Dutiable "

            gfx.DrawRectangle(XBrushes.Black, page.Width / 2 + 2d, Y_START_L, page.Width / 2 - 12d, 15d);
            gfx.DrawString("B. Dutiable Shipment Details", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, page.Width / 2 + 3d, Y_START_L + 1, XStringFormats.TopLeft);
            // With a delivery block, section B's heading is at 190 and the VAT row at 207. The
            // long VAT label pushes its value out to offset 210.
            Y_START_L = Y_START_L + 17;

            gfx.DrawString("Receivers VAT/TVA/BTW/MWST No. :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.VAT != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.VAT : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 210d, Y_START_L, XStringFormats.TopLeft);
            Y_START_L = Y_START_L + 20;

            // print only the first time
            if (j == 0)
            {
                gfx.DrawString("Invoice Value of Dutiables", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
            }
            // The cursor advances even on the second copy, where the invoice labels are skipped,
            // so both pages keep identical positions for sections C to E.
            Y_START_L = Y_START_L + 10;

            // print only the first time
            if (j == 0)
            {
                // The currency and invoice value come from CONSIGNMENT, not RECEIVER, and are
                // printed only on the customs copy.
                gfx.DrawString("Currency :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.CURRENCY != null ? myConsignmentNote.CONSIGNMENT.CURRENCY : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 50d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString("Value :", _Utilities.GetFont("Arial", 7, "Bold"), XBrushes.Black, page.Width / 2 + 3d + 170d, Y_START_L, XStringFormats.TopLeft);
                gfx.DrawString(myConsignmentNote.CONSIGNMENT.GOODSVALUE != null ? myConsignmentNote.CONSIGNMENT.GOODSVALUE : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 200d, Y_START_L, XStringFormats.TopLeft);
            }
            // After this step the cursor is 252 when a delivery block was drawn (190 + 17 + 20 +
            // 10 + 15), or 167 without one.
            Y_START_L = Y_START_L + 15;
            #endregion
            #region " Special Delivery "

            gfx.DrawRectangle(XBrushes.Black, page.Width / 2 + 2d, Y_START_L, page.Width / 2 - 12d, 15d);
            gfx.DrawString("C. Special Delivery Instructions", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, page.Width / 2 + 3d, Y_START_L + 1, XStringFormats.TopLeft);
            Y_START_L = Y_START_L + 17;

            // Delivery instructions are drawn as a single unwrapped line under the heading, so
            // this section reserves only one 10-point row.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.DELIVERYINST != null ? myConsignmentNote.CONSIGNMENT.DELIVERYINST : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
            Y_START_L = Y_START_L + 10;
            #endregion
            #region " Customer Reference "

            gfx.DrawRectangle(XBrushes.Black, page.Width / 2 + 2d, Y_START_L, page.Width / 2 - 12d, 15d);
            gfx.DrawString("D. Customer Reference", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, page.Width / 2 + 3d, Y_START_L + 1, XStringFormats.TopLeft);
            Y_START_L = Y_START_L + 17;

            // The customer reference likewise gets a single 10-point row directly under its
            // heading.
            gfx.DrawString(myConsignmentNote.CONSIGNMENT.CUSTOMERREF != null ? myConsignmentNote.CONSIGNMENT.CUSTOMERREF : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d, Y_START_L, XStringFormats.TopLeft);
            Y_START_L = Y_START_L + 10;
            #endregion
            #region " Invoice "

            gfx.DrawRectangle(XBrushes.Black, page.Width / 2 + 2d, Y_START_L, page.Width / 2 - 12d, 15d);
            gfx.DrawString("E. Invoice Receiver (Receiver's Account Number)", _Utilities.GetFont("Arial", 12, "Regular"), XBrushes.White, page.Width / 2 + 3d, Y_START_L + 1, XStringFormats.TopLeft);
            // This heading advances the cursor by 18 rather than 17, so the account number drawn
            // at Y_START_L + 1 sits 19 points below the heading's top.
            Y_START_L = Y_START_L + 18;

            // The receiver's account number is printed only when the printed account type is
            // Sender or Receiver and the payment indicator is "R" in either case. In every other
            // case the row stays blank, but the cursor still moves on.
            if (myPrintRequest.PrintedAccountType == PrintedAccountType.Sender |
                     myPrintRequest.PrintedAccountType == PrintedAccountType.Receiver)
            {
                if (myConsignmentNote.CONSIGNMENT.PAYMENTIND != null)
                {
                    if (myConsignmentNote.CONSIGNMENT.PAYMENTIND.ToString().ToUpper() == "R")
                    {
                        gfx.DrawString(myConsignmentNote.CONSIGNMENT.RECEIVER.ACCOUNT != null ? myConsignmentNote.CONSIGNMENT.RECEIVER.ACCOUNT : "", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3, Y_START_L + 1, XStringFormats.TopLeft);
                    }
                }


            }
            // With a delivery block the cursor is 334 here. The boxes then span 334 to 404, and
            // the InfoToolbox line at 405 stays just inside the border at about 416.
            Y_START_L = Y_START_L + 10;

            // Two boxes 70 points tall start at the cursor. The first is a 185-point "received by"
            // box. Five points to its right is a 95-point copy-label box, whose right edge lands
            // at page.Width / 2 + 287, about 585, inside the border.
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d, Y_START_L, page.Width / 2 + 2d + 185d, Y_START_L);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d, Y_START_L + 70, page.Width / 2 + 2d + 185d, Y_START_L + 70);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d, Y_START_L, page.Width / 2 + 2d, Y_START_L + 70);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d + 185d, Y_START_L, page.Width / 2 + 2d + 185d, Y_START_L + 70);
            // The left box holds only fixed text: a heading, a "by (Name)" line, and a blank date
            // and time line near its bottom at Y_START_L + 60.
            gfx.DrawString("Received by PELVAVIO", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 5d, Y_START_L + 1, XStringFormats.TopLeft);
            gfx.DrawString("by (Name) :", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 5d, Y_START_L + 9, XStringFormats.TopLeft);
            gfx.DrawString("Date : ____/____/____ Time : ____:____", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 5d, Y_START_L + 60, XStringFormats.TopLeft);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d + 190d, Y_START_L, page.Width / 2 + 2d + 285d, Y_START_L);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d + 190d, Y_START_L + 70, page.Width / 2 + 2d + 285d, Y_START_L + 70);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d + 190d, Y_START_L, page.Width / 2 + 2d + 190d, Y_START_L + 70);
            gfx.DrawLine(_Utilities.GetPen(1d), page.Width / 2 + 2d + 285d, Y_START_L, page.Width / 2 + 2d + 285d, Y_START_L + 70);
            // The copy label is what tells the two pages apart. The first page says CUSTOM'S in
            // 17-point type, and the second says the longer RECEIVER'S in 15-point type.
            if (j == 0)
            {
                gfx.DrawString("CUSTOM'S", _Utilities.GetFont("Arial", 17, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 192d, Y_START_L + 10, XStringFormats.TopLeft);
            }
            else
            {
                gfx.DrawString("RECEIVER'S", _Utilities.GetFont("Arial", 15, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 192d, Y_START_L + 10, XStringFormats.TopLeft);
            }
            // "COPY" is the same on both pages, drawn 20 points right of and 20 points below the
            // first word.
            gfx.DrawString("COPY", _Utilities.GetFont("Arial", 18, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 212d, Y_START_L + 30, XStringFormats.TopLeft);
            gfx.DrawString("Please Keep For Reference", _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Black, page.Width / 2 + 3d + 192d, Y_START_L + 60, XStringFormats.TopLeft);

            // InfoToolbox is drawn as given, in gray, one point below the bottom edge of the
            // boxes.
            gfx.DrawString(InfoToolbox, _Utilities.GetFont("Arial", 7, "Regular"), XBrushes.Gray, page.Width / 2 + 3d, Y_START_L + 71, XStringFormats.TopLeft);
          }// END: print 2 copies of consignment note on a A4
            #endregion
            // The helper resolves the output directory from the request before either save path
            // runs.
            string outputDirectory = _Utilities.GetDocuments_Directory(myPrintRequest);

            // A FileSingle request is saved through SavePdfDocumentMultipleObject, and any other
            // item type through SavePdfDocumentSingleObject. Both receive the same document,
            // directory, request and a false flag, and whatever they return becomes the response
            // data.
            if ((myPrintRequest.PrintItemType == PrintItemType.FileSingle) | (myPrintRequest.PrintItemType == PrintItemType.FileSingle))
            {
                // save file to network or local app directory and save pdf to the response
                myPrintResponse.Data = _Utilities.SavePdfDocumentMultipleObject(document, outputDirectory, myPrintRequest, false);
            }
            else
            {
                var pdfresponse = _Utilities.SavePdfDocumentSingleObject(document, outputDirectory, myPrintRequest, false);
                myPrintResponse.Data = pdfresponse;
            }

            // The response echoes the request's identifying and routing fields so the caller can
            // match it to its request. Template is set to an empty string instead of being copied.
            myPrintResponse.DocumentReference = myPrintRequest.DocumentReference;
            myPrintResponse.PrintItemType = myPrintRequest.PrintItemType;
            myPrintResponse.FilePath = myPrintRequest.FilePath;
            myPrintResponse.FileBaseName = myPrintRequest.FileBaseName;
            myPrintResponse.PrintItemDateTime = myPrintRequest.PrintItemDateTime;
            myPrintResponse.From = myPrintRequest.From;
            myPrintResponse.DocumentType = myPrintRequest.DocumentType;
            myPrintResponse.Printer = myPrintRequest.Printer;
            myPrintResponse.DocumentFormatType = myPrintRequest.DocumentFormatType;
            myPrintResponse.ManifestNumber = myPrintRequest.ManifestNumber;
            myPrintResponse.PrintedAccountType = myPrintRequest.PrintedAccountType;
            myPrintResponse.PELVAVIOAccountType = myPrintRequest.PELVAVIOAccountType;
            myPrintResponse.Template = "";

            return myPrintResponse;
        }
    }
}
