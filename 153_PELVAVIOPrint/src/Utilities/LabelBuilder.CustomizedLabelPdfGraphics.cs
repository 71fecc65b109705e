/*
 * Renders shipping labels from a base64-encoded XML label response, producing output per piece or
 * per consignment in PDF, EPL or ZPL form. GetLabelCustomized decodes and deserializes the
 * response and parses the layout configuration XML for the requested format. It then walks every
 * consignment and every piece in it, adding a 100×150 mm PDF page per piece. For PDF,
 * GetGraphicsPDF walks the layout XML and hands each displayed element to the logo, literal, line,
 * barcode or data-field drawer, each of which takes and returns the same XGraphics; EPL and ZPL
 * instead yield per-piece template dictionaries. The pages or dictionaries go to SaveLabelMultiple
 * or SaveLabelSingle, and their results are gathered into the returned PrintResponse.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PELVAVIO.Print.Utilities
    {
        internal partial class LabelBuilder
        {
            #region Public Methods
            /// <summary>
            /// How often output is saved depends on PrintItemType. FileSingle and FileMultiple save
            /// each piece as soon as it is built; any other type saves a whole consignment once its
            /// last piece is built. Example: one consignment with three pieces and FileSingle gives
            /// three SaveLabelMultiple results in Data. The same request with another type gives
            /// one SaveLabelSingle call at piece index 2, and the list it returns is appended
            /// whole.
            /// </summary>
            internal PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse GetLabelCustomized(PELVAVIO.Shipping.BusinessObjects.Print.PrintItem myPrintRequest, string PELVAVIO_Logo_File_Name, string InfoToolbox, string Consolidation)
            {
                LogPerformance("Start GetLabelCustomized");
                // Date and time are read once, so every file saved during this call shares the
                // same stamp, even if the loops run past a second boundary.
                string _DateString = DateTime.Now.ToString("yyyyMMdd");
                string _TimeString = DateTime.Now.ToString("HHmmss");
                // Only the document matching DocumentFormatType is parsed below. The other two
                // stay empty, and they are passed only to generators that are not called for this
                // format.
                XDocument _xDocPDF = new XDocument();
                XDocument _xDocEPL = new XDocument();
                XDocument _xDocZPL = new XDocument();
                List<object> myPrintedItem = new List<object>();
                PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse myResponse = new PELVAVIO.Shipping.BusinessObjects.Print.PrintResponse();
                // The serializer is built for labelResponse, so a payload whose root element does
                // not match that type fails to deserialize.
                XmlSerializer serializer = new XmlSerializer(typeof(PELVAVIO.Print.Models.Belrono.labelResponse));
                PELVAVIO.Print.Models.Belrono.labelResponse result;
                // Data[0] must hold a base64 string, and its decoded text is deserialized as a
                // labelResponse XML document. A malformed payload throws here, before any layout
                // config is loaded.
                using (StringReader reader = new StringReader(_Utilities.GetBase64Decode((string)myPrintRequest.Data[0])))
                {
                    result = (PELVAVIO.Print.Models.Belrono.labelResponse)serializer.Deserialize(reader);
                }

                // A format other than PDF, EPL or ZPL parses no config. Pages are still added
                // below, but nothing is drawn or templated on them.
                switch (myPrintRequest.DocumentFormatType)
                {
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.PDF:
                        _xDocPDF = XDocument.Parse(this.GetXmlConfigPDF(myPrintRequest.DocumentType, myPrintRequest.PELVAVIOAccountType));
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.EPL:
                        _xDocEPL = XDocument.Parse(this.GetXmlConfigEPL(myPrintRequest.DocumentType, myPrintRequest.PELVAVIOAccountType));
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.ZPL:
                        _xDocZPL = XDocument.Parse(this.GetXmlConfigZPL(myPrintRequest.DocumentType, myPrintRequest.PELVAVIOAccountType));
                        break;
                }



                // Each consignment gets its own PdfDocument and its own template arrays, so pieces
                // from different consignments never share a document. A consignment with no pieces
                // adds no page and triggers no save.
                for (int intLoopconsignment = 0; intLoopconsignment < result.consignment.Length; intLoopconsignment++)
                {
                    // The arrays are sized to the piece count and filled by index, so
                    // SaveLabelSingle receives one dictionary per piece, in piece order. For PDF
                    // requests every entry is an empty dictionary.
                    Dictionary<string, string>[] myAEPLTemplateData = new Dictionary<string, string>[result.consignment[intLoopconsignment].pieceLabelData.Length];
                    Dictionary<string, string>[] myAZPLTemplateData = new Dictionary<string, string>[result.consignment[intLoopconsignment].pieceLabelData.Length];
                    PdfDocument document = new PdfDocument();

                    // intLoop is the piece index. It is passed down as pieceLabelData to
                    // GetGraphicsPDF and from there to GetFieldValues.
                    for (int intLoop = 0; intLoop < result.consignment[intLoopconsignment].pieceLabelData.Length; intLoop++)
                    {
                        // A page is added for every piece whatever the format, so the document
                        // always holds one page per piece handled so far in this consignment.
                        PdfPage page = document.AddPage();
                        XGraphics graph = XGraphics.FromPdfPage(page);
                        // set the orientation according to the paper size and orientation

                        page.Orientation = PdfSharp.PageOrientation.Portrait;
                        // 100 mm by 150 mm is about 283.5 by 425.2 points. This is the space into
                        // which the layout XML's coordinates are drawn.
                        page.Width = XUnit.FromMillimeter(100);
                        page.Height = XUnit.FromMillimeter(150);

                        Dictionary<string, string> myEPLTemplateData = new Dictionary<string, string>();
                        Dictionary<string, string> myZPLTemplateData = new Dictionary<string, string>();
                        switch (myPrintRequest.DocumentFormatType)
                        {
                            case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.EPL:
                                myEPLTemplateData = GetEPL(result.consignment[intLoopconsignment], PELVAVIO_Logo_File_Name, _xDocEPL, intLoop, InfoToolbox, myPrintRequest.DocumentType, myPrintRequest.PrintedAccountType, myPrintRequest.PELVAVIOAccountType, Consolidation);
                                break;
                            case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.PDF:
                                // The same graphics object comes back with the drawing applied.
                                // Reassigning it keeps later steps working on that object.
                                graph = GetGraphicsPDF(graph, result.consignment[intLoopconsignment], PELVAVIO_Logo_File_Name, _xDocPDF, intLoop, InfoToolbox, myPrintRequest.DocumentType, myPrintRequest.PrintedAccountType, myPrintRequest.PELVAVIOAccountType, Consolidation);
                                break;
                            case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.ZPL:
                                myZPLTemplateData = GetZPL(result.consignment[intLoopconsignment], PELVAVIO_Logo_File_Name, _xDocZPL, intLoop, InfoToolbox, myPrintRequest.DocumentType, myPrintRequest.PrintedAccountType, myPrintRequest.PELVAVIOAccountType, Consolidation);
                                break;
                        }

                        // Both arrays are written for every piece, so the array this format does
                        // not use holds empty dictionaries rather than nulls.
                        myAEPLTemplateData[intLoop] = myEPLTemplateData;
                        myAZPLTemplateData[intLoop] = myZPLTemplateData;

                        if (myPrintRequest.PrintItemType == PELVAVIO.Shipping.BusinessObjects.Print.PrintItemType.FileSingle
                            || myPrintRequest.PrintItemType == PELVAVIO.Shipping.BusinessObjects.Print.PrintItemType.FileMultiple)
                        {
                            // Called once per piece with only the current page and that piece's
                            // dictionaries, together with both loop indexes and the shared date
                            // and time strings.
                            object myResult = SaveLabelMultiple(
                                document,
                                page,
                                myPrintRequest,
                                myZPLTemplateData,
                                myEPLTemplateData,
                                result,
                                intLoop,
                                intLoopconsignment,
                               _DateString,
                                _TimeString);
                            // For file output each piece adds exactly one entry, so Data's count
                            // equals the total number of pieces across all consignments.
                            myPrintedItem.Add(myResult);
                        }
                        else
                        {
                            // Only the last piece triggers the save, and by then the arrays and
                            // the document hold every piece of this consignment. The intLoop
                            // passed here equals the piece count minus one.
                            if (intLoop == (result.consignment[intLoopconsignment].pieceLabelData.Length - 1))
                            {
                                List<object> myResult = SaveLabelSingle(document, myPrintRequest, myAZPLTemplateData, myAEPLTemplateData, result, intLoopconsignment, _DateString, _TimeString, intLoop);
                                // The contents of the list returned by SaveLabelSingle are
                                // appended to the accumulated list.
                                myPrintedItem.AddRange(myResult);
                            }
                        }
                    }
                }


                // Apart from the printed items and the template, the response repeats the
                // request's metadata unchanged.
                myResponse.Data = myPrintedItem;
                myResponse.DocumentReference = myPrintRequest.DocumentReference;
                myResponse.PrintItemType = myPrintRequest.PrintItemType;
                myResponse.FilePath = myPrintRequest.FilePath;
                myResponse.FileBaseName = myPrintRequest.FileBaseName;
                myResponse.PrintItemDateTime = myPrintRequest.PrintItemDateTime;
                myResponse.From = myPrintRequest.From;
                myResponse.DocumentType = myPrintRequest.DocumentType;
                myResponse.Printer = myPrintRequest.Printer;
                myResponse.DocumentFormatType = myPrintRequest.DocumentFormatType;
                myResponse.ManifestNumber = myPrintRequest.ManifestNumber;
                myResponse.PrintedAccountType = myPrintRequest.PrintedAccountType;
                myResponse.PELVAVIOAccountType = myPrintRequest.PELVAVIOAccountType;
                // UsedTemplate is a member of the partial class, not a local, and whatever value
                // it holds at this point is reported.
                myResponse.Template = UsedTemplate;
                LogPerformance("End GetLabelCustomized");
                return myResponse;
            }
            #endregion
            #region PDF methods
            /// <summary>
            /// Drawing order follows the order of the children under the layout XML's root, so a
            /// later element paints over an earlier one where they overlap. An element is drawn for
            /// each of its attributes whose name is display and whose value is Y, both compared
            /// without regard to letter case.
            /// </summary>
            internal XGraphics GetGraphicsPDF(XGraphics gfx, PELVAVIO.Print.Models.Belrono.labelResponseConsignment myObject, string PELVAVIO_Logo_File_Name, XDocument xDoc, int pieceLabelData, string InfoToolbox, PELVAVIO.Shipping.BusinessObjects.Print.DocumentType myDocumentType, PELVAVIO.Shipping.BusinessObjects.Print.PrintedAccountType myPrintedAccountType, PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType myPELVAVIOEntityType, string Consolidation)
            {
                //the config XML file contains not only the data structure but also layout details 


                //Select and loop throigh every element in the root element of the XML
                IEnumerable<XElement> xmlElements = xDoc.Elements().Elements();
                // xDoc.Elements() yields only the root, so this loop walks the root's direct
                // children; deeper nodes are read by each drawer.
                foreach (var element in xmlElements)
                {

                    foreach (var attribute in element.Attributes())
                    {
                        // if the Display xml attribute is true(Y)...
                        if (attribute.Name.ToString().ToLower() == "display" && (attribute.Value.ToUpper() == "Y"))
                        {
                            // Field values are fetched by element name for every displayed
                            // element, although only the barcode and data-field branches use them.
                            string[] fieldValue = this.GetFieldValues(myObject, element.Name.ToString(), pieceLabelData, InfoToolbox, myDocumentType, myPrintedAccountType, myPELVAVIOEntityType, Consolidation);

                            // Names are compared in lower case, so Logo and LOGO both reach the
                            // logo drawer. Any name other than the four listed is drawn as a data
                            // field.
                            switch (element.Name.ToString().ToLower())
                            {
                                case "logo":
                                    gfx = GetGraphicLogo(gfx, element, PELVAVIO_Logo_File_Name);
                                    break;
                                case "literals":
                                    gfx = GetGraphicLiterals(gfx, element);
                                    break;
                                case "lines":
                                    gfx = GetGraphicLines(gfx, element);
                                    break;
                                case "barcode":
                                    gfx = GetGraphicBarcode(gfx, element, fieldValue, myDocumentType, myPELVAVIOEntityType);
                                    break;
                                default:
                                    gfx = GetGraphicElement(gfx, myObject, element, fieldValue, myPrintedAccountType);
                                    break;
                            }
                        }
                    }
                }

                return gfx;
            }

            /// <summary>
            /// Nothing is drawn unless all four rectangle values are present and non-empty; the
            /// barcode image is then stretched into that rectangle. The value comes from
            /// fieldValue[0], which must exist, and the element's defaultValue is used when that
            /// first value is null or empty.
            /// </summary>
            internal XGraphics GetGraphicBarcode(XGraphics gfx, XElement element, string[] fieldValue, PELVAVIO.Shipping.BusinessObjects.Print.DocumentType myDocumentType, PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType myPELVAVIOEntityType)
            {
                bool _hasData = false;
                double _x = 0;
                double _y = 0;
                double _width = 0;
                double _height = 0;
                if (element.Descendants("rectangleX").Any() && element.Descendants("rectangleY").Any() && element.Descendants("rectangleWidth").Any() && element.Descendants("rectangleHeight").Any())
                {

                    // A rectangle child that is present but empty turns the barcode off, just as a
                    // missing one does.
                    if (!string.IsNullOrEmpty(element.Element("rectangleX").Value) && !string.IsNullOrEmpty(element.Element("rectangleY").Value) && !string.IsNullOrEmpty(element.Element("rectangleWidth").Value) && !string.IsNullOrEmpty(element.Element("rectangleHeight").Value))
                    {
                        _hasData = true;
                        _x = Convert.ToDouble(element.Element("rectangleX").Value);
                        _y = Convert.ToDouble(element.Element("rectangleY").Value);
                        _width = Convert.ToDouble(element.Element("rectangleWidth").Value);
                        _height = Convert.ToDouble(element.Element("rectangleHeight").Value);
                    }
                }
                if (_hasData)
                {
                    if (!string.IsNullOrEmpty(fieldValue[0]))
                    {
                        // CONNOTE documents always use Code 128. For other documents
                        // German_Domestic uses Code 128, and every other account type, listed or
                        // not, falls to Code 39.
                        if (myDocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE)
                        {
                            // The helper's returned bytes are loaded as an image through a memory
                            // stream. The same two false flags are used for every barcode in this
                            // method.
                            byte[] barcode = _Utilities.GenerateBarCodeZXingCode128(fieldValue[0], false, false);
                            Stream ms = new MemoryStream(barcode);
                            XImage xca = XImage.FromStream(ms);
                            gfx.DrawImage(xca, _x, _y, _width, _height);
                        }
                        else
                        {
                            switch (myPELVAVIOEntityType)
                            {
                                case PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.ExpressInternationalGL:
                                default:
                                    byte[] barcode = _Utilities.GenerateBarCodeZXingCode39(fieldValue[0], false, false);
                                    Stream ms = new MemoryStream(barcode);
                                    XImage xca = XImage.FromStream(ms);
                                    gfx.DrawImage(xca, _x, _y, _width, _height);
                                    break;
                                case PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.German_Domestic:
                                    byte[] barcodeC128 = _Utilities.GenerateBarCodeZXingCode128(fieldValue[0], false, false);
                                    Stream msC128 = new MemoryStream(barcodeC128);
                                    XImage xcaC128 = XImage.FromStream(msC128);
                                    gfx.DrawImage(xcaC128, _x, _y, _width, _height);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // With no usable default either, the barcode area is left blank.
                        if (element.Descendants("defaultValue").Any() && !string.IsNullOrEmpty(element.Element("defaultValue").Value))
                        {
                            // The default value goes through the same symbology choice as the
                            // field value above.
                            if (myDocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE)
                            {
                                byte[] barcode = _Utilities.GenerateBarCodeZXingCode128(element.Element("defaultValue").Value, false, false);
                                Stream ms = new MemoryStream(barcode);
                                XImage xca = XImage.FromStream(ms);
                                gfx.DrawImage(xca, _x, _y, _width, _height);
                            }
                            else
                            {
                                switch (myPELVAVIOEntityType)
                                {
                                    case PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.ExpressInternationalGL:
                                    default:
                                        byte[] barcode = _Utilities.GenerateBarCodeZXingCode39(element.Element("defaultValue").Value, false, false);
                                        Stream ms = new MemoryStream(barcode);
                                        XImage xca = XImage.FromStream(ms);
                                        gfx.DrawImage(xca, _x, _y, _width, _height);
                                        break;
                                    case PELVAVIO.Shipping.BusinessObjects.Print.PELVAVIOAccountType.German_Domestic:
                                        byte[] barcodeC128 = _Utilities.GenerateBarCodeZXingCode128(element.Element("defaultValue").Value, false, false);
                                        Stream msC128 = new MemoryStream(barcodeC128);
                                        XImage xcaC128 = XImage.FromStream(msC128);
                                        gfx.DrawImage(xcaC128, _x, _y, _width, _height);
                                        break;
                                }

                            }
                        }
                    }
                }
                return gfx;
            }

            /// <summary>
            /// Each child of the lines element is one line, drawn from (x1, y1) to (x2, y2) with a
            /// pen built from width and the DashStyle text. A line's values are read only when its
            /// own display attribute is Y and all six of its children are present and non-empty.
            /// </summary>
            internal XGraphics GetGraphicLines(XGraphics gfx, XElement element)
            {
                bool _hasData = false;
                //lines
                double _x1 = 0;
                double _y1 = 0;
                double _x2 = 0;
                double _y2 = 0;
                double _width = 0;
                string _DashStyle = "";

                //every line to draw

                IEnumerable<XElement> myliterals =
                   from XElement1 in element.Elements()
                   select XElement1;
                foreach (var line in myliterals)
                {
                    foreach (var litattr in line.Attributes())
                    {
                        if (litattr.Name.ToString().ToLower() == "display" && (litattr.Value.ToUpper() == "Y"))
                        {
                            if (line.Descendants("x1").Any() && line.Descendants("y1").Any() && line.Descendants("x2").Any() && line.Descendants("y2").Any() && line.Descendants("DashStyle").Any() && line.Descendants("width").Any())
                            {

                                if (!string.IsNullOrEmpty(line.Element("x1").Value) && !string.IsNullOrEmpty(line.Element("y1").Value) && !string.IsNullOrEmpty(line.Element("x2").Value) && !string.IsNullOrEmpty(line.Element("y2").Value) && !string.IsNullOrEmpty(line.Element("DashStyle").Value) && !string.IsNullOrEmpty(line.Element("width").Value))
                                {
                                    _hasData = true;
                                    _x1 = Convert.ToDouble(line.Element("x1").Value);
                                    _y1 = Convert.ToDouble(line.Element("y1").Value);
                                    _x2 = Convert.ToDouble(line.Element("x2").Value);
                                    _y2 = Convert.ToDouble(line.Element("y2").Value);
                                    _DashStyle = line.Element("DashStyle").Value;
                                    _width = Convert.ToDouble(line.Element("width").Value);
                                }
                            }
                            if (_hasData)
                            {

                                // Width and the DashStyle text are turned into a pen by
                                // _Utilities.GetPen, and the coordinates are in page points.
                                gfx.DrawLine(_Utilities.GetPen(_width, _DashStyle), _x1, _y1, _x2, _y2);
                            }
                        }
                    }
                }
                return gfx;
            }

            /// <summary>
            /// Each child of the literals element is a separate piece of fixed text. All working
            /// values are reset for each child, so one literal's settings never carry into the
            /// next.
            /// </summary>
            internal XGraphics GetGraphicLiterals(XGraphics gfx, XElement element)
            {
                IEnumerable<XElement> myliterals =
                    from XElement1 in element.Elements()
                    select XElement1;
                foreach (var literal in myliterals)
                {
                    bool _literalHasData = false;
                    bool _hasData = false;
                    //literals
                    double _x = 0;
                    double _y = 0;
                    double _fontSize = 0;
                    double _rectangleX = 0;
                    double _rectangleY = 0;
                    double _rectangleWidth = 0;
                    double _rectangleHeight = 0;
                    string _fontFamiliName = "";
                    string _fontStyle = "";
                    string _TextWrite = "";
                    foreach (var litattr in literal.Attributes())
                    {
                        // if the Display xml attribute is true(Y)...
                        if (litattr.Name.ToString().ToLower() == "display" && (litattr.Value.ToUpper() == "Y"))
                        {
                            //every attribiute needed for a literal
                            if (literal.Descendants("text").Any())
                            {

                                // Without a text child the literal still draws an empty string,
                                // which shows nothing, as long as its position and font data are
                                // complete.
                                if (!string.IsNullOrEmpty(literal.Element("text").Value))
                                {
                                    _TextWrite = literal.Element("text").Value;
                                }
                            }
                            if (literal.Descendants("x").Any() && literal.Descendants("y").Any() && literal.Descendants("fontSize").Any() && literal.Descendants("fontFamilyName").Any() && literal.Descendants("fontStyle").Any())
                            {

                                // Position and font are all-or-nothing: one missing or empty child
                                // leaves the literal without text, though its rectangle may still
                                // be drawn.
                                if (!string.IsNullOrEmpty(literal.Element("x").Value) && !string.IsNullOrEmpty(literal.Element("y").Value) && !string.IsNullOrEmpty(literal.Element("fontSize").Value) && !string.IsNullOrEmpty(literal.Element("fontFamilyName").Value) && !string.IsNullOrEmpty(literal.Element("fontStyle").Value))
                                {
                                    _literalHasData = true;
                                    _x = Convert.ToDouble(literal.Element("x").Value);
                                    _y = Convert.ToDouble(literal.Element("y").Value);
                                    _fontSize = Convert.ToDouble(literal.Element("fontSize").Value);

                                    _fontFamiliName = literal.Element("fontFamilyName").Value;
                                    _fontStyle = literal.Element("fontStyle").Value;
                                }
                            }
                            // A complete rectangle turns the literal into a label on a black box.
                            if (literal.Descendants("rectangleX").Any() && literal.Descendants("rectangleY").Any() && literal.Descendants("rectangleWidth").Any() && literal.Descendants("rectangleHeight").Any())
                            {
                                if (!string.IsNullOrEmpty(literal.Element("rectangleX").Value) && !string.IsNullOrEmpty(literal.Element("rectangleY").Value) && !string.IsNullOrEmpty(literal.Element("rectangleWidth").Value) && !string.IsNullOrEmpty(literal.Element("rectangleHeight").Value))
                                {
                                    _hasData = true;
                                    _rectangleX = Convert.ToDouble(literal.Element("rectangleX").Value);
                                    _rectangleY = Convert.ToDouble(literal.Element("rectangleY").Value);
                                    _rectangleWidth = Convert.ToDouble(literal.Element("rectangleWidth").Value);
                                    _rectangleHeight = Convert.ToDouble(literal.Element("rectangleHeight").Value);
                                }
                            }
                            //draw in pdf
                            if (_hasData)
                            {
                                // With a rectangle, the box is filled black and the text is
                                // centred in it in white, with x and y ignored. The box is drawn
                                // even when the text data is incomplete.
                                XRect myRect = new XRect(_rectangleX, _rectangleY, _rectangleWidth, _rectangleHeight);
                                gfx.DrawRectangle(XBrushes.Black, myRect);
                                if (_literalHasData)
                                {
                                    gfx.DrawString(_TextWrite, _Utilities.GetFont(_fontFamiliName, _fontSize, _fontStyle), XBrushes.White, myRect, XStringFormats.Center);
                                }
                            }
                            else
                            {

                                // Without a rectangle, the text's top-left corner is placed at (x,
                                // y). It is white only when a color child reads white in any
                                // letter case, and black otherwise.
                                if (_literalHasData)
                                {
                                    if (literal.Descendants("color").Any() && literal.Element("color").Value.ToLower() == "white")
                                    {
                                        gfx.DrawString(_TextWrite, _Utilities.GetFont(_fontFamiliName, _fontSize, _fontStyle), XBrushes.White, _x, _y, XStringFormats.TopLeft);

                                    }
                                    else
                                    {
                                        gfx.DrawString(_TextWrite, _Utilities.GetFont(_fontFamiliName, _fontSize, _fontStyle), XBrushes.Black, _x, _y, XStringFormats.TopLeft);
                                    }

                                }
                            }

                        }
                    }
                }
                return gfx;
            }

            /// <summary>
            /// The logo area comes from x, y, width and height, which must all be present and
            /// non-empty. If the logo file exists and the area is known, the image is stretched to
            /// fill it. If the file exists but the area is not known, the text is centred in a
            /// fixed 73 by 42 box at (6, 6). If the file is missing, the text is centred in the
            /// configured area, which is a zero-size box at the origin when the coordinates were
            /// incomplete.
            /// </summary>
            internal XGraphics GetGraphicLogo(XGraphics gfx, XElement element, string PELVAVIO_Logo_File_Name)
            { //logo
                double _x = 0;
                double _y = 0;
                double _width = 0;
                double _height = 0;
                bool _hasData = false;
                string _Text = "";
                if (element.Descendants("x").Any() && element.Descendants("y").Any() && element.Descendants("width").Any() && element.Descendants("height").Any())
                {
                    if (!string.IsNullOrEmpty(element.Element("x").Value) && !string.IsNullOrEmpty(element.Element("y").Value) && !string.IsNullOrEmpty(element.Element("width").Value) && !string.IsNullOrEmpty(element.Element("height").Value))
                    {
                        _hasData = true;
                        _x = Convert.ToDouble(element.Element("x").Value);
                        _y = Convert.ToDouble(element.Element("y").Value);
                        _width = Convert.ToDouble(element.Element("width").Value);
                        _height = Convert.ToDouble(element.Element("height").Value);
                    }
                }
                // The fallback text is the defaultValue, or "PELVAVIO" when defaultValue is
                // present but empty. With no defaultValue element at all, the text stays empty and
                // nothing visible is written.
                if (element.Descendants("defaultValue").Any())
                {
                    if (!string.IsNullOrEmpty(element.Element("defaultValue").Value))
                    {
                        _Text = element.Element("defaultValue").Value;
                    }
                    else
                    {
                        _Text = "PELVAVIO";
                    }
                }
                // File.Exists returns false for a null, empty, invalid or inaccessible path, so
                // all of these take the text branch.
                if (System.IO.File.Exists(PELVAVIO_Logo_File_Name))
                {
                    if (_hasData)
                    {
                        XImage image = XImage.FromFile(PELVAVIO_Logo_File_Name);
                        gfx.DrawImage(image, _x, _y, _width, _height);
                    }
                    else
                    {
                        // Every text branch in this method draws in Arial 14 bold, in black.
                        gfx.DrawString(_Text, _Utilities.GetFont("Arial", 14, "Bold"), XBrushes.Black, new XRect(6, 6, 73, 42), XStringFormats.Center);
                    }
                }
                else
                {
                    if (_hasData)
                    {
                        gfx.DrawString(_Text, _Utilities.GetFont("Arial", 14, "Bold"), XBrushes.Black, new XRect(_x, _y, _width, _height), XStringFormats.Center);
                    }
                    else
                    {
                        gfx.DrawString(_Text, _Utilities.GetFont("Arial", 14, "Bold"), XBrushes.Black, new XRect(_x, _y, _width, _height), XStringFormats.Center);
                    }
                }
                return gfx;
            }
            #endregion
        }
    }
