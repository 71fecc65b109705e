/*
 * Builds the layout description for a UK domestic PDF label as a single XML string and returns it.
 * Each data field becomes an element with a display flag and CDATA children for position, default
 * text, font size, family and style, and sometimes a rectangle and a maxLength. After the fields
 * come fixed caption literals and then the ruled lines. GetXmlConfigPdfUKDomestic appends every
 * fragment to a local StringBuilder in a fixed order and reads or stores no outside state, so
 * every call returns the same text and no call order is needed. Many coordinates share edges with
 * each other: boxes, captions and dividing lines meet at common x and y values, so moving one
 * value usually means checking its neighbours too.
 */
using System.Drawing;
using System.Linq;
using System.Text;

// This object, contains methods that provide the dimensions, coordinates, maxLenght, literals etc.
namespace PELVAVIO.Print.Utilities
{
    partial class LabelBuilder
    {
        /// <summary>
        /// Takes no input and reads no fields; the whole document comes from string literals.
        /// StringBuilder.Append adds no separator, so the result is one line with no line breaks,
        /// and its only whitespace is the tab characters inside the literals. The Append("") calls
        /// add nothing. Element order in the output is exactly the order of the Append calls, so a
        /// block moved in the code also moves in the XML.
        /// </summary>
        internal string GetXmlConfigPdfUKDomestic()
        {
            // A new builder is made on each call, so repeated or concurrent calls never share
            // partial output.
            StringBuilder sb = new StringBuilder();

            // The XML declaration must be the very first thing in the document, so nothing may be
            // appended before it. It names UTF-8, but the method returns a .NET string, so the
            // bytes actually written depend on how the caller later encodes that string.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // Opens the root label element, which stays open until the final append. Every block
            // added between here and there has to be a complete, balanced open/close pair, or the
            // whole string stops being well-formed XML.
            sb.Append("	<label xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");
            sb.Append("		<!--- logo  -->");
            // The logo box runs from x 6 to 79 (6 + 73) and from y 6 to 48 (6 + 42). That keeps it
            // just left of the vertical divider at x 80, which spans y 5 to 50, and above the
            // first full-width horizontal line at y 50.
            sb.Append("		<logo display=\"Y\">");
            sb.Append("			<x><![CDATA[6]]></x>");
            sb.Append("			<y><![CDATA[6]]></y>");
            sb.Append("			<defaultValue><![CDATA[PELVAVIO]]></defaultValue>");
            sb.Append("			<width><![CDATA[73]]></width>");
            sb.Append("			<height><![CDATA[42]]></height>");
            sb.Append("		</logo>");
            // The text origin equals the rectangle origin (83, 6). The rectangle is 26 wide, so it
            // ends at x 109, exactly where the transportDisplay rectangle starts. It is 14 high,
            // so it ends at y 20, one unit above the hazardous box at y 21. Together these boxes
            // form a strip to the right of the logo divider at x 80.
            sb.Append("		<marketDisplay display=\"Y\">");
            sb.Append("			<x><![CDATA[83]]></x>");
            sb.Append("			<y><![CDATA[6]]></y>");
            sb.Append("");
            sb.Append("			<!--- Only if needed -->");
            // An empty CDATA section yields an empty element value. Almost every data block below
            // repeats this empty defaultValue.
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
            // Only eight blocks in the whole layout give maxLength a number. SenderName,
            // SenderAddressLine1, SenderAddressLine2, DeliveryName and DeliveryAddressLine1 to 3
            // each have 22, and specialInstructions has 60. Every other field leaves it empty, as
            // this one does.
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</marketDisplay>");
            sb.Append("");
            // The rectangle spans x 109 to 154 (109 + 45). It has the same top (y 6) and height
            // (14) as marketDisplay, so the two boxes share their top and bottom edges and sit
            // side by side with no gap.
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
            // The rectangle runs from x 83 to 183 (83 + 100) and from y 21 to 35 (21 + 14). It
            // lies directly under the market and transport strip and reaches past the transport
            // box's right edge at 154.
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
            // Starts at y 35, the exact y where the hazardous rectangle ends (21 + 14). It has no
            // rectangle elements, so this field is only text placed at (83, 35).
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
            // With sortSplitText, this field has the largest font in the layout (35). Its
            // rectangle covers x 207 to 242 and y 5 to 50. The top lies on the outer border at y
            // 5, and the bottom meets the full-width divider at y 50.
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
            // Repeats freeCirculationDisplay's rectangle values exactly and uses the same text y
            // of 9. Only the text x differs (249 against 212). Changing the rectangle in one block
            // without the other makes the two boxes diverge.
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
            // Placed at (9, 58), under the "Con No" caption at (9, 52) and below the divider at y
            // 50. Its font size of 18 is the largest in the left column.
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
            // pieceNumber and weightDisplay share y 87 and sit 10 below their captions "Piece" and
            // "Weight" at y 77. Each caption's x matches its value's x (9 and 69), so changing one
            // x without the other breaks that alignment.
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
            // The rectangle covers x 69 to 139 (69 + 70) and y 87 to 102 (87 + 15). That ends it 3
            // above the full-width divider at y 105 and 6 left of the column divider at x 145.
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
            // The rectangle covers x 145 to 277 (145 + 132) and y 50 to 80. It fills the
            // right-column cell bounded by the column divider at x 145, the outer right border at
            // 277 and the divider at y 50. The text is offset 4 in x and 12 in y from the
            // rectangle corner, which leaves room above it for the white "Service" caption at
            // (149, 52).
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
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</product>");
            sb.Append("");
            // The rectangle covers x 145 to 277 and y 80 to 105. It starts where the product box
            // ends (50 + 30 = 80) and ends on the full-width divider at y 105 (80 + 25). Its
            // "Option" caption at (149, 80) is also white.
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
            // Sits at (174, 112), on the same row as the "Origin" caption at x 149. It lies in the
            // band between the dividers at y 105 and 135.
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
            // Placed 10 below its "Pickup Date" caption (219, 112 to 219, 122). It uses Regular
            // style, while the other small data values nearby are Bold.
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
            // Sits at (9, 115), under the "Customer Reference" caption at (9, 107).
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
            // accountNumber (69, 125) and the later accountCountry (130, 125) share a row with the
            // "S/R Account No" caption at (9, 125). The caption and both values must keep the same
            // y to stay on one line.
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
            // The sender name and two address lines are stacked at x 14, 10 apart in y (147, 157,
            // 167), with town/postcode at 177. All are 8pt, under the "Sender" caption at (9, 137)
            // and the divider at y 135. Only the name is Bold.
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
            // Unlike the three lines above it, this combined town/postcode line has no maxLength
            // value.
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
            // Placed at (130, 137), level with the "Sender" caption rather than with the address
            // lines. This puts it at the right of the left column, before the divider at x 145.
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
            // The delivery block is the sender block shifted 62 down: the caption goes from 137 to
            // 199, the name from 147 to 209 and the country from 137 to 199. Because it has an
            // extra third address line, 177 + 62 = 239 is taken by DeliveryAddressLine3, and
            // town/postcode moves one step lower to 249. The block starts below the dotted divider
            // at y 197.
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
            // The rectangle covers x 57 to 145 (57 + 88) and y 259 to 288 (259 + 29). It is
            // bounded by the left-column line at y 259, the full-width line at y 288 and the
            // column divider at x 145. The two-row caption "PostCode /" and "Cluster code" sits to
            // its left at x 9.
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
            // The four transitDepots slots all use x 187 and step 20 down (137, 157, 177, 197) to
            // fit 24pt text. They sit beside the "Routing" caption at (149, 137). The index is
            // part of each element name, so each slot is its own complete block.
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
            // Sits at (174, 237), just above the dotted divider at y 238 that crosses the right
            // column. The "Sort" caption at (149, 240) is 3 lower, so the caption and the value
            // are not on exactly the same y.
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
            // Placed at (177, 258), just below the dotted line at y 257. To its left at x 149 are
            // the two stacked captions "Dest" (260) and "Depot" (270).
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
            // Placed at (8, 300), 12 below its caption at (8, 288). That caption rests on the
            // full-width line at y 288, and the outer bottom border is at y 310. The maxLength of
            // 60 is the largest limit anywhere in the layout.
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
            // This is the only data block with no x, y or font elements, just a default value and
            // a rectangle. The rectangle covers x 27 to 257 (27 + 230) and y 317 to 397 (317 +
            // 80). That places it wholly below the outer border's bottom at y 310 and above the
            // extra line at y 407.
            sb.Append("		<barcode display=\"Y\">");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<rectangleX><![CDATA[27]]></rectangleX>");
            sb.Append("			<rectangleY><![CDATA[317]]></rectangleY>");
            sb.Append("			<rectangleWidth><![CDATA[230]]></rectangleWidth>");
            sb.Append("			<rectangleHeight><![CDATA[80]]></rectangleHeight>");
            sb.Append("		</barcode>");
            sb.Append("");
            // Placed at (5, 410), just under the line at y 407. Its 7pt Italic is the smallest and
            // only italic font among the data fields. Apart from the logo, this is the only data
            // block whose defaultValue is not empty.
            sb.Append("		<infToolBox display=\"Y\">");
            sb.Append("			<x><![CDATA[5]]></x>");
            sb.Append("			<y><![CDATA[410]]></y>");
            sb.Append("			<defaultValue><![CDATA[Tool Box version. Text will be defined by Alex and Speed team]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[7]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Italic]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</infToolBox>");
            sb.Append("");
            sb.Append("		<!--- ======================================= -->");
            sb.Append("		<!--- Data no displayed in the official label -->");
            // Six blocks in this group are display="N": SenderProvince, DeliveryProvince,
            // microzone, cashAmount, bulkShipment and legalComments. If one is switched to "Y",
            // check its position first. DeliveryProvince and cashAmount share (80, 157), and
            // microzone's text origin is the same as clusterCode's.
            sb.Append("		<SenderProvince display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[147]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Comics Sand MS]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</SenderProvince>");
            sb.Append("		<DeliveryProvince display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[157]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</DeliveryProvince>");
            // Although it comes after the hidden-data marker, this block is display="Y". It sits
            // on the account row at (130, 125), level with accountNumber and the "S/R Account No"
            // caption.
            sb.Append("		<accountCountry display=\"Y\">");
            sb.Append("			<x><![CDATA[130]]></x>");
            sb.Append("			<y><![CDATA[125]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Arial]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</accountCountry>");
            // microzone's rectangle covers x 57 to 117 (57 + 60), and bulkShipment's covers x 117
            // to 145 (117 + 28). Both use y 259 and height 29, so side by side they fill exactly
            // the 57 to 145 span that clusterCode's single rectangle covers.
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
            sb.Append("		<cashAmount display=\"N\">");
            sb.Append("			<x><![CDATA[80]]></x>");
            sb.Append("			<y><![CDATA[157]]></y>");
            sb.Append("			<defaultValue><![CDATA[]]></defaultValue>");
            sb.Append("			<fontSize><![CDATA[8]]></fontSize>");
            sb.Append("			<fontFamilyName><![CDATA[Comic Sans MS]]></fontFamilyName>");
            sb.Append("			<fontStyle><![CDATA[Bold]]></fontStyle>");
            sb.Append("			<maxLength><![CDATA[]]></maxLength>");
            sb.Append("		</cashAmount>");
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
            // Holds 18 fixed captions. Each has text, color, position and font, and none has a
            // rectangle or maxLength. All are 8pt Regular except "Special instructions:" at 7pt.
            // Sixteen are Black; "Service" and "Option" are White.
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
            // The white caption at (149, 52) falls inside the product rectangle (x 145 to 277, y
            // 50 to 80). The one at (149, 80) falls on the top edge of the options rectangle (y 80
            // to 105).
            sb.Append("			<literal display=\"Y\">");
            sb.Append("				<text><![CDATA[Service]]></text>");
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
            // "PostCode /" at y 262 and "Cluster code" at y 272 stack 10 apart, forming one
            // two-line caption at x 9, left of the clusterCode box that starts at x 57.
            sb.Append("			<literal display=\"Y\">");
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
            // Its y of 137 matches the first transitDepots slot, so this caption sits level with
            // the top routing value.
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
            // "Dest" at 260 and "Depot" at 270 stack as a two-line caption. Their x of 149 is just
            // inside the column divider at 145.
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
            // Its y of 288 is the same as the full-width solid line drawn at 288, and its x of 8
            // matches the specialInstructions value below it.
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
            // Lists 16 lines: ten horizontal inner lines, two vertical inner dividers and four
            // lines forming the outer rectangle. Every line has either equal y values (horizontal)
            // or equal x values (vertical). The full-width inner lines run from x 5 to 277,
            // matching the outer vertical borders.
            sb.Append("		<lines display=\"Y\">");
            sb.Append("		<!--- 1horiz  -->");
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
            // At y 135 the row is split at the column divider x 145. This left part is solid and 2
            // wide; the next line continues it from 145 to 277, dotted and 1 wide.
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
            // A dotted line across the left column at y 197. The delivery caption and country
            // (199) start just below it.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Dot]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[197]]></y1>");
            sb.Append("				<x2><![CDATA[145]]></x2>");
            sb.Append("				<y2><![CDATA[197]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 6horiz  -->");
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Dot]]></DashStyle>");
            sb.Append("				<x1><![CDATA[145]]></x1>");
            sb.Append("				<y1><![CDATA[238]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[238]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 7horiz  -->");
            // This solid left-column line is at y 259, while the dotted right-column line below is
            // at y 257. The left and right rows are therefore 2 apart rather than level, which
            // matches clusterCode's rectangle top (259) and the DDdepotCodeDDdueDayOfMonth value
            // (258).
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
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[288]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[288]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 10horiz  -->");
            // At y 407 this line lies outside the outer rectangle, whose bottom is at 310. It
            // separates the barcode area (ending at 397) from the infToolBox text at 410.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[1]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[407]]></y1>");
            sb.Append("				<x2><![CDATA[277]]></x2>");
            sb.Append("				<y2><![CDATA[407]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 1vert  -->");
            // The vertical line at x 80 from y 5 to 50 separates the logo, which ends at x 79,
            // from the market box, which starts at x 83.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[80]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[80]]></x2>");
            sb.Append("				<y2><![CDATA[50]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2vert  -->");
            // The main column split at x 145 runs from y 50 to 288. The product, options and
            // clusterCode rectangles all use 145 as an edge, so moving this line means moving them
            // as well.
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
            // The outer horizontal borders run from x 4 to 278, one unit past the vertical borders
            // at x 5 and 277 on each side. The rectangle spans y 5 to 310, so the barcode and the
            // lines below it fall outside it.
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[4]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[278]]></x2>");
            sb.Append("				<y2><![CDATA[5]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2horiz  -->");
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[4]]></x1>");
            sb.Append("				<y1><![CDATA[310]]></y1>");
            sb.Append("				<x2><![CDATA[278]]></x2>");
            sb.Append("				<y2><![CDATA[310]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 1vert  -->");
            sb.Append("			<line display=\"Y\">");
            sb.Append("				<width><![CDATA[2]]></width>");
            sb.Append("				<DashStyle><![CDATA[Solid]]></DashStyle>");
            sb.Append("				<x1><![CDATA[5]]></x1>");
            sb.Append("				<y1><![CDATA[5]]></y1>");
            sb.Append("				<x2><![CDATA[5]]></x2>");
            sb.Append("				<y2><![CDATA[310]]></y2>");
            sb.Append("			</line>");
            sb.Append("			<!--- 2vert  -->");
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
            // The closing root tag must stay the last append. Anything added after it would make
            // the string invalid XML.
            sb.Append("</label>");

            // StringBuilder.ToString produces the finished string once all fragments are in place.
            string sConvXml = sb.ToString();
            return sConvXml;
        }

    }
}
