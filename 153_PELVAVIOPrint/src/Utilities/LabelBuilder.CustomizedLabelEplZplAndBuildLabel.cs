/*
 * Turns a label response and a print template into printer output. BuildLabel decodes the Base64
 * request data and deserializes it. It then looks up a template and, by output format, calls the
 * ZPL, EPL, PDF or XPS builder, Base64-encoding the two text formats. GetEPL and GetZPL walk an
 * XML template and collect keyed command strings, resolving each variable item through
 * GetFieldValues, which returns a value with a display flag such as "no", "yes" or "highlighted".
 * GetZPLLogo supplies GetZPL's logo commands, and GetGraphicElement draws one field onto a
 * PdfSharp surface using the same value-and-flag pair.
 */
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Drawing;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using PELVAVIO.Print.Models.Belrono;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Print.Templates;
using System.Linq;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Utilities
{
    internal partial class LabelBuilder
    {
        /// <summary>
        /// Determines the dimension of an element from the template and applies it
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="myObject"></param>
        /// <param name="element"></param>
        /// <param name="fieldValue"></param>
        /// <param name="myPrintedAccountType"></param>
        /// <returns></returns>
        internal XGraphics GetGraphicElement(XGraphics gfx, labelResponseConsignment myObject, XElement element, string[] fieldValue, PrintedAccountType myPrintedAccountType)
        {
            // The two validity flags gate drawing. Text is drawn only when all five text children
            // are present and non-empty, and the box only when all four rectangle children are. A
            // partly filled group is ignored and its numbers stay at zero.
            bool areValidtextValues = false;
            bool areValidrectangleValues = false;
            double xText = 0;
            double yText = 0;
            double fontSize = 0;
            double xRectangle = 0;
            double yRectangle = 0;
            double width = 0;
            double height = 0;
            string fontFamilyName = "";
            string fontStyle = "";
            string val = "";

            // fieldValue[0] holds the resolved value and fieldValue[1] the display flag, in the
            // shape GetFieldValues returns. An empty value falls back to the template's
            // defaultValue child, so a fixed caption can still print when the data has nothing for
            // it.
            if (string.IsNullOrEmpty(fieldValue[0]))
            {
                if (element.Descendants("defaultValue").Any() 
                    && !string.IsNullOrEmpty(element.Element("defaultValue").Value)
                    )
                {
                    val = element.Element("defaultValue").Value;
                }
                else
                {
                    val = "";
                }
            }
            else
            {
                // A numeric maxLength child trims the value through _Utilities.GetSubstring. A
                // missing, empty or non-numeric maxLength leaves the value whole, and a
                // defaultValue taken on the empty branch is never trimmed.
                if (element.Descendants("maxLength").Any())
                {
                    if (!string.IsNullOrEmpty(element.Element("maxLength").Value))
                    {
                        int maxLength;
                        bool isNumeric = int.TryParse(element.Element("maxLength").Value, out maxLength);
                        if (isNumeric)
                        {
                            val = _Utilities.GetSubstring(fieldValue[0], maxLength);
                        }
                        else
                        {
                            val = fieldValue[0];
                        }
                    }
                    else
                    {
                        val = fieldValue[0];
                    }
                }
                else
                {
                    val = fieldValue[0];
                }

            }

            // Presence is checked first and emptiness second. An element that lacks any one of the
            // five text children, or has one of them blank, is not drawn as text at all.
            if (element.Descendants("x").Any() &&
                element.Descendants("y").Any() &&
                element.Descendants("fontSize").Any() &&
                element.Descendants("fontFamilyName").Any() &&
                element.Descendants("fontStyle").Any()
                )
            {
                if (!string.IsNullOrEmpty(element.Element("x").Value) &&
                    !string.IsNullOrEmpty(element.Element("y").Value) &&
                    !string.IsNullOrEmpty(element.Element("fontSize").Value) &&
                    !string.IsNullOrEmpty(element.Element("fontFamilyName").Value) &&
                    !string.IsNullOrEmpty(element.Element("fontStyle").Value)
                    )
                {
                    areValidtextValues = true;
                    xText = Convert.ToDouble(element.Element("x").Value);
                    yText = Convert.ToDouble(element.Element("y").Value);
                    fontSize = Convert.ToDouble(element.Element("fontSize").Value);
                    fontFamilyName = element.Element("fontFamilyName").Value;
                    fontStyle = element.Element("fontStyle").Value;
                }
            }
            // The rectangle group is read independently of the text group, and only highlighted
            // fields use it.
            if (element.Descendants("rectangleX").Any() &&
                element.Descendants("rectangleY").Any() &&
                element.Descendants("rectangleWidth").Any() &&
                element.Descendants("rectangleHeight").Any()
                )
            {
                if (!string.IsNullOrEmpty(element.Element("rectangleX").Value) &&
                    !string.IsNullOrEmpty(element.Element("rectangleY").Value) &&
                    !string.IsNullOrEmpty(element.Element("rectangleWidth").Value) &&
                    !string.IsNullOrEmpty(element.Element("rectangleHeight").Value)
                    )
                {
                    areValidrectangleValues = true;

                    xRectangle = Convert.ToDouble(element.Element("rectangleX").Value);
                    yRectangle = Convert.ToDouble(element.Element("rectangleY").Value);
                    width = Convert.ToDouble(element.Element("rectangleWidth").Value);
                    height = Convert.ToDouble(element.Element("rectangleHeight").Value);
                }
            }

            // The flag is lowercased before this comparison, so any casing of highlighted behaves
            // alike. A flag other than highlighted or yes, such as the default no, draws nothing.
            if (fieldValue[1].ToLower() == "highlighted")
            {
                if (areValidrectangleValues)
                {
                    // The filled black box is drawn before the text, so the white text painted
                    // next lands on top of it. Swapping the two calls would leave the text hidden
                    // under the box, and an invalid text group leaves only the empty box.
                    gfx.DrawRectangle(XBrushes.Black, xRectangle, yRectangle, width, height);
                    if (areValidtextValues)
                    {
                        gfx.DrawString(val, _Utilities.GetFont(fontFamilyName, fontSize, fontStyle), XBrushes.White, xText, yText, XStringFormats.TopLeft);
                    }
                }
                else
                {
                    // Without a valid box, a highlighted field falls back to ordinary black text
                    // instead of failing.
                    if (areValidtextValues)
                    {
                        gfx.DrawString(val, _Utilities.GetFont(fontFamilyName, fontSize, fontStyle), XBrushes.Black, xText, yText, XStringFormats.TopLeft);
                    }
                }
            }
            // A plain yes flag ignores any rectangle values and draws black text.
            // XStringFormats.TopLeft anchors the text's top-left corner at (x, y).
            if (fieldValue[1].ToLower() == "yes")
            {
                if (areValidtextValues)
                {
                    gfx.DrawString(val, _Utilities.GetFont(fontFamilyName, fontSize, fontStyle), XBrushes.Black, xText, yText, XStringFormats.TopLeft);
                }
            }
            // The same XGraphics instance that came in is returned, so several elements can be
            // drawn in turn onto one page surface.
            return gfx;

        }



        /// <summary>
        /// Builds the EPL, given a specific template
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="PELVAVIO_Logo_File_Name"></param>
        /// <param name="xDocEPL"></param>
        /// <param name="pieceLabelData"></param>
        /// <param name="InfoToolbox"></param>
        /// <param name="myDocumentType"></param>
        /// <param name="myPrintedAccountType"></param>
        /// <param name="Consolidation"></param>
        /// <returns>
        /// An epl template dictionary filled with data
        /// </returns>
        internal Dictionary<string, string> GetEPL(labelResponseConsignment myObject, string PELVAVIO_Logo_File_Name, XDocument xDocEPL, int pieceLabelData, string InfoToolbox, DocumentType myDocumentType, PrintedAccountType myPrintedAccountType, PELVAVIOAccountType myPELVAVIOEntityType, string Consolidation)
        {
            // Each item type has its own counter, so keys come out as lit0, lit1, lin0, epl0, var0
            // and so on. Because the prefixes differ, keys of different types never collide and
            // Add never meets a duplicate.
            Dictionary<string, string> eplDictionary = new Dictionary<string, string>();
            int eplDictionaryIndexLiteral = 0;
            int eplDictionaryIndexInstruction = 0;
            int eplDictionaryIndexVariable = 0;
            int eplDictionaryIndexLine = 0;
            // Elements().Elements().Elements() yields the grandchildren of the root element.
            // Template items must therefore sit exactly two levels below the root, and items at
            // any other depth are not visited.
            foreach (XElement element in xDocEPL.Elements().Elements().Elements())
            {
                string attDisplay = "";
                string attType = "";
                string attName = "";
                string attMaxLength = "";

                // Attribute names are matched case-insensitively and all four values are
                // lowercased, which makes the type, name and display checks below
                // case-insensitive. Unknown attributes are ignored and missing ones stay empty.
                foreach (XAttribute attributes in element.Attributes())
                {
                    switch (attributes.Name.ToString().ToLower())
                    {
                        case "display": attDisplay = attributes.Value.ToLower(); break;
                        case "type": attType = attributes.Value.ToLower(); break;
                        case "name": attName = attributes.Value.ToLower(); break;
                        case "maxlength": attMaxLength = attributes.Value.ToLower(); break;
                    }
                }

                // Only items marked display="y", in any casing, are emitted. Any other value, or
                // no display attribute at all, drops the item.
                if (attDisplay == "y")
                {
                    switch (attType)
                    {
                        // Literal, line and EPL instruction items copy the element text unchanged
                        // and differ only in their key prefix. An unrecognized type adds nothing.
                        case "literal":
                            eplDictionary.Add("lit" + eplDictionaryIndexLiteral, element.Value);
                            eplDictionaryIndexLiteral++;
                            break;
                        case "line":
                            eplDictionary.Add("lin" + eplDictionaryIndexLine, element.Value);
                            eplDictionaryIndexLine++;
                            break;
                        case "eplinstruction":
                            eplDictionary.Add("epl" + eplDictionaryIndexInstruction, element.Value);
                            eplDictionaryIndexInstruction++;
                            break;
                        case "variable":
                            {
                                // GetFieldValues returns {value, flag}. Unknown names, and data
                                // missing from the response, give {"", "no"}, which this branch
                                // skips.
                                string[] fieldValues = GetFieldValues(myObject, attName, pieceLabelData, InfoToolbox, myDocumentType, myPrintedAccountType, myPELVAVIOEntityType, Consolidation);
                                // This flag comparison is exact, so a flag in other casing is
                                // dropped here even though the weight branch below lowercases it.
                                if (fieldValues[1] == "yes" || fieldValues[1] == "highlighted")
                                {
                                    // Removing every double quote and trimming turns the template
                                    // text into a bare command prefix, so the value can be
                                    // re-quoted the same way each time. For example,
                                    // A10,20,0,3,1,1,N," becomes A10,20,0,3,1,1,N, once the
                                    // trailing quote turns into a space and is trimmed.
                                    string dictionaryLine = element.Value;
                                    dictionaryLine = dictionaryLine.Replace('"', ' ').Trim();

                                    int maxLength;
                                    // When maxlength parses as an integer, the value is trimmed
                                    // through _Utilities.GetSubstring before any quoting or
                                    // escaping. An empty or non-numeric attribute leaves the value
                                    // whole.
                                    bool isNumeric = int.TryParse(attMaxLength, out maxLength);
                                    if (isNumeric)
                                    {
                                        fieldValues[0] = _Utilities.GetSubstring(fieldValues[0], maxLength);
                                    }
                                    // attName was lowercased when read, so the weight field is
                                    // recognized in any template casing.
                                    if (attName == "weightdisplay")
                                    {
                                        // The last two characters are cut from the command,
                                        // measured on the cleaned command text, and the command then
                                        // ends in R (reverse) for highlighted or N (normal),
                                        // followed by the quoted value. For example, a cleaned command
                                        // of length 20 keeps its first 18 characters.
                                        dictionaryLine = dictionaryLine.Substring(0, dictionaryLine.Length - 2);
                                        if (fieldValues[1].ToLower() == "highlighted")
                                        {
                                            // The weight value goes inside the quotes as is,
                                            // without the backslash and quote escaping that the
                                            // general branch applies.
                                            eplDictionary.Add("var" + eplDictionaryIndexVariable, dictionaryLine + "R,\"" + fieldValues[0] + "\"");
                                        }
                                        else
                                        {
                                            eplDictionary.Add("var" + eplDictionaryIndexVariable, dictionaryLine + "N,\"" + fieldValues[0] + "\"");
                                        }
                                    }
                                    else
                                    {
                                        // The value is appended in quotes directly after the
                                        // cleaned command prefix, with backslashes and double
                                        // quotes inside it escaped.
                                        eplDictionary.Add("var" + eplDictionaryIndexVariable, dictionaryLine + "\"" + fieldValues[0].Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
                                    }

                                    // In this method every path through the displayed-variable
                                    // block adds one entry, so var keys stay contiguous from var0.
                                    eplDictionaryIndexVariable++;
                                }
                            }
                            break;
                    }
                }
            }
            // A template with no displayed items yields an empty dictionary.
            return eplDictionary;
        }

        /// <summary>
        /// Builds the ZPL, given a specific template
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="PELVAVIO_Logo_File_Name"></param>
        /// <param name="xDocZPL"></param>
        /// <param name="pieceLabelData"></param>
        /// <param name="InfoToolbox"></param>
        /// <param name="myDocumentType"></param>
        /// <param name="myPrintedAccountType"></param>
        /// <param name="Consolidation"></param>
        /// <returns>
        /// A zpl template dictionary filled with data
        /// </returns>
        internal Dictionary<string, string> GetZPL(labelResponseConsignment myObject, string PELVAVIO_Logo_File_Name, XDocument xDocZPL, int pieceLabelData, string InfoToolbox, DocumentType myDocumentType, PrintedAccountType myPrintedAccountType, PELVAVIOAccountType myPELVAVIOEntityType, string Consolidation)
        {
            // This method uses the same key scheme as GetEPL, plus a logo prefix. One logo item
            // can contribute zero, one or two logo keys, depending on what GetZPLLogo returns.
            Dictionary<string, string> zplDictionary = new Dictionary<string, string>();
            int zplDictionaryIndexLiteral = 0;
            int zplDictionaryIndexInstruction = 0;
            int zplDictionaryIndexVariable = 0;
            int zplDictionaryIndexLine = 0;
            int zplDictionaryIndexLogo = 0;
            // As in GetEPL, only the root's grandchildren are visited.
            foreach (XElement element in xDocZPL.Elements().Elements().Elements())
            {
                string attDisplay = "";
                string attType = "";
                string attName = "";
                string attEnd = "";
                string attMaxLength = "";
                string attWidth = "";
                string attHeight = "";
                string attX = "";
                string attY = "";
                string attAlternative = "";

                // Only display and type are lowercased here. Name, end, maxlength, geometry and
                // alternative keep their template casing, which matters for end and alternative
                // because both are written into the output unchanged.
                foreach (XAttribute attributes in element.Attributes())
                {

                    switch (attributes.Name.ToString().ToLower())
                    {
                        case "display": attDisplay = attributes.Value.ToLower(); break;
                        case "type": attType = attributes.Value.ToLower(); break;
                        case "name": attName = attributes.Value; break;
                        case "end": attEnd = attributes.Value; break;
                        case "maxlength": attMaxLength = attributes.Value; break;
                        case "width": attWidth = attributes.Value; break;
                        case "height": attHeight = attributes.Value; break;
                        case "x": attX = attributes.Value; break;
                        case "y": attY = attributes.Value; break;
                        case "alternative": attAlternative = attributes.Value; break;
                    }
                }

                if (attDisplay == "y")
                {
                    switch (attType)
                    {
                        // Literal, line and ZPL instruction items copy the element text unchanged
                        // under their own prefixes. Any unrecognized type adds nothing.
                        case "literal":
                            zplDictionary.Add("lit" + zplDictionaryIndexLiteral, element.Value);
                            zplDictionaryIndexLiteral++;
                            break;
                        case "logo":
                            // The logo's position and size come from the x, y, width and height
                            // attributes. The alternative attribute supplies fallback ZPL for when
                            // the logo cannot be placed.
                            List<string> dictionaryLogoZPLStrings = GetZPLLogo(attX, attY, attWidth, attHeight, attAlternative, PELVAVIO_Logo_File_Name);
                            for (int i = 0; i < dictionaryLogoZPLStrings.Count; i++)
                            {
                                // Each returned string gets its own key in list order. This keeps
                                // the string that stores the graphic ahead of the command that
                                // recalls it.
                                zplDictionary.Add("logo" + zplDictionaryIndexLogo, dictionaryLogoZPLStrings[i]);
                                zplDictionaryIndexLogo++;
                            }
                            break;
                        case "line":
                            zplDictionary.Add("lin" + zplDictionaryIndexLine, element.Value);
                            zplDictionaryIndexLine++;
                            break;
                        case "zplinstruction":
                            zplDictionary.Add("zpl" + zplDictionaryIndexInstruction, element.Value);
                            zplDictionaryIndexInstruction++;
                            break;
                        case "variable":
                            {
                                // Variables resolve through GetFieldValues as in GetEPL.
                                // GetFieldValues lowercases the name itself, so the unlowercased
                                // attName still matches, and a flag of no drops the item.
                                string[] fieldValues = GetFieldValues(myObject, attName, pieceLabelData, InfoToolbox, myDocumentType, myPrintedAccountType, myPELVAVIOEntityType, Consolidation);

                                if (fieldValues[1] == "yes" || fieldValues[1] == "highlighted")
                                {
                                    string dictionaryLine = element.Value;
                                    // Quotes are stripped and the text trimmed to form the prefix.
                                    // The value is then appended without quotes, followed by the
                                    // end attribute: prefix ^FO10,20^A0N,30,30^FD, value ABC and
                                    // end ^FS give ^FO10,20^A0N,30,30^FDABC^FS.
                                    dictionaryLine = dictionaryLine.Replace('"', ' ').Trim();

                                    int maxLength;
                                    // maxlength trims the value through _Utilities.GetSubstring
                                    // only when it parses as an integer.
                                    bool isNumeric = int.TryParse(attMaxLength, out maxLength);
                                    if (isNumeric)
                                    {
                                        fieldValues[0] = _Utilities.GetSubstring(fieldValues[0], maxLength);
                                    }

                                    // attName was not lowercased when read, so this check
                                    // lowercases it. A highlighted weight with no end attribute
                                    // emits only the prefix and leaves the value out. With an end
                                    // attribute it is built like any other variable.
                                    if (attName.ToLower() == "weightdisplay")
                                    {
                                        if (fieldValues[1].ToLower() == "highlighted")
                                        {
                                            if (attEnd == "")
                                            {
                                                zplDictionary.Add("var" + zplDictionaryIndexVariable, dictionaryLine);
                                            }
                                            else
                                            {
                                                zplDictionary.Add("var" + zplDictionaryIndexVariable, dictionaryLine + fieldValues[0] + attEnd);
                                            }
                                        }
                                        else
                                        {
                                            // A weight that is not highlighted is emitted only
                                            // when an end attribute is present. Without one, no
                                            // entry is added.
                                            if (attEnd != "")
                                            {
                                                zplDictionary.Add("var" + zplDictionaryIndexVariable, dictionaryLine + fieldValues[0] + attEnd);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        zplDictionary.Add("var" + zplDictionaryIndexVariable, dictionaryLine + fieldValues[0] + attEnd);
                                    }

                                    // This increment runs even when the weight branch added
                                    // nothing, so in that case the var keys skip a number.
                                    zplDictionaryIndexVariable++;
                                }
                                break;
                            }
                    }
                }
            }
            // Within each prefix, the counters keep the keys in template order.
            return zplDictionary;
        }

        /// <summary>
        /// Builds the ZPL Logo, given a specific template
        /// </summary>
        /// <param name="attX"></param>
        /// <param name="attY"></param>
        /// <param name="attWidth"></param>
        /// <param name="attHeight"></param>
        /// <param name="attAlternative"></param>
        /// <param name="PELVAVIO_Logo_File_Name"></param>
        /// <returns>
        /// A zpl Logo template dictionary filled with data
        /// </returns>
        internal List<string> GetZPLLogo(string attX, string attY, string attWidth, string attHeight, string attAlternative, string PELVAVIO_Logo_File_Name  )
        {
            // The result holds the graphic string plus its recall command when the logo can be
            // placed, the alternative alone as a fallback, or nothing.
            List<string> dictionaryZPLStrings = new List<string>();
            int LogoX = 0;
            int LogoY = 0;
            int LogoWidth = 0;
            int LogoHeight = 0;
            bool isValidLogo = false;

            // All four geometry attributes must be non-empty for a placed logo. Convert.ToInt32
            // then needs whole numbers, so a value like 10.5 throws a FormatException instead of
            // counting as invalid geometry.
            if (!string.IsNullOrEmpty(attX) &&
                !string.IsNullOrEmpty(attY) &&
                !string.IsNullOrEmpty(attWidth) &&
                !string.IsNullOrEmpty(attHeight)
                )
            {
                isValidLogo = true;
                LogoX = Convert.ToInt32(attX);
                LogoY = Convert.ToInt32(attY);
                LogoWidth = Convert.ToInt32(attWidth);
                LogoHeight = Convert.ToInt32(attHeight);
            }

            // Outcomes by case: a present file with valid geometry gives the stored graphic plus
            // its recall command. A present file with incomplete geometry gives the alternative if
            // one is set. A missing file with valid geometry also gives the alternative, and a
            // missing file with incomplete geometry gives an empty list.
            if (File.Exists(PELVAVIO_Logo_File_Name))
            {
                if (isValidLogo)
                {
                    System.Drawing.Image zplLogoImage = new Bitmap(PELVAVIO_Logo_File_Name);
                    // The image is scaled to the template's width and height before conversion, so
                    // the template, not the file, sets the printed logo size.
                    Bitmap zplLogoBitMap = _Utilities.GetResizedImage(zplLogoImage, LogoWidth, LogoHeight);
                    // The graphic is created under a fixed name, and the string CreateGRF returns
                    // is added first. That way it precedes the command that recalls the graphic by
                    // that same name.
                    string zplLabelTmpfilename = _Utilities.CreateGRF(zplLogoBitMap, "TNTZPLIM");
                    dictionaryZPLStrings.Add(zplLabelTmpfilename);
                    // ^FO sets the field origin at the template's x and y. ^XG recalls the stored
                    // graphic from the R: device at magnification 1 on both axes, and ^FS ends the
                    // field. For x 10 and y 20 the command starts with ^FO10,20.
                    string Imagedeclaration = "^FO" + LogoX + "," + LogoY + "^XGR:TNTZPLIM.GRF,1,1" + " ^FS";
                    dictionaryZPLStrings.Add(Imagedeclaration);
                }
                else
                {
                    if (!string.IsNullOrEmpty(attAlternative))
                    {
                        dictionaryZPLStrings.Add(attAlternative);
                    }
                }
            }
            else
            {
                if (isValidLogo)
                {
                    if (!string.IsNullOrEmpty(attAlternative))
                    {
                        dictionaryZPLStrings.Add(attAlternative);
                    }
                }
            }

            return dictionaryZPLStrings;
        }

        /// <summary>
        /// Gets the correpsonding field value 
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="fieldName"></param>
        /// <param name="pieceLabelData"></param>
        /// <param name="InfoToolbox"></param>
        /// <param name="myDocumentType"></param>
        /// <param name="myPrintedAccountType"></param>
        /// <param name="Consolidation"></param>
        /// <returns>
        /// A string with the corresponding field value from the user object
        /// </returns>
        internal string[] GetFieldValues(labelResponseConsignment myObject, string fieldName, int pieceLabelData, string InfoToolbox, DocumentType myDocumentType, PrintedAccountType myPrintedAccountType, PELVAVIOAccountType myPELVAVIOEntityType, string Consolidation)
        {
            // The default {"", "no"} is returned for unknown field names and whenever the data a
            // case needs is null. Both the EPL and the ZPL builders skip such items.
            string[] fieldValues = new string[2];
            fieldValues[0] = "";
            fieldValues[1] = "no";

            // Field names are matched case-insensitively. Each case checks the path to its data
            // for null before calling its helper, which supplies both the value and the flag.
            switch (fieldName.ToLower())
            {
                case "marketdisplay": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.marketDisplay != null) { fieldValues = GetMarketDisplay(myObject); } break;
                case "transportdisplay": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.transportDisplay != null) { fieldValues = GetTransportDisplay(myObject); } break;
                case "hazardous": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.option != null) { fieldValues = GetHazardous(myObject); } break;
                case "xraydisplay": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.xrayDisplay != null) { fieldValues = GetXrayDisplay(myObject); } break;
                case "freecirculationdisplay": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.freeCirculationDisplay != null) { fieldValues = GetFreeCirculationDisplay(myObject); } break;
                case "sortsplittext": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sortSplitText != null) { fieldValues = GetSortSplitText(myObject); } break;
                case "consignmentnumber": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.consignmentNumber != null) { fieldValues = GetConsignmentNumber(myObject); } break;
                // Piece cases index myObject.pieceLabelData directly, so pieceLabelData must be a
                // valid index into that array. Only the selected entry and its field are
                // null-checked.
                case "piecenumber": if (myObject != null && myObject.pieceLabelData[pieceLabelData] != null && myObject.pieceLabelData[pieceLabelData].pieceNumber != null) { fieldValues = GetpieceNumber(myObject, pieceLabelData, myDocumentType, Consolidation); } break;
                case "weightdisplay": if (myObject != null && myObject.pieceLabelData[pieceLabelData] != null && myObject.pieceLabelData[pieceLabelData].weightDisplay != null) { fieldValues = GetweightDisplay(myObject, pieceLabelData); } break;
                case "product": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.product != null) { fieldValues = Getproduct(myObject); } break;
                case "options": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.option != null) { fieldValues = Getoptions(myObject); } break;
                case "origindepot": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.originDepot != null) { fieldValues = GetoriginDepot(myObject); } break;
                case "collectiondate": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.collectionDate != null) { fieldValues = GetcollectionDate(myObject); } break;
                case "piecereference": if (myObject != null && myObject.pieceLabelData[pieceLabelData] != null && myObject.pieceLabelData[pieceLabelData].pieceReference != null) { fieldValues = GetpieceReference(myObject, pieceLabelData); } break;
                case "accountnumber": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.account != null && myObject.consignmentLabelData.account.accountNumber != null) { fieldValues = GetaccountNumber(myObject, myPrintedAccountType); } break;
                case "sendername": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sender != null && myObject.consignmentLabelData.sender.name != null) { fieldValues = GetSenderName(myObject); } break;
                case "senderaddressline1": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sender != null && myObject.consignmentLabelData.sender.addressLine1 != null) { fieldValues = GetSenderAddressLine1(myObject); } break;
                case "senderaddressline2": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sender != null && myObject.consignmentLabelData.sender.addressLine2 != null) { fieldValues = GetSenderAddressLine2(myObject); } break;
                // Sender town and postcode must both be non-null here, whereas the delivery town
                // case below checks only the town.
                case "sendertownsenderpostcode": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sender != null && myObject.consignmentLabelData.sender.town != null && myObject.consignmentLabelData.sender.postcode != null) { fieldValues = GetSenderTownSenderPostcode(myObject); } break;
                case "sendercountry": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sender != null && myObject.consignmentLabelData.sender.country != null) { fieldValues = GetSenderCountry(myObject); } break;
                case "deliveryname": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.name != null) { fieldValues = GetDeliveryName(myObject); } break;
                case "deliveryaddressline1": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.addressLine1 != null) { fieldValues = GetDeliveryAddressLine1(myObject); } break;
                case "deliveryaddressline2": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.addressLine2 != null) { fieldValues = GetDeliveryAddressLine2(myObject); } break;
                case "deliverytowndeliverypostcode": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.town != null) { fieldValues = GetDeliveryTownDeliveryPostcode(myObject); } break;
                case "deliverycountry": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.country != null) { fieldValues = GetDeliveryCountry(myObject); } break;
                // The cluster code case needs only consignmentLabelData and leaves any further
                // checks to its helper.
                case "clustercode": if (myObject != null && myObject.consignmentLabelData != null) { fieldValues = GetclusterCode(myObject); } break;
                // The four transit depot cases share one helper and pass positions 0 to 3. The
                // sort location case below is also gated on transitDepots.
                case "transitdepots0": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.transitDepots != null) { fieldValues = GettransitDepots(myObject, 0); } break;
                case "transitdepots1": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.transitDepots != null) { fieldValues = GettransitDepots(myObject, 1); } break;
                case "transitdepots2": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.transitDepots != null) { fieldValues = GettransitDepots(myObject, 2); } break;
                case "transitdepots3": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.transitDepots != null) { fieldValues = GettransitDepots(myObject, 3); } break;
                case "sortlocationcode": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.transitDepots != null) { fieldValues = GetsortLocationCode(myObject); } break;
                case "dddepotcodeddduedayofmonth": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.destinationDepot != null && myObject.consignmentLabelData.destinationDepot.depotCode != null) { fieldValues = GetDDdepotCodeDDdueDayOfMonth(myObject); } break;
                // The barcode case checks only the piece entry and passes the document and entity
                // types on to its helper.
                case "barcode": if (myObject != null && myObject.pieceLabelData[pieceLabelData] != null) { fieldValues = Getbarcode(myObject, pieceLabelData, myDocumentType, myPELVAVIOEntityType); } break;
                case "specialinstructions": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.specialInstructions != null) { fieldValues = GetspecialInstructions(myObject); } break;
                case "senderprovince": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.sender != null && myObject.consignmentLabelData.sender.province != null) { fieldValues = GetSenderProvince(myObject); } break;
                case "deliveryprovince": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.province != null) { fieldValues = GetDeliveryProvince(myObject); } break;
                case "accountcountry": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.account != null && myObject.consignmentLabelData.account.accountCountry != null) { fieldValues = GetaccountCountry(myObject); } break;
                case "microzone": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.microzone != null) { fieldValues = Getmicrozone(myObject); } break;
                case "cashamount": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.cashAmount != null) { fieldValues = GetcashAmount(myObject); } break;
                case "bulkshipment": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.bulkShipment != null) { fieldValues = GetbulkShipment(myObject); } break;
                case "legalcomments": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.legalComments != null) { fieldValues = GetlegalComments(myObject); } break;
                case "deliveryaddressline3": if (myObject != null && myObject.consignmentLabelData != null && myObject.consignmentLabelData.delivery != null && myObject.consignmentLabelData.delivery.addressLine3 != null) { fieldValues = GetDeliveryAddressLine3(myObject); } break;
                // This case takes its value from the InfoToolbox argument rather than the
                // response, so it resolves even when myObject is null.
                case "inftoolbox": fieldValues = GetinfToolBox(InfoToolbox); break;
            }
            return fieldValues;
        }

        /// <summary>
        /// Dispaches the construction of the label depending on the type of print format requested
        /// </summary>
        /// <param name="request"></param>
        /// <param name="PELVAVIO_Logo_File_Name"></param>
        /// <param name="InfoToolbox"></param>
        /// <param name="Consolidation"></param>
        /// <returns>
        /// PrintResponse
        /// </returns>
        internal PrintResponse BuildLabel(PrintItem request, string PELVAVIO_Logo_File_Name, string InfoToolbox, string Consolidation)
        {
            // The start and end performance markers bracket the whole build, including
            // deserialization and template lookup.
            LogPerformance("Start BuildLabel");

            PrintResponse printResponse = new PrintResponse();
            object label = null;

            // _IsConsolidated is instance state set on every call, so the builders invoked below
            // see this request's consolidation setting. A null, empty or whitespace-only
            // Consolidation clears it.
            if (!string.IsNullOrWhiteSpace(Consolidation))
                _IsConsolidated = true;
            else
                _IsConsolidated = false;

            // request.Data[0] must be a Base64 string holding the response XML. It is decoded and
            // deserialized before any template work, so a malformed payload throws here. The
            // decoded XML is also handed to the EPL builder.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.ExpressLabelResponse));
            string s64 = _Utilities.GetBase64Decode((string)request.Data[0]);
            PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.ExpressLabelResponse response;
            using (StringReader reader = new StringReader(s64))
                response = (PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.ExpressLabelResponse)xmlSerializer.Deserialize(reader);

            // The template is chosen by document type and account type regardless of output
            // format, and its Name is copied into the response.
            PrintTemplate template = _printTemplateManager.GetTemplate(request.DocumentType, request.PELVAVIOAccountType);

            // The ZPL and EPL builders return text that is then Base64-encoded, while PDF output
            // is stored as the builder returns it. A format not listed here leaves label null.
            switch (request.DocumentFormatType)
            {
                case DocumentFormatType.ZPL:
                    label = BuildLabelZPL(response, template, request.ExtendedFields);
                    label = _Utilities.GetBase64Encode(label.ToString());
                    break;
                case DocumentFormatType.EPL:
                    label = BuildLabelEPL(response, template, request.ExtendedFields, s64);
                    label = _Utilities.GetBase64Encode(label.ToString());
                    break;
                case DocumentFormatType.PDF:
                    label = BuildLabelPDF(response, template, request);
                    break;
                case DocumentFormatType.XPS:
                    // XPS construction uses WPF objects, which must be created on the thread that
                    // owns the application dispatcher. Dispatcher.Invoke runs the builder there
                    // and blocks until it finishes, so label is set before it is read below.
                    Application.Current.Dispatcher.Invoke(new Action(() => { label = BuildLabelXPS(response, template, request); }));
                    break;
            }

            // The response carries the label as its single Data entry and copies the request's
            // identifying, routing and format fields unchanged.
            printResponse.Data = new List<object> { label };
            printResponse.DocumentReference = request.DocumentReference;
            printResponse.PrintItemType = request.PrintItemType;
            printResponse.FilePath = request.FilePath;
            printResponse.FileBaseName = request.FileBaseName;
            printResponse.PrintItemDateTime = request.PrintItemDateTime;
            printResponse.From = request.From;
            printResponse.DocumentType = request.DocumentType;
            printResponse.Printer = request.Printer;
            printResponse.DocumentFormatType = request.DocumentFormatType;
            printResponse.PrintedAccountType = request.PrintedAccountType;
            printResponse.PELVAVIOAccountType = request.PELVAVIOAccountType;
            printResponse.Template = template.Name;
            printResponse.IsCloned = request.IsCloned;

            LogPerformance("End BuildLabel");

            return printResponse;
        }

        /// <summary>
        /// Builds the ZPL label
        /// </summary>
        /// <param name="label"></param>
        /// <param name="template"></param>
        /// <param name="extendedFields"></param>
        /// <returns>
        /// string
        /// </returns>
        private object BuildLabelZPL(PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response.ExpressLabelResponse label, PrintTemplate template, List<PrintItemExtendedField> extendedFields)
        {
            // All labels go into one StringBuilder, so the result is a single ZPL string. It holds
            // one header-body-footer block per piece, in consignment and piece order.
            StringBuilder printStr = new StringBuilder();
            foreach (var consignment in label.Consignments)
            {
                // Every piece of a consignment uses the first consignment label, so
                // ConsignmentLabels must hold at least one entry.
                var consignmentLabel = consignment.ConsignmentLabels[0];
                foreach (var pieceLabel in consignment.PieceLabels)
                {
                    // The header and footer wrap each piece, so a consignment with three pieces
                    // yields three complete labels.
                    BuildBelronoLabelZPLHeader(template, printStr);

                    // A null or empty body still produces a header and footer for each piece.
                    if (template.Body != null && template.Body.Count > 0)
                        foreach (var templateElement in template.Body)
                        {
                            // Element types not handled here are skipped. Text, barcode and
                            // combined elements read the consignment label, the piece label and
                            // the extended fields, while lines, rectangles and logos use only the
                            // template element.
                            switch (templateElement.ElementType)
                            {
                                case ElementType.Line: DrawZPLLine(ref printStr, templateElement); break;
                                case ElementType.Rectangle: DrawZPLRectangle(ref printStr, templateElement); break;
                                case ElementType.Barcode_39: DrawZPLBarcode39Image(ref printStr, consignmentLabel, pieceLabel, templateElement, extendedFields); break;
                                case ElementType.Barcode_128C: DrawZPLBarcode128CImage(ref printStr, consignmentLabel, pieceLabel, templateElement, extendedFields); break;
                                case ElementType.Text: DrawZPLString(ref printStr, consignmentLabel, pieceLabel, templateElement, extendedFields); break;
                                case ElementType.Combined: HandleCombinedElementZPL(ref printStr, consignmentLabel, pieceLabel, templateElement, extendedFields); break;
                                case ElementType.Logo: DrawZPLLogo(ref printStr, templateElement); break;
                            }
                        }

                    BuildBelronoLabelZPLFooter(printStr);
                }
            }
            return printStr.ToString();
        }
    }
}
