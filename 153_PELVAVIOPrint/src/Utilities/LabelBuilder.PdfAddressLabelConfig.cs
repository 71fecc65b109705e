/*
 * Builds the fixed default layout for an address label as one XML string and returns it; nothing
 * is read from input or stored between calls, so each call yields identical text. The method
 * appends verbatim string fragments in order, and that order becomes the document order of the
 * elements. Under the root `label` there are, in order: positioned data fields, two fields with
 * display="N", a `literals` list of fixed captions, and a `lines` list of border and divider
 * segments. Every value is wrapped in CDATA, so readers get it as plain text. Coordinates and
 * sizes are bare numbers whose unit is set by whatever reads this XML.
 */
using System.Printing;
using System.Windows;
using System.Windows.Media;
using System.Net.Sockets;
using System.Text;
using System.Security.Policy;
using System.Drawing;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Diagnostics.Eventing.Reader;

namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// LabelBuilder - Generates the config xml for printing: PELVAVIO Address Label, in pdf format 
    /// </summary>
    partial class LabelBuilder
    {
        /// <summary>
        /// GetXmlConfigPdfAddressLabelDefault - A PELVAVIO Address Label default.
        /// </summary>
        /// <returns></returns>
        internal string GetXmlConfigPdfAddressLabelDefault()
        {
            // Starts as an empty string and is only assigned once, from the builder's final text
            // at the end, so the method never returns a partial document.
            string xml = string.Empty;

            // A fresh builder per call keeps the method free of shared state; concurrent callers
            // each assemble their own copy. Fragments are appended back to back with no newline,
            // so the result is a single line where the tab characters inside each literal are the
            // only whitespace between tags.
            var stringBuilder = new System.Text.StringBuilder();
            // The XML declaration must be the very first characters of the document, which is why
            // this fragment, unlike the rest, has no leading tab; putting any text or whitespace
            // before it would make the XML ill-formed. The encoding it names is just text inside a
            // .NET string; the bytes written later depend on how the caller saves it.
            stringBuilder.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            // In verbatim strings a doubled quote produces one quote character, so this emits
            // normal double-quoted attributes. The namespace declaration only adds attributes to
            // the root; the child element names below stay unqualified. This opening `label` tag
            // is closed by the final fragment, so any new section must be appended before that
            // closing tag.
            stringBuilder.Append(@"	<label xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:schemaLocation=""http://www.w3.org/2001/XMLSchema"">");
            stringBuilder.Append(@"		<!--- logo  -->");
            // Each data element carries a display attribute of "Y" or "N"; this file only uses
            // those two values. The logo box runs from x 6 to 6 + 73 = 79 and from y 6 to 6 + 42 =
            // 48. That keeps it left of the vertical divider at x 80 and above the first
            // horizontal rule at y 50.
            stringBuilder.Append(@"		<logo display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[6]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[6]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[PELVAVIO]]></defaultValue>");
            // Unlike the text fields, the logo is sized by width and height rather than fontSize,
            // and its defaultValue is filled in instead of empty.
            stringBuilder.Append(@"			<width><![CDATA[73]]></width>");
            stringBuilder.Append(@"			<height><![CDATA[42]]></height>");
            stringBuilder.Append(@"		</logo>");
            stringBuilder.Append(@"");
            // The consignment number sits at y 58, just below the rule at y 50 and the "Con No"
            // caption at y 52. At font size 18 it is the largest data field on the label.
            stringBuilder.Append(@"		<consignmentNumber display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[58]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            // fontSize, fontFamilyName and fontStyle are given per field. Across this file,
            // fontStyle takes one of Bold, Regular or Italic.
            stringBuilder.Append(@"			<fontSize><![CDATA[18]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            // An empty CDATA section gives an empty text value, so this field has no maxLength
            // value, unlike the name and address lines below, which set 22.
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</consignmentNumber>");
            stringBuilder.Append(@"");
            // Piece number and weight share row y 87, under their captions at y 77, with piece at
            // x 9 and weight at x 69.
            stringBuilder.Append(@"		<pieceNumber display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[87]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[14]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</pieceNumber>");
            stringBuilder.Append(@"");
            // Weight is the first field with a rectangle as well as a text point. Its box spans x
            // 69 to 69 + 70 = 139 and y 87 to 87 + 15 = 102. It stays left of the divider at x 145
            // and above the rule at y 105.
            stringBuilder.Append(@"		<weightDisplay display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[69]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[87]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[14]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            // Here the rectangle origin equals the text origin (69, 87). In the product and
            // options fields the rectangle starts a few units left of and above the text.
            stringBuilder.Append(@"			<rectangleX><![CDATA[69]]></rectangleX>");
            stringBuilder.Append(@"			<rectangleY><![CDATA[87]]></rectangleY>");
            stringBuilder.Append(@"			<rectangleWidth><![CDATA[70]]></rectangleWidth>");
            stringBuilder.Append(@"			<rectangleHeight><![CDATA[15]]></rectangleHeight>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</weightDisplay>");
            stringBuilder.Append(@"");
            // Product and options are stacked boxes in the right column. Product covers y 50 to 50
            // + 30 = 80 and options covers y 80 to 80 + 25 = 105, so they meet at y 80 and
            // together fill the band between the rules at y 50 and y 105.
            stringBuilder.Append(@"		<product display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[149]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[62]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[12]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            // The rectangle starts at x 145, on the vertical divider, and 145 + 132 = 277 reaches
            // the right border line at x 277. A change to the width or x should keep that sum, or
            // the box will stop short of the border or run past it.
            stringBuilder.Append(@"			<rectangleX><![CDATA[145]]></rectangleX>");
            stringBuilder.Append(@"			<rectangleY><![CDATA[50]]></rectangleY>");
            stringBuilder.Append(@"			<rectangleWidth><![CDATA[132]]></rectangleWidth>");
            stringBuilder.Append(@"			<rectangleHeight><![CDATA[30]]></rectangleHeight>");
            // Product is the only field in the top band with a maxLength value, 14.
            stringBuilder.Append(@"			<maxLength><![CDATA[14]]></maxLength>");
            stringBuilder.Append(@"		</product>");
            stringBuilder.Append(@"");
            // The text point (149, 90) sits inside the options box, which runs from x 145 to 277
            // and y 80 to 105. The white "Option" caption at (149, 80) lies on this box's top
            // edge.
            stringBuilder.Append(@"		<options display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[149]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[90]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[14]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            // The box starts at y 80, exactly where the product box ends. Moving either box means
            // moving the other to keep them touching.
            stringBuilder.Append(@"			<rectangleX><![CDATA[145]]></rectangleX>");
            stringBuilder.Append(@"			<rectangleY><![CDATA[80]]></rectangleY>");
            stringBuilder.Append(@"			<rectangleWidth><![CDATA[132]]></rectangleWidth>");
            stringBuilder.Append(@"			<rectangleHeight><![CDATA[25]]></rectangleHeight>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</options>");
            stringBuilder.Append(@"");
            // Origin depot and collection date sit beside each other under the rule at y 105.
            // Depot is at x 174, after the "Origin" caption at x 149, and the date is at x 219,
            // under the "Pickup Date" caption at (219, 112).
            stringBuilder.Append(@"		<originDepot display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[174]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[112]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[16]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</originDepot>");
            stringBuilder.Append(@"");
            // The collection date uses Regular at size 8, while most neighbouring fields use Bold.
            stringBuilder.Append(@"		<collectionDate display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[219]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[122]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</collectionDate>");
            stringBuilder.Append(@"");
            // The piece reference sits at y 115, under the "Customer Reference" caption at y 107,
            // in the left column between the rules at y 105 and y 135.
            stringBuilder.Append(@"		<pieceReference display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[115]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</pieceReference>");
            stringBuilder.Append(@"");
            // The account number at (69, 125) shares a row with its caption "S/R Account No" at
            // (9, 125), and with accountCountry at x 130, declared further down.
            stringBuilder.Append(@"		<accountNumber display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[69]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[125]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</accountNumber>");
            stringBuilder.Append(@"");
            // Element names here are PascalCase, while the earlier ones are camelCase. XML names
            // are case-sensitive, so a reader must look each name up exactly as written. The
            // sender block starts at y 147, under the "Sender" caption at y 137.
            stringBuilder.Append(@"		<SenderName display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[147]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            // Name and address lines carry a maxLength value of 22.
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</SenderName>");
            stringBuilder.Append(@"");
            // Sender lines advance 10 units per row: 147, 157, 167, 177. Adding a line means
            // shifting the rows below it by 10, and the block must end before the dotted rule at y
            // 197.
            stringBuilder.Append(@"		<SenderAddressLine1 display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[157]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</SenderAddressLine1>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<SenderAddressLine2 display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[167]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</SenderAddressLine2>");
            stringBuilder.Append(@"");
            // Town and postcode share one element and one row. Its maxLength is empty, unlike the
            // 22 on the lines above.
            stringBuilder.Append(@"		<SenderTownSenderPostcode display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[177]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</SenderTownSenderPostcode>");
            stringBuilder.Append(@"");
            // The sender country is placed at x 130 on the "Sender" caption row (y 137), to the
            // right of the sender block and just left of the divider at x 145.
            stringBuilder.Append(@"		<SenderCountry display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[130]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[137]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</SenderCountry>");
            stringBuilder.Append(@"");
            // The delivery block mirrors the sender block one section lower. The "Receiver"
            // caption is at y 199, just under the dotted rule at y 197, and the rows follow at
            // 209, 219, 229, 239 and 249, again 10 apart.
            stringBuilder.Append(@"		<DeliveryName display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[209]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryName>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<DeliveryAddressLine1 display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[219]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryAddressLine1>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<DeliveryAddressLine2 display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[229]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryAddressLine2>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<DeliveryAddressLine3 display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[239]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[22]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryAddressLine3>");
            stringBuilder.Append(@"");
            // This is the last delivery row at y 249. The space down to the rule at y 288 is left
            // free in the left column.
            stringBuilder.Append(@"		<DeliveryTownDeliveryPostcode display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[14]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[249]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryTownDeliveryPostcode>");
            stringBuilder.Append(@"");
            // The delivery country is at x 130 on the "Receiver" caption row (y 199), matching how
            // the sender country sits on the "Sender" row.
            stringBuilder.Append(@"		<DeliveryCountry display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[130]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[199]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryCountry>");
            stringBuilder.Append(@"");
            // The special-instructions text at y 300 falls between the full-width rule at y 288
            // and the outer border's bottom edge at y 310. It has the longest maxLength value in
            // the file, 60.
            stringBuilder.Append(@"		<specialInstructions display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[8]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[300]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[60]]></maxLength>");
            stringBuilder.Append(@"		</specialInstructions>");
            stringBuilder.Append(@"");
            // The barcode is described only by a rectangle, with no text point or font. It spans x
            // 27 to 27 + 230 = 257 and y 317 to 317 + 80 = 397. That places it below the outer
            // border at y 310 and above the rule at y 407.
            stringBuilder.Append(@"		<barcode display=""Y"">");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<rectangleX><![CDATA[27]]></rectangleX>");
            stringBuilder.Append(@"			<rectangleY><![CDATA[317]]></rectangleY>");
            stringBuilder.Append(@"			<rectangleWidth><![CDATA[230]]></rectangleWidth>");
            stringBuilder.Append(@"			<rectangleHeight><![CDATA[80]]></rectangleHeight>");
            stringBuilder.Append(@"		</barcode>");
            stringBuilder.Append(@"");
            // This footer sits at y 410, below the rule at y 407, and is the lowest element in the
            // layout. It uses Italic at size 7, and its defaultValue is filled in.
            stringBuilder.Append(@"		<infToolBox display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[5]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[410]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[Tool Box version.]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[7]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Italic]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</infToolBox>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<!--- ======================================= -->");
            stringBuilder.Append(@"		<!--- Data no displayed in the official label -->");
            // SenderProvince and DeliveryProvince are marked display="N". They keep full position
            // and font data, so switching the attribute to "Y" is enough to place them.
            stringBuilder.Append(@"		<SenderProvince display=""N"">");
            stringBuilder.Append(@"			<x><![CDATA[80]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[147]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Comics Sand MS]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</SenderProvince>");
            stringBuilder.Append(@"		<DeliveryProvince display=""N"">");
            stringBuilder.Append(@"			<x><![CDATA[80]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[157]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</DeliveryProvince>");
            // accountCountry is marked display="Y" although it sits after the section comment
            // about data not shown. Its position (130, 125) puts it on the account-number row.
            stringBuilder.Append(@"		<accountCountry display=""Y"">");
            stringBuilder.Append(@"			<x><![CDATA[130]]></x>");
            stringBuilder.Append(@"			<y><![CDATA[125]]></y>");
            stringBuilder.Append(@"			<defaultValue><![CDATA[]]></defaultValue>");
            stringBuilder.Append(@"			<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"			<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			<maxLength><![CDATA[]]></maxLength>");
            stringBuilder.Append(@"		</accountCountry>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<!--- ======================================= -->");
            // Literals are fixed captions rather than data fields. Each has its own text and
            // colour, and most have a point and font but no defaultValue or maxLength. They are
            // emitted in this order, so a reader that walks the list sees them in sequence.
            stringBuilder.Append(@"		<literals display=""Y"">");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[PELVAVIO Address Label]]></text>");
            // This embedded XML comment states the colour rule: Black or White, with Black when
            // the colour is left out. Only the first three literals carry it, but the later ones
            // set colour explicitly.
            stringBuilder.Append(@"				<!--- Available Black or White. Default or not exists: Black -->");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[83]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[6]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[14]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[*Replace with routing label*]]></text>");
            stringBuilder.Append(@"				<!--- Available Black or White. Default or not exists: Black -->");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[83]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[26]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[12]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Bold]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Con No]]></text>");
            stringBuilder.Append(@"				<!--- Available Black or White. Default or not exists: Black -->");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[52]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Piece]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[77]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Weight]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[69]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[77]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            // "Service" and "Option" are White and placed at (149, 52) and (149, 80), inside the
            // product and options rectangles. This is one of the places where white text lines up
            // with a rectangle region.
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Service]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[White]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[149]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[52]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Option]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[White]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[149]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[80]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            // "Origin" and "Pickup Date" share row y 112 at x 149 and x 219. Those x values match
            // the origin-depot and collection-date fields they label.
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Origin]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[149]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[112]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Pickup Date]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[219]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[112]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Customer Reference]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[107]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[S/R Account No]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[125]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Sender]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[137]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            // "Receiver" at (9, 199) marks the start of the delivery block and sits just under the
            // dotted rule at y 197 that splits it from the sender block.
            stringBuilder.Append(@"				<text><![CDATA[Receiver]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[9]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[199]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Routing]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[149]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[142]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[8]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            // This literal is the only one that also has a rectangle. Its text is White at size
            // 72, and the box spans x 165 to 165 + 100 = 265 and y 162 to 162 + 115 = 277. It
            // therefore stays inside the right column, right of x 145 and above the rule at y 288.
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[P]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[White]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[190]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[162]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[72]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Bold]]></fontStyle>");
            // These rectangle tags use different leading whitespace from their siblings. That
            // whitespace is outside the CDATA and only adds spacing between tags, not to any
            // value.
            stringBuilder.Append(@"			    <rectangleX><![CDATA[165]]></rectangleX>");
            stringBuilder.Append(@"			    <rectangleY><![CDATA[162]]></rectangleY>");
            stringBuilder.Append(@"			    <rectangleWidth><![CDATA[100]]></rectangleWidth>");
            stringBuilder.Append(@"			    <rectangleHeight><![CDATA[115]]></rectangleHeight>");
            stringBuilder.Append(@"			</literal>");
            // This caption sits at y 288, the same y as the full-width rule there, and heads the
            // instructions field at y 300.
            stringBuilder.Append(@"			<literal display=""Y"">");
            stringBuilder.Append(@"				<text><![CDATA[Special instructions:]]></text>");
            stringBuilder.Append(@"				<color><![CDATA[Black]]></color>");
            stringBuilder.Append(@"				<x><![CDATA[8]]></x>");
            stringBuilder.Append(@"				<y><![CDATA[288]]></y>");
            stringBuilder.Append(@"				<fontSize><![CDATA[7]]></fontSize>");
            stringBuilder.Append(@"				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            stringBuilder.Append(@"				<fontStyle><![CDATA[Regular]]></fontStyle>");
            stringBuilder.Append(@"			</literal>");
            stringBuilder.Append(@"		</literals>");
            stringBuilder.Append(@"");
            stringBuilder.Append(@"		<!--- ======================================= -->");
            // Each line is a segment from (x1, y1) to (x2, y2) with a width and a DashStyle.
            // Horizontal segments repeat the y value and vertical ones repeat the x value. The XML
            // comments naming each segment are labels only, and some labels repeat.
            stringBuilder.Append(@"		<lines display=""Y"">");
            stringBuilder.Append(@"		<!--- 1horiz  -->");
            // The first rule crosses the full inner width at y 50, from x 5 to 277. It separates
            // the logo and title band from the consignment and product band.
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<!--- Available: Dash, DashDot, DashDotDot, Dot, Solid. Default: Solid  -->");
            // DashStyle takes one of the values listed in the comment above it. This file uses
            // only Solid and Dot.
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[50]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[277]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[50]]></y2>");
            stringBuilder.Append(@"			</line>");
            stringBuilder.Append(@"			<!--- 2horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[105]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[277]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[105]]></y2>");
            stringBuilder.Append(@"			</line>");
            // At y 135 the rule is split: Solid from x 5 to 145 here, and Dot from x 145 to 277 in
            // the next segment. The two meet at the divider x 145.
            stringBuilder.Append(@"			<!--- 3horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[135]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[145]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[135]]></y2>");
            stringBuilder.Append(@"			</line>");
            // This dotted half shares its start point with the previous segment's end (145, 135),
            // so both must move together to stay joined.
            stringBuilder.Append(@"			<!--- 4horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[1]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Dot]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[145]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[135]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[277]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[135]]></y2>");
            stringBuilder.Append(@"			</line>");
            stringBuilder.Append(@"			<!--- 5horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[1]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Dot]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[197]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[145]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[197]]></y2>");
            stringBuilder.Append(@"			</line>");
            // The full-width rule at y 288 marks the top of the special-instructions strip. The
            // long vertical divider ends at the same y.
            stringBuilder.Append(@"			<!--- 9horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[1]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[288]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[277]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[288]]></y2>");
            stringBuilder.Append(@"			</line>");
            stringBuilder.Append(@"			<!--- 11horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[1]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[407]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[277]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[407]]></y2>");
            stringBuilder.Append(@"			</line>");
            // This short vertical line at x 80 runs from y 5 to y 50. It splits the logo (ending
            // at x 79) from the title literals starting at x 83.
            stringBuilder.Append(@"			<!--- 1vert  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[80]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[5]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[80]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[50]]></y2>");
            stringBuilder.Append(@"			</line>");
            // This divider at x 145 from y 50 to y 288 splits the body into left and right
            // columns. Several right-column boxes and captions start at or just after x 145, so
            // moving it shifts that whole column's alignment.
            stringBuilder.Append(@"			<!--- 2vert  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[145]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[50]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[145]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[288]]></y2>");
            stringBuilder.Append(@"			</line>");
            // These four segments form the outer border. The top and bottom edges run from x 4 to
            // 278, one unit past the side edges at x 5 and 277 on each end. The sides run from y 5
            // to 310.
            stringBuilder.Append(@"			<!--- Outer Rectangle  -->");
            stringBuilder.Append(@"			<!--- 1horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[4]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[5]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[278]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[5]]></y2>");
            stringBuilder.Append(@"			</line>");
            stringBuilder.Append(@"			<!--- 2horiz  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[4]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[310]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[278]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[310]]></y2>");
            stringBuilder.Append(@"			</line>");
            stringBuilder.Append(@"			<!--- 1vert  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[5]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[5]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[5]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[310]]></y2>");
            stringBuilder.Append(@"			</line>");
            // The right border at x 277 is where the product and options boxes end (145 + 132 =
            // 277) and where the internal rules stop.
            stringBuilder.Append(@"			<!--- 2vert  -->");
            stringBuilder.Append(@"			<line display=""Y"">");
            stringBuilder.Append(@"				<width><![CDATA[2]]></width>");
            stringBuilder.Append(@"				<DashStyle><![CDATA[Solid]]></DashStyle>");
            stringBuilder.Append(@"				<x1><![CDATA[277]]></x1>");
            stringBuilder.Append(@"				<y1><![CDATA[5]]></y1>");
            stringBuilder.Append(@"				<x2><![CDATA[277]]></x2>");
            stringBuilder.Append(@"				<y2><![CDATA[310]]></y2>");
            stringBuilder.Append(@"			</line>");
            stringBuilder.Append(@"		</lines>");
            stringBuilder.Append(@"");
            // This closes the root opened in the second fragment, so it must stay the last append.
            // Any fragment appended after it would fall outside the root and make the XML
            // ill-formed.
            stringBuilder.Append(@"</label>");
            // ToString produces the whole document as one string. Because every fragment is a
            // constant, the result is the same on every call.
            xml = stringBuilder.ToString();
            return xml;
        }
    }
}
