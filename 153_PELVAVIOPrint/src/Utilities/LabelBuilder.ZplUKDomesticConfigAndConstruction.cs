/*
 * Builds, as one string, the XML layout for a ZPL shipping label, and sets up the builder's
 * services and logging. GetXmlConfigZplUKDomestic appends a DocumentFormat root whose Lines hold
 * ordered zplInstruction elements: printer setup, ruled lines and filled boxes, a logo
 * placeholder, fixed captions, variable fields left open at ^FD, unprinted variables and a closing
 * footer. Order matters because ZPL commands take effect in sequence, such as the character set
 * switches and the ^XA/^XZ format bounds. The constructor stores the Unity container before
 * resolving services through TryResolve, which turns any resolution failure into null.
 * LogPerformance writes only when a logger was resolved and the message is non-empty.
 */
using System;
using System.Linq;
using System.Text;

using PriraVik.Client.Infrastructure;

using PELVAVIO.Print.Templates;
using Unity;
using System.IO;
using System.Xml.XPath;


using Microsoft.Practices.Prism.Events;

using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {


        /// <summary>
        /// File ZPL_Label_RouteID 41 CC.docx
        /// </summary>
        internal string GetXmlConfigZplUKDomestic()
        {
            string xmlConfigFile = null;

            System.Text.StringBuilder strbTemp = new System.Text.StringBuilder();

            // The declaration and root come first. Each later Append adds a fragment with no line
            // break, so the result is one line of XML, and the tab characters inside the literals
            // are only whitespace between elements.
            strbTemp.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            strbTemp.Append("<DocumentFormat xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");
            strbTemp.Append("	<Lines>");

            ///////////////////////////////////////
            ////  1     INSTRUCTIONS   PART 1 //////	
            ///////////////////////////////////////

            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl1\"><![CDATA[^XA]]></zplInstruction>");
            // ^CI selects the character set. Here it applies to the setup format. The set changes
            // again to ^CI0 before the fixed captions and back to ^CI27 before the variable
            // fields.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl2\"><![CDATA[^CI27]]></zplInstruction>");
            // The two extra ^CI parameters remap one character position to another within set 0.
            // The pair is kept as given.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl3\"><![CDATA[^CI0,154,220]]></zplInstruction>");
            // ^SZ2 selects ZPL II, ^JMA full dot resolution, ^MCY clears the bitmap after each
            // label, ^PMN turns mirroring off, ^PW791 sets a print width of 791 dots, ^JZY
            // reprints after an error, ^LH0,0 puts the label home at the top-left and ^LRN turns
            // off reversal of the whole label.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl4\"><![CDATA[^SZ2]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl5\"><![CDATA[^JMA]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl6\"><![CDATA[^MCY]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl7\"><![CDATA[^PMN]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl8\"><![CDATA[^PW791~JSN]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl9\"><![CDATA[^JZY]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl10\"><![CDATA[^LH0,0]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl11\"><![CDATA[^LRN]]></zplInstruction>");
            // This ^XZ closes a format that holds only settings and no fields, so nothing prints
            // from it. The ^XA on the next entry opens the format that draws the label itself.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl12\"><![CDATA[^XZ]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl13\"><![CDATA[^XA]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl14\"><![CDATA[^CI27]]></zplInstruction>");

            ///////////////////////////////////////   
            ////  2    LINES   ///////////////////////		
            ///////////////////////////////////////

            strbTemp.Append("		<!--- lines -->");
            // Each ^FO x,y^GB w,h,t draws a box from its top-left origin. With height 0 and
            // thickness 4, lin1 is a horizontal rule 4 dots thick from x=16 to 16+775=791, which
            // is exactly the ^PW791 print width.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin1\"><![CDATA[^FO16,183^GB775,0,4^FS]]></zplInstruction><!--- 1h -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin2\"><![CDATA[^FO16,327^GB775,0,4^FS]]></zplInstruction><!--- 2h -->");
            // Rules 400 wide span only the left column, x 16 to 416. The right-column rules are
            // 375 wide and run from x=416 to 791. Rules with thickness 1 are the thin separators.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin3\"><![CDATA[^FO16,423^GB400,0,4^FS]]></zplInstruction><!--- 3h -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin5\"><![CDATA[^FO16,572^GB400,0,1^FS]]></zplInstruction><!--- 5h -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin7\"><![CDATA[^FO16,760^GB400,0,4^FS]]></zplInstruction><!--- 7h -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin9\"><![CDATA[^FO16,830^GB775,0,4^FS]]></zplInstruction><!--- 9h -->");
            // Width 0 is raised by ZPL to the thickness of 4. The rule runs down from y=184 for
            // 646 dots to y=830, where lin9 lies, and splits the two columns at x=414.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin2v\"><![CDATA[^FO414,184^GB0,646,4^FS]]></zplInstruction><!--- 2v -->");
            // This vertical rule runs from y=24 for 161 dots to y=185, so it meets lin1 at y=183.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin1v\"><![CDATA[^FO214,24^GB0,161,4^FS]]></zplInstruction><!--- 1v -->");
            // Width 0 and thickness 95 give a solid block from x=614 to 709 and from y=24 to 185.
            // freeCirculationDisplay is printed inside it with ^FR so its text comes out white,
            // while sortSplitText starts at x=710, just to its right.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"linEsp1\"><![CDATA[^FO614,24^GB0,161,95^FS]]></zplInstruction><!--- box freeCirculationDisplay -->");
            // This solid block covers x 127 to 414 and y 764 to 830. The clusterCode field,
            // reversed with ^FR, starts at x=141 inside it.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"linEsp2\"><![CDATA[^FO127,764^GB287,0,66^FS]]></zplInstruction><!--- box clusterCode -->");

            // Thickness 145 fills x 417 to 792 and y 184 to 329, the band between lin1 and lin2.
            // The Service and Option captions and the product and options fields inside it all use
            // ^FR so they print in reverse over the black.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"linEsp3\"><![CDATA[^FO417,184^GB375,0,145^FS]]></zplInstruction><!--- box product -->");

            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin4\"><![CDATA[^FO416,398^GB375,0,1^FS]]></zplInstruction><!--- 4h -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin6\"><![CDATA[^FO416,699^GB375,0,1^FS]]></zplInstruction><!--- 6h -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin8\"><![CDATA[^FO416,751^GB375,0,1^FS]]></zplInstruction><!--- 8h -->");
            strbTemp.Append("			<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin10\"><![CDATA[^FO16,895^GB775,0,4^FS]]></zplInstruction><!--- 10h -->");
            // lin11 at y=1162 sits between the barcode's readable text at baseline 1147 and the
            // infToolBox line at baseline 1179.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin11\"><![CDATA[^FO16,1162^GB775,0,1^FS]]></zplInstruction><!--- 11h -->");

            // Character set 0 is active for the fixed captions that follow. ^CI27 is restored
            // before the variable fields.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl15\"><![CDATA[^CI0]]></zplInstruction>");
			////////////////////////////////////////////////////

		

            ///////////////////////////////////////
            ////  3    LOGO   //////////////////////		
            ///////////////////////////////////////

            strbTemp.Append("");
            // These entries are wrapped in XML comments, so anything reading the XML sees no
            // elements here. The live logo entry comes after them.
            strbTemp.Append("		<!--- <zplInstruction display=\"Y\" type=\"logo\" end=\"\" name=\"logo\"><![CDATA[~DGR:SSGFX000.GRF,1750,25,:Z64:eJyNlV1uHSEMhUHzwCNLYCksjbkr6JIyVRcSlkDUh04linv8A5mJbqJE0ZjwOTYYfHDORdod/0QS4/JQ6wo1s1Us0SE2EJFZcU1E3SKQxEpmszkgAkkstojlYTQWD06bgMNG6qCDoak4+LQ6ILNDUwmIAnbOebGymO45W6ZzY4tdBQEZXhFZ+Y+ErGwzL6sQLwBAFtA8x08MeKmOw8mSEa6qo0y40mUCXoGdvYAqBVVQupYa3ptsP1HQeg2tfelOJwLpRBpJK9ztdDb6MbT0uauDi0PB6wSnHAVA5+I8UOCEPTzopaH8WAqiyQEB5JMBVQO5CUCFEja5G8BogXoFbgGULbFfoUPBkesCxAGYCSiHgPQBlHeA38cduCAnDfCTPxhjj/mgCdwd1Cv49QREBm8AY4H9BuJT8Pc7oF3An3+fgN/0HXDN8fYZaHTbx3EHz0qCa3ABl+q2/AXIq+wLHAmnzwcloODMvwZ8GVrkc1WAW9IElAWOj6AmdCtfOAa4L/gqaKltcncNxM7A86VW0BjgUkdpFE+vp/bJy6l9shpnddRsnGDqNkGarbZJc0aKs2vFAZ2o/T3bOVufo529yl6fArCUwS3JaO9aoqDLhIlME4fAn3LRq0jVq/wdXNcqAlZE9ljIdi6piaNIn2pimZo4xTLZRDI1vevuMMfuTKGHOZzmcE5tP03Kp7bLe5FtUEzsyV4F+V8t5Ho/9JnwNgj2oARLYfs0zdakap3Tl8d5fapcEPsfYAUjKA==:4FF6]]></zplInstruction> -->");
            strbTemp.Append("		<!--- <zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl16\"><![CDATA[^FO17,66 ^XGR:SSGFX000.GRF,1,1^FS]]></zplInstruction> -->");
            strbTemp.Append("		<!--- <zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl21\"><![CDATA[^IDR:SSGFX000.GRF^FS]]></zplInstruction> -->");
            strbTemp.Append("		<!--- <zplInstruction display=\"Y\" type=\"logo\" end=\"\" name=\"logo\"><![CDATA[^FT50,130^A0N,80,82^FDTNT^FS]]></zplInstruction> -->");
            strbTemp.Append("");
            strbTemp.Append("		<!--- LOGO is a special element. Toolbox send the image to dll, the dll resize the image (width and height properties) and render it on coordinates x and y -->");
            strbTemp.Append("		<!--- if image sent by Toolbox not found display the alternative property (PELVAVIO text usually | ^FT50,130^A0N,80,82^FDTNT^FS |) -->");
            // The CDATA is empty. Per the embedded note, the image is supplied at print time,
            // sized to width 220 and height 115 and placed at x=0, y=40. The alternative attribute
            // holds the ZPL text to print when no image is found.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"logo\" end=\"\" name=\"logo\" width=\"220\" height=\"115\" x=\"0\" y=\"40\" alternative=\"^FT50,130^A0N,80,82^FDTNT^FS\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("		<!--- Delete the logo -->");
            // ^IDR deletes the named graphic from the printer's R: memory. It sits after the logo
            // entry in the sequence.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl21\"><![CDATA[^IDR:TNTZPLIM.GRF^FS]]></zplInstruction>");
            strbTemp.Append("");
            ////////////////////////////////////////////////////
            ////  ELEMENT GENERICS   ///////////////////////
            ///////////////////////////////////////

            ///////////////////////////////////////
            ////  4    1st Column     //////////////		
            ///////////////////////////////////////

            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit1\"><![CDATA[^FT24,207^A0N,17,19^FDCon No.^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit2\"><![CDATA[^FT24,286^A0N,17,19^FDPiece^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit3\"><![CDATA[^FT24,350^A0N,17,19^FDCustomer Reference^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit4\"><![CDATA[^FT24,414^A0N,17,19^FDS/R Account No.^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit5\"><![CDATA[^FT24,447^A0N,17,19^FDSender^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit6\"><![CDATA[^FT24,593^A0N,17,19^FDDelivery^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit7\"><![CDATA[^FT24,788^A0N,17,19^FDPostcode /^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit8\"><![CDATA[^FT24,812^A0N,17,19^FDCluster Code^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit9\"><![CDATA[^FT240,286^A0N,17,19^FDWeight^FS]]></zplInstruction>");
            // These two captions fall inside the solid product block, x 417 to 792 and y 184 to
            // 329, so ^FR makes them print white.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit10\"><![CDATA[^FT424,207^A0N,17,23^FR^FDService^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit11\"><![CDATA[^FT424,275^A0N,17,23^FR^FDOption^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit12\"><![CDATA[^FT424,347^A0N,17,19^FDOrigin^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit13\"><![CDATA[^FT424,424^A0N,17,19^FDRouting^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit14\"><![CDATA[^FT424,736^A0N,17,19^FDSort^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit15\"><![CDATA[^FT424,782^A0N,17,19^FDDest^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit16\"><![CDATA[^FT424,806^A0N,17,19^FDDepot^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit17\"><![CDATA[^FT635,347^A0N,17,19^FDPickup Date^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit18\"><![CDATA[^FT24,861^A0N,17,19^FDSpecial Instructions:^FS]]></zplInstruction>");
          

            ////////////////////////////////////////////////////
            ////////////////////////////////////////////////////
            ///////////////////////////////////////
            ////  7    2nd Column    //////////////		
            ///////////////////////////////////////
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl17\"><![CDATA[^CI27]]></zplInstruction>");
            // Each variable entry holds only the opening of its field, up to ^FD. The value has to
            // follow it, and end="^FS" supplies the separator that completes the field. An empty
            // maxLength sets no limit.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"marketDisplay\"><![CDATA[^FT232,74^A0N,39,54^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transportDisplay\"><![CDATA[^FT365,74^A0N,39,54^FD]]></zplInstruction>");
            // Both HAZARDOUS entries share one name. The first is a finished solid bar covering x
            // 230 to 512 and y 85 to 131, and its end is empty because its CDATA already ends in
            // ^FS. The second prints text in reverse at baseline y=120, inside that bar.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"\" name=\"HAZARDOUS\"><![CDATA[^FO230,85^GB282,0,46^FS]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"HAZARDOUS\"><![CDATA[^FT232,120^A0N,39,54^FR^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"xrayDisplay\"><![CDATA[^FT232,166^A0N,39,54^FD]]></zplInstruction>");
            // product is the only field here with a maxLength, set to 17 characters.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"17\" type=\"variable\" end=\"^FS\" name=\"product\"><![CDATA[^FT424,240^A0N,34,39^FR^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"options\"><![CDATA[^FT424,317^A0N,34,39^FR^FD]]></zplInstruction>");
            // originDepot and collectionDate sit on either side of x=614 in the band between lin2
            // at y=327 and lin3/lin4, below the Origin and Pickup Date captions at baseline 347.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"originDepot\"><![CDATA[^FT480,388^A0N,56,64^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"collectionDate\"><![CDATA[^FT640,375^A0N,23,28^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"freeCirculationDisplay\"><![CDATA[^FT620,138^A0N,102,150^FR^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"sortSplitText\"><![CDATA[^FT710,138^A0N,102,150^FD]]></zplInstruction>");
            // consignmentNumber at baseline 248 and pieceNumber at 317 fill the left column under
            // their captions, between lin1 at y=183 and lin2 at y=327.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"consignmentNumber\"><![CDATA[^FT32,248^A0N,45,57^FD]]></zplInstruction>");

            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"pieceNumber\"><![CDATA[^FT32,317^A0N,28,32^FD]]></zplInstruction>");
            strbTemp.Append("		<!--- weightDisplay needs printed in reverse when renderInstrucions = highlighted (above 25 kg). -->");
            strbTemp.Append("		<!--- rectangle will be painted when renderDisplay = \"highlighted\" -->");
            // weightDisplay is also a pair. The first entry is a solid bar 130 wide and 32 thick,
            // covering x 238 to 368 and y 290 to 322. The second prints the value over it with ^FR
            // so the text shows white on the bar.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"\" name=\"weightDisplay\"><![CDATA[^FO238,290^GB130,0,32^FS]]></zplInstruction><!--- rectangle -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"weightDisplay\"><![CDATA[^FT240,317^A0N,28,32^FR^FD]]></zplInstruction><!--- data -->");

            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"pieceReference\"><![CDATA[^FT24,373^A0N,25,23^FD]]></zplInstruction>");
            // accountNumber and accountCountry share baseline 417, just right of the S/R Account
            // No. caption at baseline 414 and above lin3 at y=423.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"accountNumber\"><![CDATA[^FT184,417^A0N,25,27^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"accountCountry\"><![CDATA[^FT380,417^A0N,25,27^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"clusterCode\"><![CDATA[^FT141,822^A0N,73,58^FR^FD]]></zplInstruction>");
            // Sender lines step down by 30 dots per row, at baselines 477, 507, 537 and 567, and
            // stay above the thin rule at y=572.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderName\"><![CDATA[^FT40,477^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderAddressLine1\"><![CDATA[^FT40,507^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderAddressLine2\"><![CDATA[^FT40,537^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<!--- Sender Town and Sender postcode will be joined -->");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderTownSenderPostcode\"><![CDATA[^FT40,567^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderCountry\"><![CDATA[^FT380,451^A0N,25,20^FD]]></zplInstruction>");
            // Delivery lines step down by 30 dots from baseline 623 to 743, ending just above lin7
            // at y=760.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryName\"><![CDATA[^FT40,623^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryAddressLine1\"><![CDATA[^FT40,653^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryAddressLine2\"><![CDATA[^FT40,683^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryAddressLine3\"><![CDATA[^FT40,713^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<!--- Delivery Town and Delivery postcode will be joined -->");

            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryTownDeliveryPostcode\"><![CDATA[^FT40,743^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryCountry\"><![CDATA[^FT380,598^A0N,25,20^FD]]></zplInstruction>");
            // The four transitDepots rows stack at baselines 480, 550, 625 and 695, each in font
            // 80 by 82. They lie between lin4 at y=398 and lin6 at y=699 in the right column.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots0\"><![CDATA[^FT510,480^A0N,80,82^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots1\"><![CDATA[^FT510,550^A0N,80,82^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots2\"><![CDATA[^FT510,625^A0N,80,82^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots3\"><![CDATA[^FT510,695^A0N,80,82^FD]]></zplInstruction>");
            // sortLocationCode at baseline 745 sits between lin6 at y=699 and lin8 at y=751,
            // beside the Sort caption.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"sortLocationCode\"><![CDATA[^FT470,745^A0N,56,64^FD]]></zplInstruction>");
            strbTemp.Append("		<!--- Destination depot will be joined with dueDayOfMonth -->");
            // This field shares the Dest/Depot rows, between lin8 at y=751 and lin9 at y=830,
            // right of the column divider.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DDdepotCodeDDdueDayOfMonth\"><![CDATA[^FT496,821^A0N,80,82^FD]]></zplInstruction>");

            // Both barcode entries share a name. The first draws a Code 128 symbol with ^BCN:
            // normal orientation, 220 dots high, no interpretation line, and module width 3 from
            // ^BY3. Its data begins with >;, which starts subset C and packs digits in pairs. The
            // second entry prints the readable text at baseline 1147 below the symbol.
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"barcode\"><![CDATA[^FO110,905^BY3^BCN,220,N,N^FD>;]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"barcode\"><![CDATA[^FT188,1147^A0N,23,32^FD]]></zplInstruction>");
			// specialInstructions prints at baseline 891, just above lin10 at y=895 and below its
			// caption at 861.
			strbTemp.Append("			<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"specialInstructions\"><![CDATA[^FT24,891^A0N,25,20^FD]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"infToolBox\"><![CDATA[^FT64,1179^A0N,17,19^FD]]></zplInstruction>");

            ////////////////////////////////////////////////////
            ////   ELEMENT NO USED, NO RENDERIZED   /////
            ///////////////////////////////////////
            //8    Variables not in official label but returned by Express Label       

            strbTemp.Append("		<!--- Variables not in official label but returned by Express Label -->");
            // display="N" entries have empty CDATA, so they carry a named variable with no ZPL of
            // their own.
            strbTemp.Append("		<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderProvince\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryProvince\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"microzone\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"cashAmount\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"bulkShipment\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"legalComments\"><![CDATA[]]></zplInstruction>");
            strbTemp.Append("");
            ////////////////////////////////////////////////////

            ///////////////////////////////////////
            ////  9    FOOTER    //////////////////		
            ///////////////////////////////////////

            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl18\"><![CDATA[^PQ1,0,1,Y]]></zplInstruction>");
            // This ^XZ ends the label format. The ^XA and ^XZ that follow form a format with no
            // fields.
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl19\"><![CDATA[^XZ]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl20\"><![CDATA[^XA]]></zplInstruction>");
            strbTemp.Append("		<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl22\"><![CDATA[^XZ]]></zplInstruction>");
            // The string is well-formed XML only once both closing tags are appended after the
            // last entry.
            strbTemp.Append("  </Lines>");
            strbTemp.Append("</DocumentFormat>");
            
			////////////////////////////////////////////////////

            xmlConfigFile = strbTemp.ToString();

            // Each call rebuilds the whole string from scratch. Nothing is cached between calls.
            return xmlConfigFile;
        }

        /// <summary>
        /// Services are resolved at construction. Any of them can end up null, and members using
        /// them must check before use.
        /// </summary>
        internal LabelBuilder( IUnityContainer container)
        {
            // The container has to be stored before the resolves, because TryResolve reads
            // _Container. With it unset, each Resolve would throw, the exception would be caught,
            // and every service would come back null.
            this._Container = container;
            this._ApplicationCommands = TryResolve<IApplicationCommands>();
            this._EventAggregator = TryResolve<IEventAggregator>();
            // PrintTemplateManager is created directly, not through TryResolve. An exception from
            // its constructor is not caught here and leaves the LabelBuilder constructor.
            this._printTemplateManager = new PrintTemplateManager(this._Container);
            this._PELVAVIOServiceLogger = TryResolve<PELVAVIO.Shipping.BusinessObjects.Services.ITNTShipmentProcessLogging>();
        }

        /// <summary>
        /// Any exception from Resolve, including one for an unregistered type, is swallowed and
        /// default(T) is returned. For the interface types resolved here, that value is null.
        /// </summary>
        private T TryResolve<T>()
        {
            try
            {
                return _Container.Resolve<T>();
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public void LogPerformance(string msg)
        {
            // A null logger or a null or empty message makes the call do nothing, so
            // LogPerformance can be called whether or not logging was resolved.
            if ((this._PELVAVIOServiceLogger != null) && (!string.IsNullOrEmpty(msg)))
            {
                // Every entry is tagged with the fixed source label "PrintDLL.LabelBuilder" and
                // the caller's message.
                this._PELVAVIOServiceLogger.LogMessage("PrintDLL.LabelBuilder", msg);
            }
        }
    }
}
