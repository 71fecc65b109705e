/*
 * Builds a fixed XML document that lays out a printed shipping label as a series of EPL printer
 * commands, and returns it as one string. Each EplInstruction element carries a display flag, a
 * type (EplInstruction, Literal, Variable or Line), a Name and one EPL command in CDATA. Literal
 * commands carry their own quoted text. Variable commands stop after a trailing comma, leaving the
 * data field open. The method takes no input and touches no fields of the partial class, so every
 * call returns the same text. Element order is the order the commands appear: setup first, text
 * and lines next, the print command last.
 */
using System.Xml.Serialization;
using System.Text;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {
        /// <summary>
        /// Returns the label layout as XML text. Nothing is parsed or validated here, so a typo in
        /// any fragment only shows up when the string is read or sent to the printer.
        /// </summary>
        internal string GetXmlConfigEplUKDomestic()
        {
            // Holds the finished text; assigned once from the builder just before returning.
            string parametrizationEplString;

            // Every fragment is appended with no line breaks. The result is one long line, and the
            // leading spaces in each fragment stay as whitespace between elements.
            StringBuilder string_Parametrization_EPL_UK = new StringBuilder();

            // The XML declaration must be the very first text in the document, so this append has
            // to stay first.
            string_Parametrization_EPL_UK.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            // Declares the xsi namespace on the root element; every instruction below sits inside
            // its Lines child.
            string_Parametrization_EPL_UK.Append("<DocumentFormat xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");
            string_Parametrization_EPL_UK.Append("  <Lines>");
            // In EPL, q sets the label width in dots, so q800 gives a printable width of 0 to 799.
            // That is why the full-width lines below run 799 dots from x 0. N clears the image
            // buffer. It must come before any drawing, or leftovers from the previous label would
            // print too.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl1\"><![CDATA[q800]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl2\"><![CDATA[N]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("");
            string_Parametrization_EPL_UK.Append("    <!--- With Logo stored in printer -->");
            // The stored-graphic variant is kept only inside an XML comment, so the printer
            // receives the text logo on the next line instead.
            string_Parametrization_EPL_UK.Append("    <!--- <EplInstruction display=\"Y\" type=\"Literal\" Name=\"Logo\"><![CDATA[GG0010,0035,\"tntlogo\"]]></EplInstruction> -->");
            string_Parametrization_EPL_UK.Append("    <!--- Without logo stored in printer display PELVAVIO literal -->");
            // EPL text fields read x, y, rotation, font, horizontal multiplier, vertical
            // multiplier, N or R for normal or reverse, then the quoted data. Here the word is
            // drawn at x 50, y 60 in font 3, four times wide and tall.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"Logo\"><![CDATA[A0050,0060,0,3,4,4,N,\"PELVAVIO\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("");
            // These header variables sit on the right of the top band, past the vertical rule at x
            // 230. Only their positions and styles are fixed here; the data after the final comma
            // is left open.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"marketDisplay\"><![CDATA[A0240,0010,0,4,2,2,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transportDisplay\"><![CDATA[A0340,0010,0,4,2,2,N,]]></EplInstruction>");
            // R prints this field reversed, white on black, unlike its N neighbours.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"HAZARDOUS\"><![CDATA[A0240,0060,0,4,2,2,R,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"xrayDisplay\"><![CDATA[A0240,0115,0,4,2,2,N,]]></EplInstruction>");
            // Font 5 with multipliers 2 and 3 gives the largest header text; this field is also
            // reversed.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"freeCirculationDisplay\"><![CDATA[A0620,0010,0,5,2,3,R,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"sortSplitText\"><![CDATA[A0710,0010,0,5,2,3,N,]]></EplInstruction>");
            // Captions use font 1 at multiplier 1 and sit a little above and left of their values.
            // For example, Con No is at x 16, y 180 and its value at x 20, y 200.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit1\"><![CDATA[A0016,0180,0,1,1,1,N,\"Con No\"]]></EplInstruction>");
            // The value is drawn in font 4 at double width and height, 20 dots down from its
            // caption.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"consignmentNumber\"><![CDATA[A0020,0200,0,4,2,2,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit2\"><![CDATA[A0016,0260,0,1,1,1,N,\"Piece\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"pieceNumber\"><![CDATA[A0020,0280,0,1,2,2,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit3\"><![CDATA[A0210,0260,0,1,1,1,N,\"Weight\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <!--- weightDisplay needs printed in reverse when renderInstrucions = highlighted (above 25 kg). Then \"R\" will be changed by \"N\" as appropiate -->");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"weightDisplay\"><![CDATA[A0210,0280,0,1,2,2,R,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit4\"><![CDATA[A0435,0180,0,1,1,1,N,\"Service\"]]></EplInstruction>");
            // Only this field and specialInstructions carry a non-empty maxLength, 25 and 60.
            // Every other variable leaves it empty or omits it.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"25\" type=\"Variable\" Name=\"product\"><![CDATA[A0440,0200,0,3,1,2,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit5\"><![CDATA[A0435,0250,0,1,1,1,N,\"Option\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"options\"><![CDATA[A0440,0270,0,2,2,2,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit6\"><![CDATA[A0435,0331,0,1,1,1,N,\"Origin\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"originDepot\"><![CDATA[A0515,0335,0,4,2,2,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit7\"><![CDATA[A0650,0331,0,1,1,1,N,\"Pickup Date\"]]></EplInstruction>");
            // The pickup date is printed at normal size in font 2, 20 dots under its caption at y
            // 331.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"collectionDate\"><![CDATA[A0650,0351,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit8\"><![CDATA[A0016,0331,0,1,1,1,N,\"Customer Reference\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"pieceReference\"><![CDATA[A0020,0355,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit9\"><![CDATA[A0016,0390,0,1,1,1,N,\"S/R Account No\"]]></EplInstruction>");
            // The account number and accountCountry share y 385 and are placed side by side at x
            // 180 and x 395.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"accountNumber\"><![CDATA[A0180,0385,0,3,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"accountCountry\"><![CDATA[A0395,0385,0,3,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit10\"><![CDATA[A0016,0427,0,1,1,1,N,\"Sender\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderName\"><![CDATA[A0016,0452,0,3,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderAddressLine1\"><![CDATA[A0016,0487,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderAddressLine2\"><![CDATA[A0016,0517,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <!--- Sender Town and Sender postcode will be joined -->");
            // Address lines step down 30 dots each: 487, 517, then 547 for this combined town and
            // postcode line.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderTownSenderPostcode\"><![CDATA[A0016,0547,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderCountry\"><![CDATA[A0395,0427,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit11\"><![CDATA[A0016,0592,0,1,1,1,N,\"Receiver\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryName\"><![CDATA[A0016,0617,0,3,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine1\"><![CDATA[A0016,0652,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine2\"><![CDATA[A0016,0682,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine3\"><![CDATA[A0016,0712,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <!--- Delivery Town and Delivery postcode will be joined -->");
            // The receiver block repeats the sender layout 165 dots lower, e.g. y 452 becomes 617,
            // with one extra address line at 712.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryTownDeliveryPostcode\"><![CDATA[A0016,0742,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryCountry\"><![CDATA[A0395,0592,0,2,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit12\"><![CDATA[A0016,0786,0,1,1,1,N,\"PostCode /\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit13\"><![CDATA[A0016,0806,0,1,1,1,N,\"Cluster code\"]]></EplInstruction>");
            // The code is drawn reversed in the large font 5 at x 165, to the right of the
            // two-line PostCode / Cluster code caption.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"clusterCode\"><![CDATA[A0165,0774,0,5,1,1,R,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit14\"><![CDATA[A0435,0400,0,1,1,1,N,\"Routing\"]]></EplInstruction>");
            // The four routing slots stack at y 400, 470, 540 and 610. That is 70 dots apart,
            // enough for font 4 at triple height.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots0\"><![CDATA[A0550,0400,0,4,2,3,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots1\"><![CDATA[A0550,0470,0,4,2,3,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots2\"><![CDATA[A0550,0540,0,4,2,3,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots3\"><![CDATA[A0550,0610,0,4,2,3,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit15\"><![CDATA[A0435,0707,0,1,1,1,N,\"Sort\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"sortLocationCode\"><![CDATA[A0520,0685,0,4,2,3,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit16\"><![CDATA[A0435,0775,0,1,1,1,N,\"Dest\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit17\"><![CDATA[A0435,0791,0,1,1,1,N,\"Depot\"]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <!--- Destination depot will be joined with dueDayOfMonth -->");
            // Font 4 at double width and triple height, at y 758, the same size as the routing and
            // sort values.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DDdepotCodeDDdueDayOfMonth\"><![CDATA[A0520,0758,0,4,2,3,N,]]></EplInstruction>");
            // The horizontal multiplier here is 1, like every other caption.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit18\"><![CDATA[A0016,0838,0,1,1,1,N,\"Special Instructions:\"]]></EplInstruction>");
            // Vertical multiplier 2 doubles the height, just below the caption at y 838.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"60\" type=\"Variable\" Name=\"specialInstructions\"><![CDATA[A0016,0853,0,2,1,2,N,]]></EplInstruction>");
            // EPL barcode commands read x, y, rotation, symbology, narrow bar width, wide bar
            // width, height in dots, and N for no human-readable line. The bars are 210 dots tall
            // from y 900, so they end at 1110, just above the next entry.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"barcode\"><![CDATA[B0110,0900,0,1,0003,0003,0210,N,]]></EplInstruction>");
            // This entry has the same Name, barcode, as the one above. It draws text in font 3 at
            // y 1115, under the bars, so the number can be read by eye.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"barcode\"><![CDATA[A200,1115,0,3,1,1,N,]]></EplInstruction>");
            // Sits at y 1155, just under the thin rule at y 1150 that closes the barcode area.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"infToolBox\"><![CDATA[A0050,1155,0,1,1,1,N,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("");
            string_Parametrization_EPL_UK.Append("    <!--- Variables not in official label but returned by Express Label -->");
            // These entries have display set to N. All but microzone carry an empty CDATA, so they
            // hold no drawing command.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"SenderProvince\"><![CDATA[]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryProvince\"><![CDATA[]]></EplInstruction>");
            // Although not displayed, microzone holds the same position and reversed font 5 style
            // as clusterCode at x 165, y 774.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"microzone\"><![CDATA[A0165,0774,0,5,1,1,R,]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"cashAmount\"><![CDATA[]]></EplInstruction>");
            // This fragment is indented with tabs, not spaces; that changes only the whitespace
            // between elements.
            string_Parametrization_EPL_UK.Append("\t\t<EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"bulkShipment\"><![CDATA[]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"legalComments\"><![CDATA[]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <!--- Lines -->");
            // EPL LO lines read x, y, horizontal length, vertical length, all in dots. This one is
            // a 4-dot-thick bar across the full 800-dot width at y 170, closing the header band.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line1\"><![CDATA[LO0000,0170,0799,0004]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line2\"><![CDATA[LO0000,0320,0799,0004]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line3\"><![CDATA[LO0000,0416,0425,0004]]></EplInstruction>");
            // The right-column dividers start at x 425 and run 400 dots. They are 1 dot thick,
            // against 4 for the main bands.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line4\"><![CDATA[LO0425,0390,0400,0001]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line5\"><![CDATA[LO0000,0579,0425,0001]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line6\"><![CDATA[LO0425,0677,0400,0001]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line7\"><![CDATA[LO0000,0762,0425,0004]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line8\"><![CDATA[LO0425,0750,0400,0001]]></EplInstruction>");
            // Rules at y 830 and 895 frame the special instructions row. The barcode then starts
            // at y 900, just below.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line9\"><![CDATA[LO0000,0830,0799,0004]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line10\"><![CDATA[LO0000,0895,0799,0004]]></EplInstruction>");
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line11\"><![CDATA[LO0000,1150,0799,0001]]></EplInstruction>");
            // A vertical rule 4 dots wide and 170 tall, from the top edge down to the header band
            // at y 170. It separates the text logo from the header variables.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line1v\"><![CDATA[LO0230,0000,0004,0170]]></EplInstruction>");
            // Runs 660 dots from y 170, so it ends at y 830 where line9 crosses the label. It
            // divides the body into left and right columns.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line2v\"><![CDATA[LO0425,0170,0004,0660]]></EplInstruction>");
            // LE draws by exclusive OR, inverting whatever is already in the buffer. The box
            // covers x 429 to 828 and y 174 to 319, the service and option cell. Because it comes
            // after that cell's text, the text shows white on black. Moving it above those fields
            // would still invert them, but any field drawn later would be inverted by its own draw
            // instead.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"lineEsp1\"><![CDATA[LE429,174,400,146]]></EplInstruction>");
            // P1 prints one copy of everything in the buffer, so it must stay the final
            // instruction. Anything placed after it would not be on this label.
            string_Parametrization_EPL_UK.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl3\"><![CDATA[P1]]></EplInstruction>");
            // Closes the Lines container and the root element opened at the start; the two appends
            // must stay in this order.
            string_Parametrization_EPL_UK.Append("  </Lines>");
            string_Parametrization_EPL_UK.Append("</DocumentFormat>");

            // The builder is turned into a string only once, after every fragment has been
            // appended.
            parametrizationEplString = string_Parametrization_EPL_UK.ToString();

            // Callers receive text; parsing the XML and filling the Variable fields is left to
            // them.
            return parametrizationEplString;
        }
    }
}
