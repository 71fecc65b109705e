/*
 * Supplies the XML layout definitions used to build labels: one method returns a hard-coded EPL
 * layout, and the other picks a ZPL layout by document type and account type. GetXmlConfigZPL
 * first looks for a template file under _TemplatePath. If that file is missing, or building the
 * path, reading or parsing throws, it returns one of three built-in layouts instead. Every return
 * in GetXmlConfigZPL sets UsedTemplate to the file path or to a string naming the built-in method,
 * so UsedTemplate reflects the latest call; GetXmlConfigEplBelronoDefault leaves it untouched.
 */
using System.IO;
using System.Text;

namespace PELVAVIO.Print.Utilities
{
	internal partial class LabelBuilder
	{
		#region Private Properties
		#endregion

		#region Internal Properties
		#endregion

		/// <summary>
		/// Builds the EPL layout as a single XML string with no line breaks, because Append adds no
		/// newline. Each EplInstruction carries a type (EplInstruction, Literal, Variable or Line),
		/// a Name and a printer command in CDATA. Literal commands end in quoted text, while
		/// Variable commands stop at a trailing comma with no data. Entries are appended in the
		/// order the printer receives them, from q800 and N through to P1.
		/// </summary>
		internal string GetXmlConfigEplBelronoDefault()
		{
			string str;
			StringBuilder t = new StringBuilder();


			t.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>");
			t.Append("<DocumentFormat xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.w3.org/2001/XMLSchema\">");
			t.Append("  <Lines>");
			// q800 sets the label width to 800 dots, and the full-width rules respect it:
			// LO0000,0170,0799,0004 starts at x 0 and runs 799 dots, ending inside the width.
			t.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl1\"><![CDATA[q800]]></EplInstruction>");
			// N clears the printer's image buffer, so it has to come before every drawing entry;
			// placed later, it would wipe what was drawn before it.
			t.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl2\"><![CDATA[N]]></EplInstruction>");
			t.Append("    <!--- With Logo stored in printer -->");
			t.Append("    <!--- <EplInstruction display=\"Y\" type=\"Literal\" Name=\"Logo\"><![CDATA[GG0010,0035,\"tntlogo\"]]></EplInstruction> -->");
			t.Append("    <!--- Without logo stored in printer display PELVAVIO literal -->");
			// EPL A commands take x, y, rotation, font, horizontal and vertical multipliers, then
			// N for normal or R for reverse, and finally the data; here the data is the quoted
			// literal.
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"Logo\"><![CDATA[A0050,0060,0,3,4,4,N,\"PELVAVIO\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"marketDisplay\"><![CDATA[A0240,0010,0,4,2,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transportDisplay\"><![CDATA[A0340,0010,0,4,2,2,N,]]></EplInstruction>");
			// HAZARDOUS, freeCirculationDisplay, weightDisplay and clusterCode end in R, so they
			// print white on black; every other text entry uses N.
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"HAZARDOUS\"><![CDATA[A0240,0060,0,4,2,2,R,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"xrayDisplay\"><![CDATA[A0240,0115,0,4,2,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"freeCirculationDisplay\"><![CDATA[A0620,0010,0,5,2,3,R,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"sortSplitText\"><![CDATA[A0710,0010,0,5,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit1\"><![CDATA[A0016,0180,0,1,1,1,N,\"Con No\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"consignmentNumber\"><![CDATA[A0020,0200,0,4,2,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit2\"><![CDATA[A0016,0260,0,1,1,1,N,\"Piece\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"pieceNumber\"><![CDATA[A0020,0280,0,1,2,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit3\"><![CDATA[A0210,0260,0,1,1,1,N,\"Weight\"]]></EplInstruction>");
			t.Append("    <!--- weightDisplay needs printed in reverse when renderInstrucions = highlighted (above 25 kg). Then \"R\" will be changed by \"N\" as appropiate -->");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"weightDisplay\"><![CDATA[A0210,0280,0,1,2,2,R,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit4\"><![CDATA[A0435,0180,0,1,1,1,N,\"Service\"]]></EplInstruction>");
			// product (25) and specialInstructions (60) are the only entries with a numeric
			// maxLength; every other Variable has an empty maxLength attribute.
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"25\" type=\"Variable\" Name=\"product\"><![CDATA[A0440,0200,0,3,1,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit5\"><![CDATA[A0435,0250,0,1,1,1,N,\"Option\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"options\"><![CDATA[A0440,0270,0,2,2,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit6\"><![CDATA[A0435,0331,0,1,1,1,N,\"Origin\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"originDepot\"><![CDATA[A0515,0335,0,4,2,2,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit7\"><![CDATA[A0650,0331,0,1,1,1,N,\"Pickup Date\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"collectionDate\"><![CDATA[A0650,0351,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit8\"><![CDATA[A0016,0331,0,1,1,1,N,\"Customer Reference\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"pieceReference\"><![CDATA[A0020,0355,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit9\"><![CDATA[A0016,0390,0,1,1,1,N,\"S/R Account No\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"accountNumber\"><![CDATA[A0180,0385,0,3,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"accountCountry\"><![CDATA[A0395,0385,0,3,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit10\"><![CDATA[A0016,0427,0,1,1,1,N,\"Sender\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderName\"><![CDATA[A0016,0452,0,3,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderAddressLine1\"><![CDATA[A0016,0487,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderAddressLine2\"><![CDATA[A0016,0517,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <!--- Sender Town and Sender postcode will be joined -->");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderTownSenderPostcode\"><![CDATA[A0016,0547,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"SenderCountry\"><![CDATA[A0395,0427,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit11\"><![CDATA[A0016,0592,0,1,1,1,N,\"Receiver\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryName\"><![CDATA[A0016,0617,0,3,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine1\"><![CDATA[A0016,0652,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine2\"><![CDATA[A0016,0682,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryAddressLine3\"><![CDATA[A0016,0712,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <!--- Delivery Town and Delivery postcode will be joined -->");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryTownDeliveryPostcode\"><![CDATA[A0016,0742,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryCountry\"><![CDATA[A0395,0592,0,2,1,1,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit12\"><![CDATA[A0016,0786,0,1,1,1,N,\"PostCode /\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit13\"><![CDATA[A0016,0806,0,1,1,1,N,\"Cluster code\"]]></EplInstruction>");
			// clusterCode is printed reversed in font 5 at (165,774); the hidden microzone entry
			// further down repeats exactly this command.
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"clusterCode\"><![CDATA[A0165,0774,0,5,1,1,R,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit14\"><![CDATA[A0435,0400,0,1,1,1,N,\"Routing\"]]></EplInstruction>");
			// The four routing slots step down 70 dots each, at y 400, 470, 540 and 610;
			// sortLocationCode follows at y 685, just below line6 at y 677.
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots0\"><![CDATA[A0550,0400,0,4,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots1\"><![CDATA[A0550,0470,0,4,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots2\"><![CDATA[A0550,0540,0,4,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"transitDepots3\"><![CDATA[A0550,0610,0,4,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit15\"><![CDATA[A0435,0707,0,1,1,1,N,\"Sort\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"sortLocationCode\"><![CDATA[A0520,0685,0,4,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit16\"><![CDATA[A0435,0775,0,1,1,1,N,\"Dest\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit17\"><![CDATA[A0435,0791,0,1,1,1,N,\"Depot\"]]></EplInstruction>");
			t.Append("    <!--- Destination depot will be joined with dueDayOfMonth -->");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"DDdepotCodeDDdueDayOfMonth\"><![CDATA[A0520,0758,0,4,2,3,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Literal\" Name=\"lit18\"><![CDATA[A0016,0838,0,1,1,1,N,\"Special Instructions:\"]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"60\" type=\"Variable\" Name=\"specialInstructions\"><![CDATA[A0016,0853,0,2,1,2,N,]]></EplInstruction>");
			// B draws the bar code at (110,900), 210 dots tall, so it ends at y 1110. Its final N
			// turns off the printer's human-readable line. Two entries share the Name barcode:
			// this one and the next, which prints the value as text at y 1115, just under the
			// bars.
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"barcode\"><![CDATA[B0110,0900,0,1,0003,0003,0210,N,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"barcode\"><![CDATA[A200,1115,0,3,1,1,N,]]></EplInstruction>");
			// infToolBox sits at y 1155, just below the thin rule line11 at y 1150.
			t.Append("    <EplInstruction display=\"Y\" maxLength=\"\" type=\"Variable\" Name=\"infToolBox\"><![CDATA[A0050,1155,0,1,1,1,N,]]></EplInstruction>");
			t.Append("");
			t.Append("    <!--- Variables not in official label but returned by Express Label -->");
			// These display N entries remain in the layout with empty CDATA, except microzone,
			// which carries a copy of clusterCode's command.
			t.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"SenderProvince\"><![CDATA[]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"DeliveryProvince\"><![CDATA[]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"microzone\"><![CDATA[A0165,0774,0,5,1,1,R,]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"cashAmount\"><![CDATA[]]></EplInstruction>");
			t.Append("		<EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"bulkShipment\"><![CDATA[]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"N\" maxLength=\"\" type=\"Variable\" Name=\"legalComments\"><![CDATA[]]></EplInstruction>");
			t.Append("    <!--- Lines -->");
			// LO takes x, y, width and height in dots: a height of 0004 gives the heavy horizontal
			// rules and 0001 the thin ones.
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line1\"><![CDATA[LO0000,0170,0799,0004]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line2\"><![CDATA[LO0000,0320,0799,0004]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line3\"><![CDATA[LO0000,0416,0425,0004]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line4\"><![CDATA[LO0425,0390,0400,0001]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line5\"><![CDATA[LO0000,0579,0425,0001]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line6\"><![CDATA[LO0425,0677,0400,0001]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line7\"><![CDATA[LO0000,0762,0425,0004]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line8\"><![CDATA[LO0425,0750,0400,0001]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line9\"><![CDATA[LO0000,0830,0799,0004]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line10\"><![CDATA[LO0000,0895,0799,0004]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line11\"><![CDATA[LO0000,1150,0799,0001]]></EplInstruction>");
			// The vertical rules meet the horizontal ones. line1v runs from y 0 down 170 dots to
			// line1 at y 170. line2v starts at y 170 and runs 660 dots to y 830, where line9 lies.
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line1v\"><![CDATA[LO0230,0000,0004,0170]]></EplInstruction>");
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"line2v\"><![CDATA[LO0425,0170,0004,0660]]></EplInstruction>");
			// LE draws with exclusive OR. The box from (429,174), 400 wide and 146 tall, ends at
			// line2's y 320 and inverts the Service and Option text already drawn inside it.
			// Moving it ahead of those entries changes how the text and the box combine.
			t.Append("    <EplInstruction display=\"Y\" type=\"Line\" Name=\"lineEsp1\"><![CDATA[LE429,174,400,146]]></EplInstruction>");
			// P1 prints one label from the buffer, so it must stay the last instruction; anything
			// after it would not reach that label.
			t.Append("    <EplInstruction display=\"Y\" type=\"EplInstruction\" Name=\"epl3\"><![CDATA[P1]]></EplInstruction>");
			t.Append("  </Lines>");
			t.Append("</DocumentFormat>");

			str = t.ToString();

			return str;
		}

		/// <summary>
		/// Returns ZPL layout XML for the given document type and account type. It prefers a
		/// template file under _TemplatePath and falls back to a built-in layout, recording in
		/// UsedTemplate which one was used. File contents are returned as read; the parse only
		/// serves to validate them.
		/// </summary>
		internal string GetXmlConfigZPL(PELVAVIO.Shipping.BusinessObjects.Print.DocumentType myDocumentType, Shipping.BusinessObjects.Print.PELVAVIOAccountType myPELVAVIOEntityType)
		{
			// Any exception inside the try lands in the catch, which repeats the built-in
			// selection and discards the exception. This covers Path.Combine rejecting a null
			// _TemplatePath, a file open or read failure, and malformed XML.
			try
			{
				string myXmlConfigHeader;

				// ScaleMessages takes priority over the account type, so a PELVAVIO_GB account
				// still gets the Belrono file for this document type.
				if (myDocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS)
					myXmlConfigHeader = Path.Combine(_TemplatePath, "TorreLio_ZPLConfig_Belrono.xml");
				else
				{
					// LABELS is handled above, so here UK_National picks the UK domestic file.
					// Placing default before the case does not affect matching in C#.
					switch (myPELVAVIOEntityType)
					{
						// Every account type other than PELVAVIO_GB, including values added to the
						// enum later, uses the address label file.
						default:
							myXmlConfigHeader = Path.Combine(_TemplatePath, "TorreLio_ZPLConfig_AddressLabel.xml");
							break;
						case Shipping.BusinessObjects.Print.PELVAVIOAccountType.UK_National:
							myXmlConfigHeader = Path.Combine(_TemplatePath, "TorreLio_ZPLConfig_UK_Domestic.xml");
							break;

					}
				}
				// File.Exists returns false instead of throwing for a missing file, a null path or
				// a path it cannot check, so those cases take the else branch rather than the
				// catch.
				if (File.Exists(myXmlConfigHeader))
				{
					// The whole file is read as text; StreamReader defaults to UTF-8 and honours a
					// byte order mark.
					FileStream ArchC = new FileStream(myXmlConfigHeader, FileMode.Open, FileAccess.Read);
					StreamReader ReaderC = new StreamReader(ArchC);
					string xmlString;
					xmlString = ReaderC.ReadToEnd();
					ReaderC.Close();
					ArchC.Close();
					// The parsed XDocument is thrown away. Parsing only forces malformed XML to
					// throw, which sends control to the catch, so a broken file yields the
					// built-in layout instead of being returned.
					System.Xml.Linq.XDocument xmlDoc = System.Xml.Linq.XDocument.Parse(xmlString);
					// UsedTemplate is assigned only after the parse succeeds, so a file that fails
					// to parse is never recorded as used.
					UsedTemplate = myXmlConfigHeader;
					// The raw file text is returned rather than a re-serialised document, so its
					// whitespace and formatting are kept exactly as in the file.
					return xmlString;
				}
				else
				{
					// The fallback choice mirrors the file choice above: ScaleMessages first
					// regardless of account type, then PELVAVIO_GB, then every other account type.
					// Changing one selection without the other makes the recorded layout disagree
					// with the file that would have been used.
					if (myDocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS)
					{
						string x = GetXmlConfigZplBelronoDefault();
						UsedTemplate = "Internal - GetXmlConfigZplBelronoDefault()";
						return x;
					}
					else
					{
						// The account choice matches the file branch: UK_National gets
						// GetXmlConfigZplUKDomestic, and any other value gets the address label
						// default.
						switch (myPELVAVIOEntityType)
						{
							default:
								string x = GetXmlConfigZplAddressLabelDefault();
								UsedTemplate = "Internal - GetXmlConfigZplAddressLabelDefault()";
								return x;

							case Shipping.BusinessObjects.Print.PELVAVIOAccountType.UK_National:
								string y = GetXmlConfigZplUKDomestic();
								UsedTemplate = "Internal - GetXmlConfigZplUKDomestic()";
								return y;
						}
					}
				}

			}
			catch
			{
				// For example, a LABELS request whose Belrono file holds malformed XML ends up
				// here. It returns GetXmlConfigZplBelronoDefault, and UsedTemplate names that
				// method rather than the file.
				if (myDocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LABELS)
				{
					string x = GetXmlConfigZplBelronoDefault();
					UsedTemplate = "Internal - GetXmlConfigZplBelronoDefault()";
					return x;
				}
				else
				{
					// A non-LABELS UK_National request whose file exists but cannot be opened
					// returns GetXmlConfigZplUKDomestic here; every other account type returns the
					// address label default.
					switch (myPELVAVIOEntityType)
					{
						default:
							string x = GetXmlConfigZplAddressLabelDefault();
							UsedTemplate = "Internal - GetXmlConfigZplAddressLabelDefault()";
							return x;

						case Shipping.BusinessObjects.Print.PELVAVIOAccountType.UK_National:
							string y = GetXmlConfigZplUKDomestic();
							UsedTemplate = "Internal - GetXmlConfigZplUKDomestic()";
							return y;
					}
				}
			}
		}
	}
}
