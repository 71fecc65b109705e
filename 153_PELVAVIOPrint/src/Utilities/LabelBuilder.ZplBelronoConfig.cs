/*
 * Builds, entirely in memory, the default label template as an XML string in which each
 * zplInstruction element carries one ZPL fragment, in the order the fragments are meant to reach
 * the printer. The first ^XA…^XZ format only sets printer state. The second format draws rules and
 * filled boxes, then fixed captions, then field openings for shipment data, then a print quantity
 * and ^XZ. Entries typed "variable" stop at ^FD with no data and keep the closing ^FS in their end
 * attribute, so each needs its data and that end value appended before it is a complete ZPL field.
 * Several names repeat (logo, HAZARDOUS, weightDisplay, barcode), so a name can match more than
 * one entry.
 */
using System.Linq;
using System.Text;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Windows.Interop;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Print.Utilities;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {
        /// <summary>
        /// There is no configuration file
        /// We build it using secuential lines
        /// </summary>
        internal string GetXmlConfigZplBelronoDefault()
        {
            // Holds the finished XML text. It is assigned only once, from the builder, just before
            // the return.
            string wrkResult;

            // Each Append call adds its text with no line break, so the whole template comes out
            // as one long line. The tab and space runs that lead most fragments fall between
            // elements, where XML treats them as ignorable whitespace.
            System.Text.StringBuilder xmlConfig = new System.Text.StringBuilder();
            // The declaration must be the first text in the string, so nothing may be appended
            // ahead of it.
            xmlConfig.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            xmlConfig.Append("<DocumentFormat xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");
            xmlConfig.Append("  <Lines>");
            // Everything from here to zpl12 is one complete ZPL format holding only setup
            // commands, so the printer applies these settings before any drawing starts.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl1\"><![CDATA[^XA]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl2\"><![CDATA[^CI27]]></zplInstruction>");
            // ^CI with extra number pairs remaps one character code to another in the selected
            // set. The pair is kept exactly as given.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl3\"><![CDATA[^CI0,154,220]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl4\"><![CDATA[^SZ2]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl5\"><![CDATA[^JMA]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl6\"><![CDATA[^MCY]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl7\"><![CDATA[^PMN]]></zplInstruction>");
            // ^PW fixes the printable width at 791 dots. Every horizontal rule below starts at
            // x=16 and runs 775 dots, so it ends at x=791, right on that edge.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl8\"><![CDATA[^PW791~JSN]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl9\"><![CDATA[^JZY]]></zplInstruction>");
            // ^LH0,0 puts the label home at the top-left corner, so every ^FO and ^FT coordinate
            // below is an absolute dot position.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl10\"><![CDATA[^LH0,0]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl11\"><![CDATA[^LRN]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl12\"><![CDATA[^XZ]]></zplInstruction>");
            // zpl13 opens the format that actually prints, and it runs up to zpl19's ^XZ. ^CI27 is
            // set again here because the setup format has already closed.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl13\"><![CDATA[^XA]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl14\"><![CDATA[^CI27]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<!--- lines -->");
            // ^GBw,h,t draws a box w wide, h high, with border t. With h=0 the height becomes the
            // thickness, so 775,0,4 is a horizontal rule 775 dots long and 4 dots thick at y=183.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin1\"><![CDATA[^FO16,183^GB775,0,4^FS]]></zplInstruction><!--- 1h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin2\"><![CDATA[^FO16,327^GB775,0,4^FS]]></zplInstruction><!--- 2h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin3\"><![CDATA[^FO16,423^GB400,0,4^FS]]></zplInstruction><!--- 3h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin5\"><![CDATA[^FO16,572^GB400,0,1^FS]]></zplInstruction><!--- 5h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin7\"><![CDATA[^FO16,760^GB400,0,4^FS]]></zplInstruction><!--- 7h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin9\"><![CDATA[^FO16,830^GB775,0,4^FS]]></zplInstruction><!--- 9h -->");
            // This vertical rule runs from y=184 down 646 dots to y=830, where lin9 closes it, so
            // it divides the body into a left column and a right column.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin2v\"><![CDATA[^FO414,184^GB0,646,4^FS]]></zplInstruction><!--- 2v -->");
            // Runs from y=24 for 161 dots, to y=185, which meets lin1 at y=183. It separates the
            // logo area from the display flags to its right.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin1v\"><![CDATA[^FO214,24^GB0,161,4^FS]]></zplInstruction><!--- 1v -->");
            // The width (0) is less than the thickness (95), so ZPL widens the box to 95 and fills
            // it. The result is a solid bar from x=614 to 709 and from y=24 to 185.
            // freeCirculationDisplay uses ^FR at x=620, so its text prints reversed inside this
            // bar.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"linEsp1\"><![CDATA[^FO614,24^GB0,161,95^FS]]></zplInstruction><!--- box freeCirculationDisplay -->");
            // This is a solid block 287 wide and 66 high, covering x=127 to 414 and y=764 to 830.
            // clusterCode prints with ^FR at ^FT141,822, so its text shows light on dark within
            // the block.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"linEsp2\"><![CDATA[^FO127,764^GB287,0,66^FS]]></zplInstruction><!--- box clusterCode -->");
            // This is a solid block 375 wide and 145 high, covering y=184 to 329 in the right
            // column. The Service and Option captions and the product and options fields all use
            // ^FR and sit inside it, so they print reversed.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"linEsp3\"><![CDATA[^FO417,184^GB375,0,145^FS]]></zplInstruction><!--- box product -->");
            // Thin (1-dot) rules drawn after the filled blocks. They subdivide only the right
            // column, from x=416.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin4\"><![CDATA[^FO416,398^GB375,0,1^FS]]></zplInstruction><!--- 4h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin6\"><![CDATA[^FO416,699^GB375,0,1^FS]]></zplInstruction><!--- 6h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin8\"><![CDATA[^FO416,751^GB375,0,1^FS]]></zplInstruction><!--- 8h -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin10\"><![CDATA[^FO16,895^GB775,0,4^FS]]></zplInstruction><!--- 10h -->");
            // This is the bottom rule at y=1162. It sits below the barcode, which starts at y=905
            // and is 220 dots high (ending at 1125), and below the barcode's text baseline at
            // 1147.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"line\" end=\"\" name=\"lin11\"><![CDATA[^FO16,1162^GB775,0,1^FS]]></zplInstruction><!--- 11h -->");
            // ^CI0 switches the character set before the logo and the captions. zpl17 switches
            // back to ^CI27 before the data fields.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl15\"><![CDATA[^CI0]]></zplInstruction>");
            // These fragments are wrapped in XML comments, so an XML parser reports them as
            // comment nodes, not as zplInstruction elements.
            xmlConfig.Append("\t\t\t<!--- <zplInstruction display=\"Y\" type=\"logo\" end=\"\" name=\"logo\"><![CDATA[~DGR:SSGFX000.GRF,1750,25,:Z64:eJyNlV1uHSEMhUHzwCNLYCksjbkr6JIyVRcSlkDUh04linv8A5mJbqJE0ZjwOTYYfHDORdod/0QS4/JQ6wo1s1Us0SE2EJFZcU1E3SKQxEpmszkgAkkstojlYTQWD06bgMNG6qCDoak4+LQ6ILNDUwmIAnbOebGymO45W6ZzY4tdBQEZXhFZ+Y+ErGwzL6sQLwBAFtA8x08MeKmOw8mSEa6qo0y40mUCXoGdvYAqBVVQupYa3ptsP1HQeg2tfelOJwLpRBpJK9ztdDb6MbT0uauDi0PB6wSnHAVA5+I8UOCEPTzopaH8WAqiyQEB5JMBVQO5CUCFEja5G8BogXoFbgGULbFfoUPBkesCxAGYCSiHgPQBlHeA38cduCAnDfCTPxhjj/mgCdwd1Cv49QREBm8AY4H9BuJT8Pc7oF3An3+fgN/0HXDN8fYZaHTbx3EHz0qCa3ABl+q2/AXIq+wLHAmnzwcloODMvwZ8GVrkc1WAW9IElAWOj6AmdCtfOAa4L/gqaKltcncNxM7A86VW0BjgUkdpFE+vp/bJy6l9shpnddRsnGDqNkGarbZJc0aKs2vFAZ2o/T3bOVufo529yl6fArCUwS3JaO9aoqDLhIlME4fAn3LRq0jVq/wdXNcqAlZE9ljIdi6piaNIn2pimZo4xTLZRDI1vevuMMfuTKGHOZzmcE5tP03Kp7bLe5FtUEzsyV4F+V8t5Ho/9JnwNgj2oARLYfs0zdakap3Tl8d5fapcEPsfYAUjKA==:4FF6]]></zplInstruction> -->");
            xmlConfig.Append("\t\t\t<!--- <zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl16\"><![CDATA[^FO17,66 ^XGR:SSGFX000.GRF,1,1^FS]]></zplInstruction> -->");
            xmlConfig.Append("\t\t\t<!--- <zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl21\"><![CDATA[^IDR:SSGFX000.GRF^FS]]></zplInstruction> -->");
            xmlConfig.Append("\t\t\t<!--- <zplInstruction display=\"Y\" type=\"logo\" end=\"\" name=\"logo\"><![CDATA[^FT50,130^A0N,80,82^FDTNT^FS]]></zplInstruction> -->");
            xmlConfig.Append("         <!--- LOGO is a special element.Toolbox send the image to dll, the dll resize the image(width and height properties) and render it on coordenates x and y -->");
            xmlConfig.Append("         <!--- if image sent by Toolbox not found display the alternative property(PELVAVIO text usually | ^FT50,130^A0N,80,82^FDTNT^FS |) -->");
            // This element's CDATA is empty. Its printed output is described only by its width,
            // height, x, y and alternative attributes, which the XML comments above explain.
            xmlConfig.Append("         <zplInstruction display=\"Y\" type =\"logo\" end =\"\" name =\"logo\" width =\"220\" height =\"115\" x =\"0\" y =\"40\" alternative =\"^FT50,130^A0N,80,82^FDTNT^FS\" ><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("         <!---Delete the logo -->");
            xmlConfig.Append("         <zplInstruction display = \"Y\" type = \"zplInstruction\" end = \"\" name = \"zpl21\"><![CDATA[^IDR:TNTZPLIM.GRF^FS]]></zplInstruction>");
            // This is a second element named logo, with type logo. Unlike the one above, it
            // carries a ready-made text fragment in its CDATA.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"logo\" end=\"\" name=\"logo\"><![CDATA[^FT50,130^A0N,80,82^FDTNT^FS]]></zplInstruction>");
            // ^FT sets the baseline-left position of the text, not its top-left. For example, "Con
            // No." at y=207 with a 17-dot font occupies roughly y=190 to 207, just under lin1 at
            // y=183.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit1\"><![CDATA[^FT24,207^A0N,17,19^FDCon No.^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit2\"><![CDATA[^FT24,286^A0N,17,19^FDPiece^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit3\"><![CDATA[^FT24,350^A0N,17,19^FDCustomer Reference^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit4\"><![CDATA[^FT24,414^A0N,17,19^FDS/R Account No.^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit5\"><![CDATA[^FT24,447^A0N,17,19^FDSender^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit6\"><![CDATA[^FT24,593^A0N,17,19^FDDelivery^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit7\"><![CDATA[^FT24,788^A0N,17,19^FDPostcode /^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit8\"><![CDATA[^FT24,812^A0N,17,19^FDCluster Code^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit9\"><![CDATA[^FT240,286^A0N,17,19^FDWeight^FS]]></zplInstruction>");
            // ^FR reverses the field against what is already drawn, so these two captions print
            // light on the filled product block that linEsp3 draws.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit10\"><![CDATA[^FT424,207^A0N,17,23^FR^FDService^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit11\"><![CDATA[^FT424,275^A0N,17,23^FR^FDOption^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit12\"><![CDATA[^FT424,347^A0N,17,19^FDOrigin^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit13\"><![CDATA[^FT424,424^A0N,17,19^FDRouting^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit14\"><![CDATA[^FT424,736^A0N,17,19^FDSort^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit15\"><![CDATA[^FT424,782^A0N,17,19^FDDest^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit16\"><![CDATA[^FT424,806^A0N,17,19^FDDepot^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit17\"><![CDATA[^FT635,347^A0N,17,19^FDPickup Date^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"literal\" end=\"\" name=\"lit18\"><![CDATA[^FT24,861^A0N,17,19^FDSpecial Instructions:^FS]]></zplInstruction>");
            // Selects ^CI27 again for all of the shipment data fields that follow.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"\" name=\"zpl17\"><![CDATA[^CI27]]></zplInstruction>");
            // Each variable field opening ends with ^FD so that data can follow straight after it.
            // The end value ^FS then closes the field.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"marketDisplay\"><![CDATA[^FT232,74^A0N,39,54^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transportDisplay\"><![CDATA[^FT365,74^A0N,39,54^FD]]></zplInstruction>");
            // This entry draws a solid 282×46 block at (230,85), covering y=85 to 131. Its end
            // attribute is empty because the fragment already ends with ^FS. The next entry, with
            // the same name, prints text with ^FR at baseline y=120, inside the block, so the two
            // only read correctly together.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"\" name=\"HAZARDOUS\"><![CDATA[^FO230,85^GB282,0,46^FS]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"HAZARDOUS\"><![CDATA[^FT232,120^A0N,39,54^FR^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"xrayDisplay\"><![CDATA[^FT232,166^A0N,39,54^FD]]></zplInstruction>");
            // product is the only field here with a maxLength value (17). Every other variable has
            // maxLength empty, and some entries have no maxLength at all.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"17\" type=\"variable\" end=\"^FS\" name=\"product\"><![CDATA[^FT424,240^A0N,34,39^FR^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"options\"><![CDATA[^FT424,317^A0N,34,39^FR^FD]]></zplInstruction>");
            // originDepot uses a large font (56 dots high). It sits at baseline y=388, between
            // lin2 at y=327 and lin4 at y=398.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"originDepot\"><![CDATA[^FT480,388^A0N,56,64^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"collectionDate\"><![CDATA[^FT640,375^A0N,23,28^FD]]></zplInstruction>");
            // Uses ^FR at x=620 inside the linEsp1 bar (x 614 to 709). sortSplitText starts at
            // x=710, just past the bar, and has no ^FR, so it prints normally on the white area.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"freeCirculationDisplay\"><![CDATA[^FT620,138^A0N,102,150^FR^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"sortSplitText\"><![CDATA[^FT710,138^A0N,102,150^FD]]></zplInstruction>");
            // The consignment number and piece number both sit in the left column, between lin1
            // (y=183) and lin2 (y=327).
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"consignmentNumber\"><![CDATA[^FT32,248^A0N,45,57^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"pieceNumber\"><![CDATA[^FT32,317^A0N,28,32^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<!--- weightDisplay needs printed in reverse when renderInstrucions = highlighted (above 25 kg). -->");
            xmlConfig.Append("\t\t\t<!--- rectangle will be painted when renderDisplay = \"highlighted\" -->");
            // This is the 130×32 block for the weight, covering x=238 to 368 and y=290 to 322. The
            // data entry that follows prints with ^FR at ^FT240,317, so its baseline falls inside
            // the block and the text shows reversed over it.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"\" name=\"weightDisplay\"><![CDATA[^FO238,290^GB130,0,32^FS]]></zplInstruction><!--- rectangle -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"weightDisplay\"><![CDATA[^FT240,317^A0N,28,32^FR^FD]]></zplInstruction><!--- data -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"pieceReference\"><![CDATA[^FT24,373^A0N,25,23^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"accountNumber\"><![CDATA[^FT184,417^A0N,25,27^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"accountCountry\"><![CDATA[^FT380,417^A0N,25,27^FD]]></zplInstruction>");
            // The 73-dot font on baseline y=822 fits inside the linEsp2 block (y 764 to 830). ^FR
            // turns the text light on that dark block.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"clusterCode\"><![CDATA[^FT141,822^A0N,73,58^FR^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderName\"><![CDATA[^FT40,477^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderAddressLine1\"><![CDATA[^FT40,507^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderAddressLine2\"><![CDATA[^FT40,537^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<!--- Sender Town and Sender postcode will be joined -->");
            // Sender lines step down 30 dots at a time, at y=477, 507, 537 and 567. The last one
            // ends just above the thin rule lin5 at y=572.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderTownSenderPostcode\"><![CDATA[^FT40,567^A0N,25,20^FD]]></zplInstruction>");
            // The country is placed at x=380, to the right on the Sender caption row, not in the
            // stack of address lines.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderCountry\"><![CDATA[^FT380,451^A0N,25,20^FD]]></zplInstruction>");
            // Delivery lines step by 30, from y=623 to 743, and stay above lin7 at y=760.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryName\"><![CDATA[^FT40,623^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryAddressLine1\"><![CDATA[^FT40,653^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryAddressLine2\"><![CDATA[^FT40,683^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryAddressLine3\"><![CDATA[^FT40,713^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<!--- Delivery Town and Delivery postcode will be joined -->");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryTownDeliveryPostcode\"><![CDATA[^FT40,743^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryCountry\"><![CDATA[^FT380,598^A0N,25,20^FD]]></zplInstruction>");
            // Four transit depot slots, at baselines y=480, 550, 625 and 695, fill the right
            // column between lin4 (y=398) and lin6 (y=699). Each uses an 80-dot font.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots0\"><![CDATA[^FT510,480^A0N,80,82^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots1\"><![CDATA[^FT510,550^A0N,80,82^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots2\"><![CDATA[^FT510,625^A0N,80,82^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"transitDepots3\"><![CDATA[^FT510,695^A0N,80,82^FD]]></zplInstruction>");
            // The sort location code sits between lin6 (y=699) and lin8 (y=751), next to the Sort
            // caption at y=736.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"sortLocationCode\"><![CDATA[^FT470,745^A0N,56,64^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<!--- Destination depot will be joined with dueDayOfMonth -->");
            // The field name shows the destination depot and due day joined together. They go into
            // one large field on baseline y=821, above lin9 at y=830.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DDdepotCodeDDdueDayOfMonth\"><![CDATA[^FT496,821^A0N,80,82^FD]]></zplInstruction>");
            // ^BY3 sets the narrow bar to 3 dots. ^BCN,220,N,N draws a Code 128 barcode 220 dots
            // high with no printed interpretation line. The >; in the field data starts Code 128
            // subset C, which packs digits in pairs, so the data appended here is expected to be
            // digits.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"barcode\"><![CDATA[^FO110,905^BY3^BCN,220,N,N^FD>;]]></zplInstruction>");
            // Because the barcode prints no text of its own, this second barcode entry places its
            // human-readable text at baseline y=1147, under the bars.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"barcode\"><![CDATA[^FT188,1147^A0N,23,32^FD]]></zplInstruction>");
            // This field's baseline at y=891 sits just above lin10 at y=895. The caption sits
            // above it at y=861, below lin9 at y=830.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"specialInstructions\"><![CDATA[^FT24,891^A0N,25,20^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"infToolBox\"><![CDATA[^FT64,1179^A0N,17,19^FD]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<!--- Variables not in official label but returned by Express Label -->");
            // These entries have display="N" and empty CDATA, so they contribute no ZPL text of
            // their own. They give those data names an entry in the template.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"SenderProvince\"><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"DeliveryProvince\"><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"microzone\"><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"cashAmount\"><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"bulkShipment\"><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"N\" maxLength=\"\" type=\"variable\" end=\"^FS\" name=\"legalComments\"><![CDATA[]]></zplInstruction>");
            xmlConfig.Append("");
            // ^PQ1,0,1,Y asks for one label, with no pause count, one replicate, and the override
            // set to Y. That last value turns off pausing between labels.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl18\"><![CDATA[^PQ1,0,1,Y]]></zplInstruction>");
            // zpl19 closes the printing format that zpl13 opened.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl19\"><![CDATA[^XZ]]></zplInstruction>");
            // zpl20 and zpl22 make up a further, empty format. It holds only the delete-logo
            // command that appears earlier in the list.
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl20\"><![CDATA[^XA]]></zplInstruction>");
            xmlConfig.Append("\t\t\t<zplInstruction display=\"Y\" type=\"zplInstruction\" end=\"^FS\" name=\"zpl22\"><![CDATA[^XZ]]></zplInstruction>");
            xmlConfig.Append("  </Lines>");
            xmlConfig.Append("</DocumentFormat>");

            // The builder is read only once, after the last Append, so the string returned is the
            // full, ordered template.
            wrkResult = xmlConfig.ToString();

            return wrkResult;
        }
    }
}
