/*
 * Produces the default layout for a large PDF label as one XML string. Each data field gets an
 * element holding a display flag, a position, font settings and, for some fields, a rectangle and
 * a maximum length; fixed caption texts and the ruling lines that divide the label follow. The
 * method reads no arguments and no instance state, so every call returns the same text. Fragments
 * are appended in document order to one builder with no line breaks, so the result is a single
 * line whose only whitespace between elements is the tab characters inside the literals. Nothing
 * here parses or checks the XML before it is returned.
 */
using System;
using System.Linq;
using System.Text;

namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {
        /// <summary>
        /// Create the default XML configuration for the normal OM Pdf large one's.
        /// </summary>
        /// <returns>String with the XML</returns>
        internal string GetXmlConfigPdfBelronoDefault()
        {
            // Holds the finished text; it is assigned once, from the builder, just before the
            // return.
            string xmlResult;

            // A new builder is made on each call, so repeated or concurrent calls share nothing;
            // it grows as the several hundred appends below accumulate.
            StringBuilder sb = new StringBuilder();
            // The declaration names UTF-8, but the value returned is an in-memory .NET string; the
            // declared encoding only matters once the text is encoded to bytes, and whoever writes
            // it out must use UTF-8 for the declaration to stay true.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // Opens the root label element, which the last append closes; every element appended
            // in between is its child. The leading tab is whitespace between the declaration and
            // the root, which XML permits.
            sb.Append("	<label xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");

            sb.Append("		<!--- logo  -->");
            // Logo box starts at (6, 6) and is 73 by 42, so it covers x 6 to 79 and y 6 to 48.
            // That keeps it just inside the vertical rule at x 80 and the horizontal rule at y 50
            // drawn in the lines section. Unlike most fields, its defaultValue is not empty.
            sb.Append("		<logo display=\"Y\">");
            sb.Append("			<x><![CDATA[6]]></x>");
            sb.Append("			<y><![CDATA[6]]></y>");
            sb.Append("			<defaultValue><![CDATA[PELVAVIO]]></defaultValue>");
            sb.Append("			<width><![CDATA[73]]></width>");
            sb.Append("			<height><![CDATA[42]]></height>");
            sb.Append("		</logo>");

            // First cell of the top strip right of the logo. Text and rectangle share the origin
            // (83, 6), and the rectangle is 26 wide and 14 high, so it ends at x 109, exactly
            // where the transportDisplay rectangle begins.
            sb.Append("		<marketDisplay display=\"Y\">");
            sb.Append("			<x><![CDATA[83]]></x>");
            sb.Append("			<y><![CDATA[6]]></y>");
            // Appending an empty string adds nothing. These calls, here and throughout, leave the
            // output unchanged and only separate the blocks in the source.
            sb.Append("");
            sb.Append("			<!--- Only if needed -->");
            // An empty CDATA section yields an empty text value, which is how every field without
            // a default is written; only logo and infToolBox carry text in this element.
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("");
            sb.Append("			<!--- Available: System fonts. Default or not found: Arial. Case sensitive -->");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("");
            sb.Append("			<!--- Available: Bold, BoldItalic, Italic, Regular, StrikeOut, Underline. Default or not found: Bold -->");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("");
            sb.Append("			<!--- The field has a rectangle. e.g <freeCirculationDisplay renderInstructions=\"highlighted\">. When is \"highlighted should be printed in reverse\" -->");
            sb.Append("			<rectangleX><![CDATA[83]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[6]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[26]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[14]]></rectangleHeight>");
            // An empty maxLength is written for most fields. Only product, the sender and delivery
            // name and address lines (not the town and postcode lines) and specialInstructions
            // carry a number.
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</marketDisplay>");
            sb.Append("");
            // Rectangle runs from x 109 to 154 (109 + 45) and is 14 high like its neighbour, so
            // the market and transport cells form one strip from x 83 to 154 along y 6 to 20.
            sb.Append("		<transportDisplay display=\"Y\" maxLength=\"\">");
            sb.Append("			<x><![CDATA[109]]></x>");
            sb.Append("			<y><![CDATA[6]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[109]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[6]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[45]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[14]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</transportDisplay>");
            sb.Append("");
            // Second row of the top strip: the rectangle at (83, 21) is 100 wide, so it runs to x
            // 183 and down to y 35. It starts one unit below the market and transport row, which
            // ends at y 20.
            sb.Append("		<hazardous display=\"Y\">");
            sb.Append("			<x><![CDATA[83]]></x>");
            sb.Append("			<y><![CDATA[21]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[83]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[21]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[100]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[14]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</hazardous>");
            sb.Append("");
            // Text only, with no rectangle. It starts at y 35, the bottom edge of the hazardous
            // rectangle (21 + 14), leaving 15 units above the rule at y 50.
            sb.Append("		<xrayDisplay display=\"Y\">");
            sb.Append("			<x><![CDATA[83]]></x>");
            sb.Append("			<y><![CDATA[35]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</xrayDisplay>");
            sb.Append("");
            // Rectangle at (207, 5), 35 by 45, spans y 5 to 50: the full height between the top
            // edge of the outer frame and the first horizontal rule. Its font size, 35, shared
            // only with sortSplitText, is the largest in the layout.
            sb.Append("		<freeCirculationDisplay display=\"Y\">");
            sb.Append("			<x><![CDATA[212]]></x>");
            sb.Append("			<y><![CDATA[9]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[35]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[207]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[5]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[35]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[45]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</freeCirculationDisplay>");
            sb.Append("");
            // Carries the same rectangle values as freeCirculationDisplay (207, 5, 35, 45) and the
            // same font, with its text origin at x 249; changing one element's rectangle without
            // the other makes the two boxes differ.
            sb.Append("		<sortSplitText display=\"Y\">");
            sb.Append("			<x><![CDATA[249]]></x>");
            sb.Append("			<y><![CDATA[9]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[35]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[207]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[5]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[35]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[45]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</sortSplitText>");
            sb.Append("");
            // Sits under the "Con No" caption, with the caption at y 52 and the value at y 58, in
            // the left column below the rule at y 50. Its size 18 makes it the largest value in
            // the band that ends at y 105.
            sb.Append("		<consignmentNumber display=\"Y\">");
            sb.Append("			<x><![CDATA[9]]></x>");
            sb.Append("			<y><![CDATA[58]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[18]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</consignmentNumber>");
            sb.Append("");
            // Shares row y 87 with weightDisplay, and each value sits 10 units below its caption
            // at y 77.
            sb.Append("		<pieceNumber display=\"Y\">");
            sb.Append("			<x><![CDATA[9]]></x>");
            sb.Append("			<y><![CDATA[87]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</pieceNumber>");
            sb.Append("");
            // Rectangle at (69, 87), 70 by 15, ends at x 139 and y 102, just left of the column
            // divider at x 145 and above the rule at y 105.
            sb.Append("		<weightDisplay display=\"Y\">");
            sb.Append("			<x><![CDATA[69]]></x>");
            sb.Append("			<y><![CDATA[87]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[69]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[87]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[70]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[15]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</weightDisplay>");
            sb.Append("");
            // Top cell of the right column. The rectangle's right edge, 145 + 132 = 277, meets the
            // outer right edge, and its bottom, 50 + 30 = 80, is exactly where the options
            // rectangle starts. The white "Service" caption at (149, 52) falls inside this
            // rectangle, and maxLength 14 is the only limit in this band.
            sb.Append("		<product display=\"Y\">");
            sb.Append("			<x><![CDATA[149]]></x>");
            sb.Append("			<y><![CDATA[62]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[12]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[145]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[50]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[132]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[30]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[14]]></maxLength>");
            sb.Append("		</product>");
            sb.Append("");
            // Rectangle at (145, 80), 132 by 25, ends at y 105, on the rule that closes this band.
            // The white "Option" caption at (149, 80) lies inside it.
            sb.Append("		<options display=\"Y\">");
            sb.Append("			<x><![CDATA[149]]></x>");
            sb.Append("			<y><![CDATA[90]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[14]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[145]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[80]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[132]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[25]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</options>");
            sb.Append("");
            // Sits to the right of the "Origin" caption at (149, 112) on the same row, in the band
            // between the rules at y 105 and y 135.
            sb.Append("		<originDepot display=\"Y\">");
            sb.Append("			<x><![CDATA[174]]></x>");
            sb.Append("			<y><![CDATA[112]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[16]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</originDepot>");
            sb.Append("");
            // Placed 10 units below the "Pickup Date" caption at (219, 112), in regular style at
            // size 8.
            sb.Append("		<collectionDate display=\"Y\">");
            sb.Append("			<x><![CDATA[219]]></x>");
            sb.Append("			<y><![CDATA[122]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</collectionDate>");
            sb.Append("");
            // Value for the "Customer Reference" caption at (9, 107), drawn 8 units lower at y
            // 115.
            sb.Append("		<pieceReference display=\"Y\">");
            sb.Append("			<x><![CDATA[9]]></x>");
            sb.Append("			<y><![CDATA[115]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</pieceReference>");
            sb.Append("");
            // Shares row y 125 with the "S/R Account No" caption at x 9 and with accountCountry at
            // x 130. The three form one line above the rule at y 135.
            sb.Append("		<accountNumber display=\"Y\">");
            sb.Append("			<x><![CDATA[69]]></x>");
            sb.Append("			<y><![CDATA[125]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</accountNumber>");
            sb.Append("");
            // The sender block starts under the "Sender" caption at y 137: name at y 147, then
            // address and town lines at 157, 167 and 177, a fixed step of 10. Inserting a line
            // means shifting every following y by the same step.
            sb.Append("		<SenderName display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[147]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</SenderName>");
            sb.Append("");
            // Regular style sets the address lines apart from the bold name above; the length
            // limit of 22 is the same as the name's.
            sb.Append("		<SenderAddressLine1 display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[157]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</SenderAddressLine1>");
            sb.Append("");
            sb.Append("		<SenderAddressLine2 display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[167]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</SenderAddressLine2>");
            sb.Append("");
            // Last sender row, at y 177. Unlike the lines above, it has no length limit. It sits
            // 20 units above the dotted rule at y 197 that separates the sender and receiver
            // blocks.
            sb.Append("		<SenderTownSenderPostcode display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[177]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</SenderTownSenderPostcode>");
            sb.Append("");
            // Placed at (130, 137), on the row of the "Sender" caption rather than among the
            // address lines. Its x, 130, is left of the column divider at 145 and is the same x
            // used by DeliveryCountry and accountCountry.
            sb.Append("		<SenderCountry display=\"Y\">");
            sb.Append("			<x><![CDATA[130]]></x>");
            sb.Append("			<y><![CDATA[137]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</SenderCountry>");
            sb.Append("");
            // The receiver block repeats the sender pattern: caption at y 199, name at 209, then
            // 219, 229, 239 and the town line at 249, again in steps of 10. It has one more
            // address line than the sender block.
            sb.Append("		<DeliveryName display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[209]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</DeliveryName>");
            sb.Append("");
            sb.Append("		<DeliveryAddressLine1 display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[219]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</DeliveryAddressLine1>");
            sb.Append("");
            sb.Append("		<DeliveryAddressLine2 display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[229]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</DeliveryAddressLine2>");
            sb.Append("");
            // This third address line exists only for the receiver. It pushes the town line to y
            // 249, ten units above the solid rule at y 259 that tops the cluster code box.
            sb.Append("		<DeliveryAddressLine3 display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[239]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[22]]></maxLength>");
            sb.Append("		</DeliveryAddressLine3>");
            sb.Append("");
            sb.Append("		<DeliveryTownDeliveryPostcode display=\"Y\">");
            sb.Append("			<x><![CDATA[14]]></x>");
            sb.Append("			<y><![CDATA[249]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</DeliveryTownDeliveryPostcode>");
            sb.Append("");
            // Same x, 130, as SenderCountry, on the "Receiver" caption row at y 199.
            sb.Append("		<DeliveryCountry display=\"Y\">");
            sb.Append("			<x><![CDATA[130]]></x>");
            sb.Append("			<y><![CDATA[199]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</DeliveryCountry>");
            sb.Append("");
            sb.Append("		<!--- if clusterCode = \"\" then DeliveryPostcode will be show in the same position -->");
            // Rectangle at (57, 259), 88 by 29, spans x 57 to 145 and y 259 to 288. That exactly
            // meets the solid rule at y 259, the divider at x 145 and the rule at y 288. The
            // microzone and bulkShipment boxes further down split this same span at x 117 (57 +
            // 60, then 117 + 28 = 145).
            sb.Append("		<clusterCode display=\"Y\">");
            sb.Append("			<x><![CDATA[60]]></x>");
            sb.Append("			<y><![CDATA[264]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[16]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[57]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[259]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[88]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[29]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</clusterCode>");
            sb.Append("");
            // Four routing slots at x 187 and y 137, 157, 177 and 197: a step of 20, twice the
            // address step, with font size 24. The "Routing" caption sits at (149, 137), on the
            // first slot's row.
            sb.Append("		<transitDepots0 display=\"Y\">");
            sb.Append("			<x><![CDATA[187]]></x>");
            sb.Append("			<y><![CDATA[137]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[24]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</transitDepots0>");
            sb.Append("");
            sb.Append("		<transitDepots1 display=\"Y\">");
            sb.Append("			<x><![CDATA[187]]></x>");
            sb.Append("			<y><![CDATA[157]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[24]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</transitDepots1>");
            sb.Append("");
            sb.Append("		<transitDepots2 display=\"Y\">");
            sb.Append("			<x><![CDATA[187]]></x>");
            sb.Append("			<y><![CDATA[177]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[24]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</transitDepots2>");
            sb.Append("");
            // The last slot, at y 197, ends the routing column; the dotted rule at y 238 lies
            // below it and above the sort code.
            sb.Append("		<transitDepots3 display=\"Y\">");
            sb.Append("			<x><![CDATA[187]]></x>");
            sb.Append("			<y><![CDATA[197]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[24]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</transitDepots3>");
            sb.Append("");
            // Placed at y 237, one unit above the dotted right-column rule at y 238. Its "Sort"
            // caption is at (149, 240), below that rule.
            sb.Append("		<sortLocationCode display=\"Y\">");
            sb.Append("			<x><![CDATA[174]]></x>");
            sb.Append("			<y><![CDATA[237]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[20]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</sortLocationCode>");
            sb.Append("");
            // Value at (177, 258), beside the two-line "Dest" and "Depot" caption at y 260 and
            // 270. It sits just under the dotted rule at y 257 and above the rule at y 288 that
            // closes both columns.
            sb.Append("		<DDdepotCodeDDdueDayOfMonth display=\"Y\">");
            sb.Append("			<x><![CDATA[177]]></x>");
            sb.Append("			<y><![CDATA[258]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[22]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</DDdepotCodeDDdueDayOfMonth>");
            sb.Append("");
            // Below the full-width rule at y 288: the "Special instructions:" caption sits at y
            // 288 and the value at y 300, inside the outer frame whose bottom edge is y 310. Its
            // limit of 60 is the largest in the layout.
            sb.Append("		<specialInstructions display=\"Y\">");
            sb.Append("			<x><![CDATA[8]]></x>");
            sb.Append("			<y><![CDATA[300]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[60]]></maxLength>");
            sb.Append("		</specialInstructions>");
            sb.Append("");

            // Only a default and a rectangle, with no x, y or font. The rectangle spans x 27 to
            // 257 (27 + 230) and y 317 to 397 (317 + 80), below the frame's bottom edge at 310 and
            // above the rule at y 407. Its centre, x 142, is one unit from the frame's centre at x
            // 141.
            sb.Append("		<barcode display=\"Y\">");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<rectangleX><![CDATA[27]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[317]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[230]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[80]]></rectangleHeight>");
            sb.Append("		</barcode>");
            sb.Append("");
            // Footer text at (5, 410), three units under the rule at y 407, in italic size 7, the
            // smallest font in the layout together with the special instructions caption.
            sb.Append("		<infToolBox display=\"Y\">");
            sb.Append("			<x><![CDATA[5]]></x>");
            sb.Append("			<y><![CDATA[410]]></y>");
            sb.Append("			<defaultValue><![CDATA[Tool Box version. Text will be defined by Marta and Speed team]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[7]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Italic]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</infToolBox>");
            sb.Append("");
            sb.Append("		<!--- ======================================= -->");
            sb.Append("		<!--- Data no displayed in the official label -->");

            // The elements from here to legalComments are placed after the hidden-data marker.
            // Most carry display N but keep full position and font data like the visible fields.
            sb.Append("		<SenderProvince display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[147]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Comics Sand MS]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</SenderProvince>");

            // Uses the same position, (80, 157), as cashAmount; both carry display N.
            sb.Append("		<DeliveryProvince display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[157]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</DeliveryProvince>");

            // Although it follows the hidden-data marker, this element carries display Y. Its
            // position, (130, 125), puts it on the account row next to accountNumber.
            sb.Append("		<accountCountry display=\"Y\">");
            sb.Append("			<x><![CDATA[130]]></x>");
            sb.Append("			<y><![CDATA[125]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</accountCountry>");

            // Same text origin (60, 264) and rectangle origin (57, 259) as clusterCode, but 60
            // wide instead of 88, so it ends at x 117, where the bulkShipment rectangle begins.
            sb.Append("		<microzone display=\"N\">");
            sb.Append("			<x><![CDATA[60]]></x>");
            sb.Append("			<y><![CDATA[264]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[16]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[57]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[259]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[60]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[29]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</microzone>");

            // Position (80, 157) repeats that of DeliveryProvince.
            sb.Append("		<cashAmount display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[157]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Comic Sans MS]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</cashAmount>");

            // Rectangle at (117, 259), 28 wide, reaches x 145, the column divider. Together with
            // microzone it splits the cluster code span into two adjacent boxes of equal height,
            // 29.
            sb.Append("		<bulkShipment display=\"N\">");
            sb.Append("			<x><![CDATA[120]]></x>");
            sb.Append("			<y><![CDATA[264]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[16]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<rectangleX><![CDATA[117]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[259]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[28]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[29]]></rectangleHeight>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</bulkShipment>");

            // The last element after the marker, at (80, 177), on the row of
            // SenderTownSenderPostcode.
            sb.Append("		<legalComments display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[177]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Comic Sans MS]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</legalComments>");
            sb.Append("");
            sb.Append("		<!--- ======================================= -->");
            // Fixed captions: each literal has a text, a colour, a position and a font, with no
            // rectangle or length limit. Every caption is regular; all are size 8 except the
            // special instructions caption at size 7.
            sb.Append("		<literals display=\"Y\">");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Con No]]></text>");
            sb.Append("				<!--- Available Black or White. Default or not exists: Black -->");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[52]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Piece]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[77]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Weight]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[69]]></x>");
            sb.Append("				<y><![CDATA[77]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Service]]></text>");
            // Only "Service" and "Option" are White, and both lie inside the product and options
            // rectangles; every other caption is Black.
            sb.Append("				<color><![CDATA[White]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[52]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Option]]></text>");
            sb.Append("				<color><![CDATA[White]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[80]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Origin]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[112]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Pickup Date]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[219]]></x>");
            sb.Append("				<y><![CDATA[112]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Customer Reference]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[107]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[S/R Account No]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[125]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Sender]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[137]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Receiver]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[199]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            // Together with the next caption, this forms a two-line label at y 262 and 272, left
            // of the cluster code box that starts at x 57.
            sb.Append("				<text><![CDATA[PostCode /]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[262]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Cluster code]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[9]]></x>");
            sb.Append("				<y><![CDATA[272]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Routing]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[137]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Sort]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[240]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Dest]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[260]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Depot]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[149]]></x>");
            sb.Append("				<y><![CDATA[270]]></y>");
            sb.Append("				<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Special instructions:]]></text>");
            sb.Append("				<color><![CDATA[Black]]></color>");
            sb.Append("				<x><![CDATA[8]]></x>");
            sb.Append("				<y><![CDATA[288]]></y>");
            sb.Append("				<fontSize><![CDATA[7]]></fontSize>");
            sb.Append("				<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("				<fontStyle><![CDATA[Regular]]></fontStyle>");
            sb.Append("			</literal>");
            sb.Append("		</literals>");
            sb.Append("");
            sb.Append("		<!--- ======================================= -->");
            // Sixteen line elements: ten horizontal rules, two internal dividers and the four
            // sides of the outer frame. Each is given by its two end points, a width and a dash
            // style. Width 2 is used for the solid main rules, the dividers and the frame; width 1
            // for the dotted rules and for the full-width rules at y 288 and 407.
            sb.Append("		<lines display=\"Y\">");
            sb.Append("		<!--- 1horiz  -->");
            // Full width from x 5 to 277 at y 50. It closes the top strip that holds the logo, the
            // market, transport, hazardous and x-ray fields, and the two large boxes at x 207.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<!--- Available: Dash, DashDot, DashDotDot, Dot, Solid. Default: Solid  -->");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[50]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[50]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2horiz  -->");
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[105]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[105]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 3horiz  -->");
            // The rule at y 135 is drawn in two pieces that meet at the divider x 145: solid on
            // the left under the account row, and dotted on the right (next element) above the
            // routing slots.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[135]]></y1>");
            sb.Append("				<x2><![CDATA[145]]></x2>");
            sb.Append("				<y2><![CDATA[135]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 4horiz  -->");
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Dot]]></DashStyle>");
            sb.Append("				<x1><![CDATA[145]]></x1>");
            sb.Append("				<y1><![CDATA[135]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[135]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 5horiz  -->");
            // Dotted left-column rule at y 197, between the sender town line at 177 and the
            // "Receiver" caption at 199.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Dot]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[197]]></y1>");
            sb.Append("				<x2><![CDATA[145]]></x2>");
            sb.Append("				<y2><![CDATA[197]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 6horiz  -->");
            // Dotted right-column rule at y 238, between the last transit slot at 197 and the
            // "Sort" caption at 240.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Dot]]></DashStyle>");
            sb.Append("				<x1><![CDATA[145]]></x1>");
            sb.Append("				<y1><![CDATA[238]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[238]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 7horiz  -->");
            // The left rule at y 259 is solid and aligned with the top of the cluster code
            // rectangle. The right rule, in the next element, is dotted at y 257, two units
            // higher, so the two do not form one continuous line.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[259]]></y1>");
            sb.Append("				<x2><![CDATA[145]]></x2>");
            sb.Append("				<y2><![CDATA[259]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 8horiz  -->");
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Dot]]></DashStyle>");
            sb.Append("				<x1><![CDATA[145]]></x1>");
            sb.Append("				<y1><![CDATA[257]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[257]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 9horiz  -->");
            // Full-width rule at y 288 that closes both columns; the divider at x 145 and the
            // cluster code rectangle both end on it.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[288]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[288]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 11horiz  -->");
            // At y 407, below the frame's bottom edge at 310 and the barcode, which ends at y 397.
            // It separates the footer text at y 410 from the rest.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[407]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[407]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 1vert  -->");
            // Vertical at x 80 from y 5 to 50, between the logo, which ends at x 79, and the
            // market cell, which starts at x 83.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[80]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[80]]></x2>");
            sb.Append("				<y2><![CDATA[50]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2vert  -->");
            // Column divider at x 145 from y 50 to 288. The product, options and cluster code
            // rectangles all start or end on this x.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[145]]></x1>");
            sb.Append("				<y1><![CDATA[50]]></y1>");
            sb.Append("				<x2><![CDATA[145]]></x2>");
            sb.Append("				<y2><![CDATA[288]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- Outer Rectangle  -->");
            sb.Append("			<!--- 1horiz  -->");
            // The frame's top edge runs from x 4 to 278, one unit past the side edges at x 5 and
            // 277 at each end.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[4]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[278]]></x2>");
            sb.Append("				<y2><![CDATA[5]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2horiz  -->");
            // Bottom edge of the frame at y 310; the barcode and footer below it fall outside the
            // frame.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[4]]></x1>");
            sb.Append("				<y1><![CDATA[310]]></y1>");
            sb.Append("				<x2><![CDATA[278]]></x2>");
            sb.Append("				<y2><![CDATA[310]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 1vert  -->");
            // Left edge at x 5, where every left-column and full-width rule begins.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[5]]></x2>");
            sb.Append("				<y2><![CDATA[310]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2vert  -->");
            // Right edge at x 277, the x where the full-width rules and the product and options
            // rectangles end.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[277]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[310]]></y2>");
            sb.Append("			</line>");
            sb.Append("		</lines>");

            sb.Append("");
            // Closes the root opened after the declaration. It must stay the last element appended
            // for the text to remain a single well-formed document.
            sb.Append("</label>");

            // ToString joins every appended fragment into the finished single-line document that
            // is returned.
            xmlResult = sb.ToString();
            return xmlResult;
        }
    }
}
