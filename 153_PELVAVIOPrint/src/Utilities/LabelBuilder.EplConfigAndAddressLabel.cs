/*
 * Supplies the EPL label layout for a print request as an XML string of EplInstruction elements.
 * GetXmlConfigEPL picks a template file under _TemplatePath, first by document type and then by
 * account type, reads it, parses it and returns its raw text. When the file is absent, or reading
 * or parsing throws, it returns a layout built in code instead, such as the address label from
 * GetXmlConfigEplAddressLabelDefault. Every path records the supplying file path or built-in
 * method in UsedTemplate, so later template validation errors can be traced to their source.
 */
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Print;

namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {
        /// <summary>
        /// Read EPL XML template fileConfig. If it does not exist we have to select the appropiate XML schema, depending upon the request. 
        /// </summary>
        /// <param name="myDocumentType"></param>
        /// <param name="myPELVAVIOEntityType"></param>
        /// <returns></returns>
        internal string GetXmlConfigEPL(DocumentType myDocumentType, PELVAVIOAccountType myPELVAVIOEntityType)
        {
            // Both locals are assigned on every path before they are read: the path in one of
            // three branches, the XML text either from the file or from a built-in method.
            string fileConfigEpl, xmlConfigEpl;

            // The try covers choosing the path, the existence check, reading and parsing, so any
            // exception from those steps goes to the catch and still yields a built-in layout
            // rather than propagating to the caller.
            try
            {
                // Label stock decides first: consignment-note stock always uses the Belrono layout,
                // whatever the account type. Only other stock is split by account.
                if (myDocumentType == DocumentType.LABELS)
                {
                    // Example: a LABELS request with a UK_National account still resolves to this
                    // Belrono file, because the account switch below is never reached.
                    fileConfigEpl = System.IO.Path.Combine(_TemplatePath, "TorreLio_EPLConfig_Belrono.xml");
                }
                else
                {
                    // Any account type other than UK_National, including values added to the enum
                    // later, takes the default branch and gets the address label file.
                    switch (myPELVAVIOEntityType)
                    {
                        case PELVAVIOAccountType.UK_National:
                            fileConfigEpl = System.IO.Path.Combine(_TemplatePath, "TorreLio_EPLConfig_UK_Domestic.xml");
                            break;
                        default:
                            fileConfigEpl = System.IO.Path.Combine(_TemplatePath, "TorreLio_EPLConfig_AddressLabel.xml");
                            break;
                    }
                }

                // A false result, for a missing or unreachable path, skips reading entirely and
                // takes the built-in branch below without raising an exception.
                if (File.Exists(fileConfigEpl))
                {
                    // The file is opened read-only, and the whole content is read into memory
                    // before it is parsed.
                    var myFileStreamEpl = new FileStream(fileConfigEpl, FileMode.Open, FileAccess.Read);
                    var myStreamReader = new StreamReader(myFileStreamEpl);

                    // The raw text read here is what the method returns on success, not a
                    // re-serialised form of the parsed document.
                    xmlConfigEpl = myStreamReader.ReadToEnd();
                    myStreamReader.Close();
                    myFileStreamEpl.Close();

                    // Parsing checks that the file is well-formed XML. With DtdProcessing.Prohibit
                    // a file that declares a DOCTYPE throws XmlException, and with a null resolver
                    // no external resources are fetched; either failure, or malformed XML, sends
                    // control to the catch.
                    var theConfigXmlDocument = XDocument.Load(XmlReader.Create(new StringReader(xmlConfigEpl), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

                    // to track which field has caused any template validation error
                    UsedTemplate = fileConfigEpl;
                }
                else // use internal schema depending on request.
                {
                    // Runs only when the file does not exist, and repeats the same
                    // document-type-then-account split as the path selection above so that each
                    // file has a matching built-in layout.
                    if (myDocumentType == DocumentType.LABELS)
                    {
                        // Belrono built-in layout for LABELS stock, matching the Belrono file name
                        // chosen above.
                        xmlConfigEpl = GetXmlConfigEplBelronoDefault();

                        // to track which field has caused any template validation error
                        UsedTemplate = "Internal - GetXmlConfigEplBelronoDefault()";
                    }
                    else
                    {
                        // Same account split as for the file path: UK_National gets the UK
                        // domestic layout and every other value gets the address label.
                        switch (myPELVAVIOEntityType)
                        {
                            case PELVAVIOAccountType.UK_National:
                                xmlConfigEpl = GetXmlConfigEplUKDomestic();

                                // to track which field has caused any template validation error
                                UsedTemplate = "Internal - GetXmlConfigEplUKDomestic()";

                                break;
                            default:
                                xmlConfigEpl = GetXmlConfigEplAddressLabelDefault();

                                // to track which field has caused any template validation error
                                UsedTemplate = "Internal - GetXmlConfigEplAddressLabelDefault()";

                                break;
                        }
                    }
                }

                // Reached only after UsedTemplate has been set in one of the four branches above,
                // so it always names the layout being returned.
                return xmlConfigEpl;
            }
            catch
            {
                // The fallback mirrors the missing-file branch exactly. Because UsedTemplate is
                // set only after a successful parse, a template that fails to parse is recorded
                // here under the built-in method's name rather than its file path.
                if (myDocumentType == DocumentType.LABELS)
                {
                    xmlConfigEpl = GetXmlConfigEplBelronoDefault();

                    // to track which field has caused any template validation error
                    UsedTemplate = "Internal - GetXmlConfigEplBelronoDefault()";
                }
                else
                {
                    switch (myPELVAVIOEntityType)
                    {
                        case PELVAVIOAccountType.UK_National:
                            xmlConfigEpl = GetXmlConfigEplUKDomestic();

                            // to track which field has caused any template validation error
                            UsedTemplate = "Internal - GetXmlConfigEplUKDomestic()";

                            break;
                        default:
                            xmlConfigEpl = GetXmlConfigEplAddressLabelDefault();

                            // to track which field has caused any template validation error
                            UsedTemplate = "Internal - GetXmlConfigEplAddressLabelDefault()";

                            break;
                    }
                }

                // The catch always returns a built-in layout, so the method never returns null or
                // throws for a template problem, unless the built-in method itself throws.
                return xmlConfigEpl;
            }
        }

        /// <summary>
        /// Return Default Address Label EPL Layout "*:\ProgramData\PELVAVIO\FDME\Templates\TorreLio_EPLConfig_AddressLabel.xml" <para />
        /// if it does not exist.
        /// </summary>
        /// <returns>string</returns>
        internal string GetXmlConfigEplAddressLabelDefault()
        {
            // Builds the address label layout in memory: a DocumentFormat root holding one Lines
            // element whose EplInstruction children each carry a type (EplInstruction, Literal,
            // Variable or Line), a Name, a display flag and the EPL command text in CDATA.
            string xmlDocumentEpl;
            var xmlDocumentConfigEpl = new StringBuilder();

            // Append adds no line breaks, so the finished string is one line. The leading spaces
            // in later appends are kept only as indentation inside that line.
            xmlDocumentConfigEpl.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
            xmlDocumentConfigEpl.Append("<DocumentFormat xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");
            xmlDocumentConfigEpl.Append("  <Lines>");

            // q800 sets the EPL label width to 800 dots, and N clears the image buffer. Both must
            // come before any drawing command, which is why they are the first two entries.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl1\"><![CDATA[q800]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl2\"><![CDATA[N]]></EplInstruction>");

            // Logo
            xmlDocumentConfigEpl.Append("    <!--- With Logo stored in printer -->");
            // The stored-graphic logo entry sits inside an XML comment, so the parser ignores it
            // and only the text literal below draws the logo area.
            xmlDocumentConfigEpl.Append("    <!--- <EplInstruction display=\"Y\" type=\"Literal\" Name=\"Logo\"><![CDATA[GG0010,0035,\"tntlogo\"]]></EplInstruction> -->");
            xmlDocumentConfigEpl.Append("    <!--- Without logo stored in printer display PELVAVIO literal -->");
            // In EPL A commands the fields are x, y, rotation, font, horizontal and vertical
            // multiplier, N or R for normal or reverse, then the data. This one prints the quoted
            // text at x 50, y 60 in font 3, enlarged four times each way.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"Logo\"><![CDATA[A0050,0060,0,3,4,4,N,\"PELVAVIO\"]]></EplInstruction>");

            // Parte superior izquierda. Recuadro principal
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit1\"><![CDATA[A0016,0180,0,1,1,1,N,\"Con No\"]]></EplInstruction>");
            // Variable entries end after the N, R and trailing comma with no data, unlike
            // literals, which carry their quoted text. An empty maxLength is left blank on most
            // variables.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"consignmentNumber\"><![CDATA[A0020,0200,0,4,2,2,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit2\"><![CDATA[A0016,0260,0,1,1,1,N,\"Piece\"]]></EplInstruction>");
            // Piece and Weight share the y of 260 for the label and 280 for the value, and sit
            // side by side at x 20 and x 210.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"pieceNumber\"><![CDATA[A0020,0280,0,1,2,2,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit3\"><![CDATA[A0210,0260,0,1,1,1,N,\"Weight\"]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <!--- weightDisplay needs printed in reverse when renderInstrucions = highlighted (above 25 kg). Then \"R\" will be changed by \"N\" as appropiate -->");
            // The seventh field is R here, so by default the weight is printed white on black;
            // literals and other variables use N.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"weightDisplay\"><![CDATA[A0210,0280,0,1,2,2,R,]]></EplInstruction>");
            // Parte superior derecha. lit4, lit5, lit6,lit7&product lit5 variable option, lit6 variable originDepot&collectionDate, weight&lit7 Pickupdate
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit4\"><![CDATA[A0435,0180,0,1,1,1,N,\"Service\"]]></EplInstruction>");
            // product and specialInstructions are the only entries with a numeric maxLength, 25
            // and 60.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"25\" type=\"Variable\" Name=\"product\"><![CDATA[A0440,0200,0,3,1,2,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit5\"><![CDATA[A0435,0250,0,1,1,1,N,\"Option\"]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"options\"><![CDATA[A0440,0270,0,2,2,2,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit6\"><![CDATA[A0435,0331,0,1,1,1,N,\"Origin\"]]></EplInstruction>");
            // The origin depot value at x 515, y 335 sits beside its Origin caption at x 435, y
            // 331, rather than below it like most fields.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"originDepot\"><![CDATA[A0515,0335,0,4,2,2,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit7\"><![CDATA[A0650,0331,0,1,1,1,N,\"Pickup Date\"]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"collectionDate\"><![CDATA[A0650,0351,0,2,1,1,N,]]></EplInstruction>");

            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit8\"><![CDATA[A0016,0331,0,1,1,1,N,\"Customer Reference\"]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"pieceReference\"><![CDATA[A0020,0355,0,2,1,1,N,]]></EplInstruction>");

            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit9\"><![CDATA[A0016,0390,0,1,1,1,N,\"S/R Account No\"]]></EplInstruction>");
            // Account number and account country are two separate variables on one row at y 385,
            // at x 180 and x 395.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"accountNumber\"><![CDATA[A0180,0385,0,3,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"accountCountry\"><![CDATA[A0395,0385,0,3,1,1,N,]]></EplInstruction>");
            // sender
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit10\"><![CDATA[A0016,0427,0,1,1,1,N,\"Sender\"]]></EplInstruction>");
            // The sender block steps down the left column: name at y 452 in font 3, then address
            // lines every 30 dots at y 487, 517 and 547 in font 2.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderName\"><![CDATA[A0016,0452,0,3,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderAddressLine1\"><![CDATA[A0016,0487,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderAddressLine2\"><![CDATA[A0016,0517,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <!--- Sender Town and Sender postcode will be joined -->");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderTownSenderPostcode\"><![CDATA[A0016,0547,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderCountry\"><![CDATA[A0395,0427,0,3,1,1,N,]]></EplInstruction>");
            // receiver
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit11\"><![CDATA[A0016,0592,0,1,1,1,N,\"Receiver\"]]></EplInstruction>");
            // The receiver block repeats the sender pattern 165 dots lower, from y 617, with a
            // third address line, so the joined town and postcode drops to y 742.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryName\"><![CDATA[A0016,0617,0,3,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine1\"><![CDATA[A0016,0652,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine2\"><![CDATA[A0016,0682,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine3\"><![CDATA[A0016,0712,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <!--- Delivery Town and Delivery postcode will be joined -->");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryTownDeliveryPostcode\"><![CDATA[A0016,0742,0,2,1,1,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryCountry\"><![CDATA[A0395,0592,0,3,1,1,N,]]></EplInstruction>");
            // SI
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit18\"><![CDATA[A0016,0838,0,1,1,1,N,\"Special Instructions:\"]]></EplInstruction>");
            // The vertical multiplier of 2 doubles the height of the special instructions text,
            // which starts at y 853, just below its caption at y 838.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"60\" type=\"Variable\" Name=\"specialInstructions\"><![CDATA[A0016,0853,0,2,1,2,N,]]></EplInstruction>");
            // barcode
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"barcode\"><![CDATA[B0110,0900,0,3,0003,0009,0210,N,]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"barcode\"><![CDATA[A350,1115,0,3,1,1,N,]]></EplInstruction>");
            // toolbox
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"infToolBox\"><![CDATA[A0050,1155,0,1,1,1,N,]]></EplInstruction>");

            // Routing Label Text
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit20\"><![CDATA[A0240,0010,0,4,2,2,N,\"PELVAVIO Address Label\"]]></EplInstruction>");
            // These literals fill the top band above line1 at y 170, to the right of the vertical
            // divider line1v at x 230.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit21\"><![CDATA[A0240,0080,0,4,1,2,N,\"* Replace with routing label * \"]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit22\"><![CDATA[A0435,0426,0,1,1,1,N,\"Routing\"]]></EplInstruction>");

            // Font 5 with both multipliers at 6 prints one large letter at x 525, y 476, which
            // lies inside the area that lineEsp2 covers.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit23\"><![CDATA[A0525,0476,0,5,6,6,N,\"P\"]]></EplInstruction>");

            //  Input Variables
            xmlDocumentConfigEpl.Append("    <!--- Variables not in official label but returned by Express Label -->");
            // The two province variables are marked display N and have empty CDATA, so they carry
            // no EPL command of their own.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"SenderProvince\"><![CDATA[]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryProvince\"><![CDATA[]]></EplInstruction>");
            // Lines
            xmlDocumentConfigEpl.Append("    <!--- Lines -->");
            // LO fields are x, y, horizontal length and vertical length in dots. Example: line1
            // runs from x 0 at y 170 for 799 dots across with a thickness of 4, spanning the
            // 800-dot width set by q800.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line1\"><![CDATA[LO0000,0170,0799,0004]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line2\"><![CDATA[LO0000,0320,0799,0004]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line3\"><![CDATA[LO0000,0416,0425,0004]]></EplInstruction>");
            // line4 is 425 dots wide and 1 dot high, starting at x 425, y 417, continuing the
            // 4-dot rule line3 to the right edge at a thinner weight.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line4\"><![CDATA[LO0425,0417,0425,0001]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line5\"><![CDATA[LO0000,0579,0425,0001]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line9\"><![CDATA[LO0000,0830,0799,0004]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line10\"><![CDATA[LO0000,0895,0799,0004]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line11\"><![CDATA[LO0000,1150,0799,0001]]></EplInstruction>");
            // Vertical rules swap the last two fields. line1v is 4 wide and 170 high at x 230,
            // from the top edge down to line1. line2v starts at x 425, y 170 and is 660 high, so
            // it ends at y 830, where line9 runs across.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line1v\"><![CDATA[LO0230,0000,0004,0170]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line2v\"><![CDATA[LO0425,0170,0004,0660]]></EplInstruction>");
            // LE draws in exclusive-OR mode, inverting whatever is already in its area. lineEsp1
            // covers x 429 to 829 and y 174 to 320, meeting line2 at y 320 over the Service and
            // Option block. lineEsp2 covers x 469 to 769 and y 456 to 786 around the large letter.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"lineEsp1\"><![CDATA[LE429,174,400,146]]></EplInstruction>");
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"lineEsp2\"><![CDATA[LE469,456,300,330]]></EplInstruction>");

            // P1 prints one copy of the built image, so it must stay the last instruction, after
            // every drawing entry.
            xmlDocumentConfigEpl.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl3\"><![CDATA[P1]]></EplInstruction>");

            xmlDocumentConfigEpl.Append("  </Lines>");
            xmlDocumentConfigEpl.Append("</DocumentFormat>");

            // The string is returned without being parsed here, so any mistake in the markup above
            // only shows up when a caller loads it.
            xmlDocumentEpl = xmlDocumentConfigEpl.ToString();

            return xmlDocumentEpl;
        }
    }
}
