/*
 * Builds a fixed XML document with a StringBuilder and returns it as a string; the document
 * describes a ZPL address label as an ordered list of zplInstruction elements. Each element
 * carries a type (plain ZPL command, line, logo, literal text or variable field), a name, a
 * display flag and its ZPL inside CDATA. The element order follows the order of the ZPL stream:
 * setup commands come first, then rules and boxes, fixed captions and variable fields, and finally
 * the print and end-of-format commands. Variable elements hold the ZPL only up to ^FD and keep ^FS
 * in their end attribute, which leaves the field value to be filled in between. The method takes
 * no input, touches no fields and yields the same text on every call.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using PELVAVIO.Shipping.BusinessObjects;
using System.Resources;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.Modularity;
using ZXing;
using ZXing.Common;
using System.Drawing;
using System.Printing;
using System.Windows.Media;
using System.Windows.Controls;
using Brushes = System.Windows.Media.Brushes;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Text;


namespace PELVAVIO.Print.Utilities
{
    /// <summary>
    /// This class contains all hard-coded labels the component can generate
    /// </summary>
    internal partial class LabelBuilder
    {

        /// <summary>
        /// This is the current configuration for GO address label when
        /// no GO configurations are found in user profile
        /// </summary>
        internal string GetXmlConfigZplAddressLabelDefault()
        {
            // Will contain the xml output. It's necessary the use of CDATA tag in nodes attributes.
            // Sending this instructions to the LL can case invalid characters in the variable attributes
            string xmlConfig;
            // Build the zpl
            StringBuilder stringBuilder = new StringBuilder();
            // The declaration and every element are appended with no newline characters, so the
            // returned string is one long line; the tabs at the start of the literals are
            // whitespace between elements and are not part of any CDATA.
            stringBuilder.Append(@"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>");
            // Root element; it stays open until the closing tag appended last, so every Append
            // between here and the end must keep the document well formed, or the whole string
            // fails to parse as XML.
            stringBuilder.Append(@"<DocumentFormat xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:schemaLocation=""http://www.w3.org/2001/XMLSchema"">");
            // All instructions are children of Lines and are read in document order, which mirrors
            // the order of the ZPL stream.
            stringBuilder.Append(@"  <Lines>");
            // ^XA opens a first, short format that holds only setup commands (encoding, mode,
            // print width, label home) and draws nothing; the ^XZ in zpl12 closes it.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl1""><![CDATA[^XA]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl2""><![CDATA[^CI27]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl3""><![CDATA[^CI0,154,220]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl4""><![CDATA[^SZ2]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl5""><![CDATA[^JMA]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl6""><![CDATA[^MCY]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl7""><![CDATA[^PMN]]></zplInstruction>");
            // ^PW791 sets the print width to 791 dots, which is where the full-width rules end:
            // each one starts at x 16 and is 775 wide, and 16 + 775 = 791.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl8""><![CDATA[^PW791~JSN]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl9""><![CDATA[^JZY]]></zplInstruction>");
            // ^LH0,0 puts the label home at the top-left corner, so every ^FO and ^FT coordinate
            // below is measured from the label edge with no offset.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl10""><![CDATA[^LH0,0]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl11""><![CDATA[^LRN]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl12""><![CDATA[^XZ]]></zplInstruction>");
            // A second ^XA opens the format that draws the label; the ^XZ in zpl19 closes it, and
            // all lines, literals and variables fall between the two.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl13""><![CDATA[^XA]]></zplInstruction>");
            // The encoding changes inside this format: ^CI27 here, ^CI0 in zpl15 before the
            // captions, then ^CI27 again in zpl17 before the variable fields, so the captions and
            // the field values print under different character sets.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl14""><![CDATA[^CI27]]></zplInstruction>");


            // Lines
            stringBuilder.Append(@"			<!--- lines -->");
            // ^GBw,h,t draws a box; with height 0 and thickness 4 it becomes a horizontal rule 775
            // dots long at y 183. The rules at 183, 327, 423, 572, 830, 895 and 1162 split the
            // label into the header, service, sender, delivery, instructions and barcode bands,
            // with weight 4 on the main bands and weight 1 on the thinner dividers.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin1""><![CDATA[^FO16,183^GB775,0,4^FS]]></zplInstruction><!--- 1h -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin2""><![CDATA[^FO16,327^GB775,0,4^FS]]></zplInstruction><!--- 2h -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin3""><![CDATA[^FO16,423^GB400,0,4^FS]]></zplInstruction><!--- 3h -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin3""><![CDATA[^FO414,424^GB400,0,1^FS]]></zplInstruction><!--- 4h -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin5""><![CDATA[^FO16,572^GB400,0,1^FS]]></zplInstruction><!--- 5h -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin9""><![CDATA[^FO16,830^GB775,0,4^FS]]></zplInstruction><!--- 9h -->");
            // The vertical divider at x 414 starts at y 184 and runs 646 dots down to 830, the y
            // of the 9h rule. It splits the middle of the label into a left column (reference,
            // sender, delivery) and a right column (service, origin, routing).
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin2v""><![CDATA[^FO414,184^GB0,646,4^FS]]></zplInstruction><!--- 2v -->");
            // A vertical rule at x 214 runs from y 24 down to 185 and separates the logo area from
            // the header text, which starts at x 232.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin1v""><![CDATA[^FO214,24^GB0,161,4^FS]]></zplInstruction><!--- 1v -->");
            // When the thickness exceeds the height, ^GB draws a solid block: 375 wide and 145
            // thick, covering x 417–792 and y 184–329. The Service and Option captions and the
            // product and options fields inside it use ^FR, which reverses the field against what
            // lies beneath, so they appear light on this dark block.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""linEsp3""><![CDATA[^FO417,184^GB375,0,145^FS]]></zplInstruction><!--- product box -->");
            // The same solid-block form gives a 300 by 310 block covering x 460–760 and y 470–780.
            // The large P caption (lit22, 290-dot font, baseline 737) prints inside it with ^FR,
            // so it shows reversed.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""linEsp4""><![CDATA[^FO460,470^GB300,0,310^FS]]></zplInstruction><!--- P box -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin10""><![CDATA[^FO16,895^GB775,0,4^FS]]></zplInstruction><!--- 10h -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""line"" end="""" name=""lin11""><![CDATA[^FO16,1162^GB775,0,1^FS]]></zplInstruction><!--- 11h -->");

            // Encoding in force for the fixed captions that follow.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl15""><![CDATA[^CI0]]></zplInstruction>");

            // Logo
            stringBuilder.Append(@"			<!--- <zplInstruction display=""Y"" type=""logo"" end="""" name=""logo""><![CDATA[~DGR:SSGFX000.GRF,1750,25,:Z64:eJyNlV1uHSEMhUHzwCNLYCksjbkr6JIyVRcSlkDUh04linv8A5mJbqJE0ZjwOTYYfHDORdod/0QS4/JQ6wo1s1Us0SE2EJFZcU1E3SKQxEpmszkgAkkstojlYTQWD06bgMNG6qCDoak4+LQ6ILNDUwmIAnbOebGymO45W6ZzY4tdBQEZXhFZ+Y+ErGwzL6sQLwBAFtA8x08MeKmOw8mSEa6qo0y40mUCXoGdvYAqBVVQupYa3ptsP1HQeg2tfelOJwLpRBpJK9ztdDb6MbT0uauDi0PB6wSnHAVA5+I8UOCEPTzopaH8WAqiyQEB5JMBVQO5CUCFEja5G8BogXoFbgGULbFfoUPBkesCxAGYCSiHgPQBlHeA38cduCAnDfCTPxhjj/mgCdwd1Cv49QREBm8AY4H9BuJT8Pc7oF3An3+fgN/0HXDN8fYZaHTbx3EHz0qCa3ABl+q2/AXIq+wLHAmnzwcloODMvwZ8GVrkc1WAW9IElAWOj6AmdCtfOAa4L/gqaKltcncNxM7A86VW0BjgUkdpFE+vp/bJy6l9shpnddRsnGDqNkGarbZJc0aKs2vFAZ2o/T3bOVufo529yl6fArCUwS3JaO9aoqDLhIlME4fAn3LRq0jVq/wdXNcqAlZE9ljIdi6piaNIn2pimZo4xTLZRDI1vevuMMfuTKGHOZzmcE5tP03Kp7bLe5FtUEzsyV4F+V8t5Ho/9JnwNgj2oARLYfs0zdakap3Tl8d5fapcEPsfYAUjKA==:4FF6]]></zplInstruction> -->");
            stringBuilder.Append(@"			<!--- <zplInstruction display=""Y"" type=""zplInstruction"" end=""^FS"" name=""zpl16""><![CDATA[^FO17,66 ^XGR:SSGFX000.GRF,1,1^FS]]></zplInstruction> -->");
            stringBuilder.Append(@"			<!--- <zplInstruction display=""Y"" type=""zplInstruction"" end=""^FS"" name=""zpl21""><![CDATA[^IDR:SSGFX000.GRF^FS]]></zplInstruction> -->");
            stringBuilder.Append(@"			<!--- <zplInstruction display=""Y"" type=""logo"" end="""" name=""logo""><![CDATA[^FT50,130^A0N,80,82^FDTNT^FS]]></zplInstruction> -->");
            stringBuilder.Append(@"         <!--- LOGO is a special element.Toolbox send the image to dll, the dll resize the image(width and height properties) and render it on coordenates x and y -->");
            stringBuilder.Append(@"         <!--- if image sent by Toolbox not found display the alternative property(PELVAVIO text usually | ^FT50,130^A0N,80,82^FDTNT^FS |) -->");
            // In the logo element, width and height give the target size in dots (220 by 115) and
            // x, y give its position (0, 40). This Append ends with a space because the next one
            // adds the alternative attribute to the same start tag; without it the two attributes
            // would run together and the XML would be invalid.
            stringBuilder.Append(@"         <zplInstruction display=""Y"" type =""logo"" end ="""" name =""logo"" width =""220"" height =""115"" x =""0"" y =""40"" ");
            // The alternative attribute holds a complete ZPL text field (^FT position, ^A0 font,
            // ^FD data, ^FS) that serves as the fallback named in the XML note above.
            stringBuilder.Append("alternative =\"^FT50,130^A0N,80,82^FDTNT^FS\" >");
            // The logo element's CDATA is left empty; opening and closing it in two Appends still
            // yields a valid empty section.
            stringBuilder.Append("<![CDATA[");
            stringBuilder.Append("]]></zplInstruction>");
            stringBuilder.Append(@"         <!---Delete the logo -->");
            // ^IDR: removes the named graphic from the printer's R: storage; it follows the logo
            // element in the stream.
            stringBuilder.Append(@"         <zplInstruction display = ""Y"" type = ""zplInstruction"" end = """" name = ""zpl21""><![CDATA[^IDR:TNTZPLIM.GRF^FS]]></zplInstruction>");
            // Text
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit1""><![CDATA[^FT24,207^A0N,17,19^FDCon No.^FS]]></zplInstruction>");
            // Captions use ^FT, whose y is the text baseline, with font 0 at 17 dots high. Each
            // one sits just under the rule above it: for example, Con No. is at 207 under the rule
            // at 183, and Customer Reference is at 350 under the rule at 327.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit2""><![CDATA[^FT24,286^A0N,17,19^FDPiece^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit3""><![CDATA[^FT24,350^A0N,17,19^FDCustomer Reference^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit4""><![CDATA[^FT24,414^A0N,17,19^FDS/R Account No.^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit5""><![CDATA[^FT24,447^A0N,17,19^FDSender^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit6""><![CDATA[^FT24,593^A0N,17,19^FDDelivery^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit9""><![CDATA[^FT240,286^A0N,17,19^FDWeight^FS]]></zplInstruction>");
            // Service and Option add ^FR and a wider font (23) because they print inside the solid
            // product block, where plain black text would not show.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit10""><![CDATA[^FT424,207^A0N,17,23^FR^FDService^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit11""><![CDATA[^FT424,275^A0N,17,23^FR^FDOption^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit12""><![CDATA[^FT424,347^A0N,17,19^FDOrigin^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit17""><![CDATA[^FT635,347^A0N,17,19^FDPickup Date^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit18""><![CDATA[^FT24,861^A0N,17,19^FDSpecial Instructions:^FS]]></zplInstruction>");
            // The header title and subtitle start at x 232, right of the vertical rule at 214, in
            // a 39-dot font, and they fill the band above the first rule at 183.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit19""><![CDATA[^FT232,74^A0N,39,54^FDTNT Address Label^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit20""><![CDATA[^FT232,124^A0N,39,40^FD* Replace with routing label *^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit21""><![CDATA[^FT424,447^A0N,17,19^FDRouting^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""literal"" end="""" name=""lit22""><![CDATA[^FT535,737^A0N,290,290^FR^FDP^FS]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end="""" name=""zpl17""><![CDATA[^CI27]]></zplInstruction>");
            // In each variable field, the CDATA ends with ^FD and end holds ^FS, so a value placed
            // between the two completes the field. Product is the only field with a maxLength, set
            // to 17; the others leave it empty. Product and options keep ^FR because they lie
            // inside the solid block from linEsp3.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength=""17"" type=""variable"" end=""^FS"" name=""product""><![CDATA[^FT424,240^A0N,34,39^FR^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""options""><![CDATA[^FT424,317^A0N,34,39^FR^FD]]></zplInstruction>");
            // The origin depot uses the largest field font in this band (56 by 64) at x 480. The
            // collection date sits at x 640, beneath the Pickup Date caption at 635.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""originDepot""><![CDATA[^FT480,388^A0N,56,64^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""collectionDate""><![CDATA[^FT640,375^A0N,23,28^FD]]></zplInstruction>");
            // The consignment number prints at baseline 248 in a 45-dot font, beneath the Con No.
            // caption at 207. The piece number and the weight share baseline 317, beneath their
            // captions at 286.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""consignmentNumber""><![CDATA[^FT32,248^A0N,45,57^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""pieceNumber""><![CDATA[^FT32,317^A0N,28,32^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<!--- weightDisplay needs printed in reverse when renderInstrucions = highlighted (above 25 kg). -->");
            stringBuilder.Append(@"			<!--- rectangle will be painted when renderDisplay = ""highlighted"" -->");
            // Two elements share the name weightDisplay. This one draws a solid 130 by 32 block at
            // 238,290 (y 290–322), and the next one prints the weight with ^FR at baseline 317
            // inside it, so when both are emitted the weight shows reversed. This element's end is
            // empty because its ^FS is already in the CDATA.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end="""" name=""weightDisplay""><![CDATA[^FO238,290^GB130,0,32^FS]]></zplInstruction><!--- rectangle -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""weightDisplay""><![CDATA[^FT240,317^A0N,28,32^FR^FD]]></zplInstruction><!--- data -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""pieceReference""><![CDATA[^FT24,373^A0N,25,23^FD]]></zplInstruction>");
            // The account number and account country share baseline 417, at x 184 and 380, on the
            // same row as the S/R Account No. caption at 414.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""accountNumber""><![CDATA[^FT184,417^A0N,25,27^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""accountCountry""><![CDATA[^FT380,417^A0N,25,27^FD]]></zplInstruction>");
            // Sender rows step down 30 dots (477, 507, 537, 567) in a 25-dot font, all between the
            // rules at 423 and 572. The sender country goes at x 380, on the row of the Sender
            // caption.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""SenderName""><![CDATA[^FT40,477^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""SenderAddressLine1""><![CDATA[^FT40,507^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""SenderAddressLine2""><![CDATA[^FT40,537^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<!--- Sender Town and Sender postcode will be joined -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""SenderTownSenderPostcode""><![CDATA[^FT40,567^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""SenderCountry""><![CDATA[^FT380,451^A0N,25,20^FD]]></zplInstruction>");
            // Delivery rows follow the same 30-dot step from 623 to 743, between the thin rule at
            // 572 and the rule at 830. The delivery country sits at x 380, y 598, beside the
            // Delivery caption at 593.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryName""><![CDATA[^FT40,623^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryAddressLine1""><![CDATA[^FT40,653^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryAddressLine2""><![CDATA[^FT40,683^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryAddressLine3""><![CDATA[^FT40,713^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<!--- Delivery Town and Delivery postcode will be joined -->");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryTownDeliveryPostcode""><![CDATA[^FT40,743^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryCountry""><![CDATA[^FT380,598^A0N,25,20^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<!--- Destination depot will be joined with dueDayOfMonth -->");
            // Both barcode elements share one name so the same value feeds the Code 39 bars (^B3,
            // 220 dots high, text line off) and the readable copy printed beneath at y 1147. The
            // data follows ^FD directly with no prefix.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""barcode""><![CDATA[^FO130,905^BY3^B3N,N,220,N,N^FD]]></zplInstruction>");
            // The bars run from y 905 down to 1125 (905 + 220), so this baseline at 1147 keeps the
            // text beneath the bars and above the thin rule at 1162.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""barcode""><![CDATA[^FT320,1147^A0N,23,32^FD]]></zplInstruction>");
            // The special instructions value, at baseline 891, sits between its caption at 861 and
            // the rule at 895.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""specialInstructions""><![CDATA[^FT24,891^A0N,25,20^FD]]></zplInstruction>");
            // infToolBox is the only field placed below the last rule at 1162, at baseline 1179,
            // and it uses the small caption font.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" maxLength="""" type=""variable"" end=""^FS"" name=""infToolBox""><![CDATA[^FT64,1179^A0N,17,19^FD]]></zplInstruction>");
            stringBuilder.Append(@"			<!--- Variables not in official label but returned by Express Label -->");
            // These two elements have display N and an empty CDATA, so they add no ZPL of their
            // own; they only declare the names in the template.
            stringBuilder.Append(@"			<zplInstruction display=""N"" maxLength="""" type=""variable"" end=""^FS"" name=""SenderProvince""><![CDATA[]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""N"" maxLength="""" type=""variable"" end=""^FS"" name=""DeliveryProvince""><![CDATA[]]></zplInstruction>");

            stringBuilder.Append(@"");
            // ^PQ1,0,1,Y prints one label with one replicate; the final Y overrides the pause
            // count.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end=""^FS"" name=""zpl18""><![CDATA[^PQ1,0,1,Y]]></zplInstruction>");
            // Closes the label format opened by zpl13. The two instructions after it form one more
            // format, an ^XA followed directly by ^XZ with nothing inside.
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end=""^FS"" name=""zpl19""><![CDATA[^XZ]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end=""^FS"" name=""zpl20""><![CDATA[^XA]]></zplInstruction>");
            stringBuilder.Append(@"			<zplInstruction display=""Y"" type=""zplInstruction"" end=""^FS"" name=""zpl22""><![CDATA[^XZ]]></zplInstruction>");
            // Lines and then DocumentFormat must be closed last; anything appended after this
            // would fall outside the root element and make the XML invalid.
            stringBuilder.Append(@"  </Lines>");
            stringBuilder.Append(@"</DocumentFormat>");
            /* Assign generated xml */
            xmlConfig = stringBuilder.ToString();


            // Return config
            return xmlConfig;
        }
    }
}
