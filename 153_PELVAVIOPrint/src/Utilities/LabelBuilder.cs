/*
 * Builds error labels and PDF layout configuration for label printing. BuildErrorLabel decodes a
 * base64 XML ErrorLabel from the print request, fetches a print template, and hands off by
 * document format to a ZPL, EPL, PDF or XPS builder. Each builder walks the template body, joins
 * static text with values read from the label by property path in GetErrorLabelValue, and places
 * the text at the element's coordinates. ZPL and EPL output comes back as base64 printer command
 * text, PDF as raw bytes, and XPS as the base64-encoded path of a file written to disk.
 * GetXmlConfigPDF separately picks a PDF config XML from the template folder the constructor
 * ensures exists, falls back to built-in XML, and records its choice in UsedTemplate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml.Linq;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Unity;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PELVAVIO.Print.Templates;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using Point = System.Windows.Point;


namespace PELVAVIO.Print.Utilities
{
    #region Internal Class LabelBuilder

    internal partial class LabelBuilder
    {
        /// <summary>
        /// Folder holding the config XML files; set once by the constructor and read by
        /// GetXmlConfigPDF.
        /// </summary>
        string _TemplatePath = string.Empty;


        #region Class Variables

        IUnityContainer _Container;
        IApplicationCommands _ApplicationCommands;
        /// <summary>
        /// Source of the PrintTemplate that every error label builder lays out; BuildErrorLabel
        /// asks it for a template by document type with PELVAVIOAccountType.None.
        /// </summary>
        PrintTemplateManager _printTemplateManager;
        ITNTShipmentProcessLogging _PELVAVIOServiceLogger;
        IEventAggregator _EventAggregator;

        ClassUtils _Utilities = new ClassUtils();

        /// <summary>
        /// Name of the config GetXmlConfigPDF last returned: the full file path when a file was
        /// read, otherwise an "Internal - ..." marker naming the built-in method. It stays empty
        /// until the first call.
        /// </summary>
        internal string UsedTemplate = "";

        /// <summary>
        /// Property lookup by name, used by GetErrorLabelValue to resolve template variables
        /// against the ErrorLabel.
        /// </summary>
        Reflection _Reflection = new Reflection();

        bool _IsConsolidated = false;

        double XConversionRatio = 2.87;
        double YConversionRatio = 2.87;
        double XPSConversionRatio = 2.15;
        int DPI = 96;


        #endregion

        #region Class Instantiation

        /// <summary>
        /// Creating the directory here means the later File.Exists checks in GetXmlConfigPDF can
        /// only find a missing file, not a missing folder; CreateDirectory also builds any missing
        /// parent folders.
        /// </summary>
        internal LabelBuilder()
        {
            _TemplatePath = Path.Combine(Paths.LabelsPath, "PELVAVIOTemplates");
            if (!Directory.Exists(_TemplatePath))
            {
                Directory.CreateDirectory(_TemplatePath);
            }

        }

        #endregion

        /// <summary>
        /// Returns the PDF layout config XML as text. LABELS always maps to the Belrono file; other
        /// document types map to the UK Domestic file for UK_National accounts and to the
        /// AddressLabel file otherwise. If that file is missing, or reading or parsing it throws,
        /// the matching built-in XML is returned instead, so the caller always gets a string.
        /// </summary>
        internal string GetXmlConfigPDF(DocumentType myDocumentType, PELVAVIOAccountType myPELVAVIOEntityType)
        {
            string myPath;

            try
            {
                if (myDocumentType == DocumentType.LABELS)
                { myPath = Path.Combine(_TemplatePath, "TorreLio_PDFConfig_Belrono.xml"); }
                else
                {
                    switch (myPELVAVIOEntityType)
                    {
                        case PELVAVIOAccountType.UK_National: // UK Domestic
                            myPath = Path.Combine(_TemplatePath, "TorreLio_PDFConfig_UK_Domestic.xml");
                            break;
                        default:
                            myPath = Path.Combine(_TemplatePath, "TorreLio_PDFConfig_AddressLabel.xml");
                            break;
                    }

                }
                if (File.Exists(myPath))
                {
                    FileStream myFile = new FileStream(myPath, FileMode.Open, FileAccess.Read);
                    StreamReader myReader = new StreamReader(myFile);

                    string myXml = myReader.ReadToEnd();

                    myReader.Close();
                    myFile.Close();

                    // The parse only validates: malformed XML throws here, before UsedTemplate is
                    // set, and the catch below returns the built-in config instead of the bad file
                    // text.
                    XDocument loadedXmlConfigDoc = XDocument.Parse(myXml);
                    UsedTemplate = myPath;
                    return myXml;
                }
                else
                {
                    // The file is absent, so the same selection as above is served by the built-in
                    // methods.
                    string myXml;
                    if (myDocumentType == DocumentType.LABELS)
                    {
                        // Hardcoded Belrono Config
                        myXml = GetXmlConfigPdfBelronoDefault();
                        UsedTemplate = "Internal - GetXmlConfigPdfBelronoDefault()";
                    }
                    else
                    {
                        switch (myPELVAVIOEntityType)
                        {
                            case PELVAVIOAccountType.UK_National: // UK Domestic
                                myXml = GetXmlConfigPdfUKDomestic();
                                UsedTemplate = "Internal - GetXmlConfigPdfUKDomestic()";
                                break;
                            default:
                                // Hardcoded AddressLabel Default Config
                                myXml = GetXmlConfigPdfAddressLabelDefault();
                                UsedTemplate = "Internal - GetXmlConfigPdfAddressLabelDefault()";
                                break;
                        }
                    }
                    return myXml;
                }

            }
            catch
            {
                // Any exception in the try block lands here, including IO errors and the XML parse
                // failure; the selection repeats and the built-in config is returned.
                string myXml;
                // Defaults
                if (myDocumentType == DocumentType.LABELS)
                {
                    // Hardcoded Belrono Config
                    myXml = GetXmlConfigPdfBelronoDefault();
                    UsedTemplate = "Internal - GetXmlConfigPdfBelronoDefault()";
                }
                else
                {
                    switch (myPELVAVIOEntityType)
                    {
                        case PELVAVIOAccountType.UK_National: // UK Domestic
                            myXml = GetXmlConfigPdfUKDomestic();
                            UsedTemplate = "Internal - GetXmlConfigPdfUKDomestic()";
                            break;
                        default:
                            // Hardcoded AddressLabel Default Config
                            myXml = GetXmlConfigPdfAddressLabelDefault();
                            UsedTemplate = "Internal - GetXmlConfigPdfAddressLabelDefault()";
                            break;
                    }
                }
                return myXml;
            }
        }


        /// <summary>
        /// Turns an error print request into a response that copies the request's identity fields
        /// and carries one rendered label. request.Data[0] must be a base64 string of ErrorLabel
        /// XML; a missing item, bad base64 or bad XML throws out of this method. The type of the
        /// payload depends on the format: base64 ZPL or EPL command text, a PDF byte array, or a
        /// base64 XPS file path.
        /// </summary>
        internal PrintResponse BuildErrorLabel(PrintItem request, string PELVAVIO_Logo_File_Name, string InfoToolbox, string Consolidation)
        {

            ErrorLabel label;

            PrintResponse response = new PrintResponse
            {
                Data = null,
                DocumentReference = request.DocumentReference,
                PrintItemType = request.PrintItemType,
                FilePath = request.FilePath,
                FileBaseName = request.FileBaseName,
                PrintItemDateTime = request.PrintItemDateTime,
                From = request.From,
                DocumentType = request.DocumentType,
                Printer = request.Printer,
                DocumentFormatType = request.DocumentFormatType,
                PrintedAccountType = request.PrintedAccountType,
                PELVAVIOAccountType = request.PELVAVIOAccountType
            };

            object errorLabel = null;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ErrorLabel));

            using (StringReader reader = new StringReader(_Utilities.GetBase64Decode((string)request.Data[0])))
            {
                label = (ErrorLabel)xmlSerializer.Deserialize(reader);
            }

            // Error labels use one template per document type, whatever the request's account
            // type.
            PrintTemplate template = _printTemplateManager.GetTemplate(request.DocumentType, PELVAVIOAccountType.None);

            switch (request.DocumentFormatType)
            {
                case DocumentFormatType.ZPL:

                    errorLabel = BuildErrorLabelZPL(label, template);

                    // convert strings to base64
                    errorLabel = _Utilities.GetBase64Encode(errorLabel.ToString());

                    break;

                case DocumentFormatType.EPL:

                    errorLabel = BuildErrorLabelEPL(label, template);

                    // convert strings to base64
                    errorLabel = _Utilities.GetBase64Encode((string)errorLabel);

                    break;

                case DocumentFormatType.PDF:

                    errorLabel = BuildErrorLabelPDF(label, template, request.DocumentType);

                    // now base64 encoded in function call
                    break;

                case DocumentFormatType.XPS:

                    // XPS building creates WPF FixedPage and Canvas objects, which belong to the
                    // dispatcher thread, so the builder runs synchronously through the application
                    // dispatcher.
                    Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        errorLabel = BuildErrorLabelXPS(label, template, request);
                    }));
                    break;

                // For any other format errorLabel stays null, so Data becomes a one-item list
                // holding null.
                default:
                    break;

            }

            response.Data = new List<object> { errorLabel };
            response.Template = template.Name;

            return response;
        }

        /// <summary>
        /// Emits one ZPL format: a header, one field line per template element, then a footer. For
        /// an element at 40,120 with reverse printing set, the line reads ^FT40,120^A followed by
        /// the font conversion, then ^FR^FD, the text and ^FS.
        /// </summary>
        private object BuildErrorLabelZPL(ErrorLabel label, PrintTemplate template)
        {

            StringBuilder sb = new StringBuilder();

            BuildErrorLabelZPLHeader(template, sb);

            // Iterate the template building the label
            foreach (TemplateElement element in template.Body)
            {

                // Text in element - get value
                string val = string.Empty;
                // Text pieces are joined in template order. A variable piece whose lookup throws
                // is skipped silently, so the label still prints with the remaining text.
                foreach (TemplateTextValue v in element.Values)
                {
                    if (v.TextType == TextType.VariableText)
                    {
                        try
                        {
                            val += GetErrorLabelValue(label, v);
                        }
                        catch (Exception)
                        {


                        }

                    }
                    else if (v.TextType == TextType.StaticText)
                    {
                        // label data is static
                        val += v.Value;
                    }
                }

                // Build line as string
                string line = "^FT" + element.StartingPositionX.ToString() + "," + element.StartingPositionY.ToString();
                line = line + "^A" + element.Font.GetZPLFontConversion();

                // Reverse printing applies only when the flag is both specified and true.
                if (element.PrintReversedSpecified && element.PrintReversed)
                {
                    line = line + "^FR";
                }

                line = line + "^FD" + val + "^FS";

                sb.AppendLine(line);
            }

            BuildErrorLabelZPLFooter(sb);

            return sb.ToString();
        }
        /// <summary>
        /// ^PQ1,0,0,N asks for one label, and ^XZ closes the format opened by ^XA.
        /// </summary>
        static void BuildErrorLabelZPLFooter(StringBuilder sb)
        {
            sb.AppendLine("^PQ1,0,0,N");
            sb.AppendLine("^XZ");
        }
        private void BuildErrorLabelZPLHeader(PrintTemplate template, StringBuilder sb)
        {
            sb.AppendLine("^XA");
            string head = "^PO";
            if (template.PrintDirection == PrintDirectionType.BottomFirst)
            {
                head += "I";
            }
            sb.AppendLine(head);
        }

        /// <summary>
        /// Renders the error label onto a single PDF page sized in millimetres from the template
        /// and returns the saved document as a byte array. Each element is drawn with
        /// XStringFormats.BottomLeft, so its starting position marks the lower-left corner of the
        /// text.
        /// </summary>
        private object BuildErrorLabelPDF(ErrorLabel label, PrintTemplate template, DocumentType docType)
        {
            byte[] arrBytes = null;

            PdfDocument d = new PdfDocument();

            PdfPage p = d.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(p);


            p.Orientation = PdfSharp.PageOrientation.Portrait;

            // All default template elements (Body) must have extents (Width, Height) explicitly defined in config file.

            p.Width = XUnit.FromMillimeter(template.Dimensions.Width);
            p.Height = XUnit.FromMillimeter(template.Dimensions.Height);


            // Iterate the template building the label
            foreach (TemplateElement element in template.Body)
            {

                // Text in element - get value
                string val = string.Empty;

                foreach (TemplateTextValue v in element.Values)
                {
                    if (v.TextType == TextType.VariableText)
                    {
                        try
                        {
                            val += GetErrorLabelValue(label, v);
                        }
                        catch (Exception)
                        {


                        }

                    }
                    else if (v.TextType == TextType.StaticText)
                    {
                        // label data is static
                        val += v.Value;
                    }
                }

                // Parse the font and element details
                // 0 = font name; 1 = font size; 2 = font style (if defined)

                string fontName = element.Font.ToString().Split('_')[0];
                double size = Convert.ToDouble(element.Font.ToString().Split('_')[1]);
                string style = element.Font.ToString().Split('_')[2];



                // Template positions are scaled down into page points by document type: divided by
                // 3 for TNTPL20 and by 2 for PELVAVIO_Label. For example x=300 becomes 100 or 150.
                // Elements for any other document type are not drawn, leaving a blank page.
                if (docType == DocumentType.LABELS)
                {
                    gfx.DrawString(val, _Utilities.GetFont(fontName, size, style), XBrushes.Black,
                        element.StartingPositionX / 3,
                        element.StartingPositionY / 3,
                        XStringFormats.BottomLeft);
                }
                else if (docType == DocumentType.LABELS)
                {
                    // UK Domestic label PDF
                    gfx.DrawString(val, _Utilities.GetFont(fontName, size, style), XBrushes.Black,
                        element.StartingPositionX / 2,
                        element.StartingPositionY / 2,
                        XStringFormats.BottomLeft);

                }
            }

            // The document is saved to memory; ToArray copies out the finished bytes once the save
            // is complete.
            using (var stream = new MemoryStream())
            {
                d.Save(stream);
                arrBytes = stream.ToArray();
            }

            return arrBytes;
        }

        /// <summary>
        /// Builds a one-page fixed document on a canvas and writes it to the XPS file named by
        /// request.FilePath and request.FileBaseName. It returns that path base64 encoded rather
        /// than the document content, so the consumer must read the file itself.
        /// </summary>
        private object BuildErrorLabelXPS(ErrorLabel label, PrintTemplate template, PrintItem request)
        {
            string outXPS = string.Empty;

            // To save as XPS you must :
            //     1.  Write to a file System.Windows.Xps.Packaging.XpsDocument
            //     2.  Save it with System.Windows.Xps.Packaging.XpsDocument.SaveAsXaml
            //
            // The XPS to be printed must be stored in a individual file.
            // As a segment in a large XPS file with many individual segments applied "at the same time" causes blank/empty faults in printing.
            // Cause is unknown, as the strings are the same as the XPS header and footer info for a label.
            //
            // Consolidated XPS is simply not going to be possible in this scheme.  However if you are consolidating XPSs, retrieve the 
            // individually print authorised images and file them away for later use.

            double height = template.Dimensions.Height * 8.0;
            // Template width and height are multiplied by 8 to size the page; a 100 by 150
            // template gives an 800 by 1200 page.
            double width = template.Dimensions.Width * 8.0;

            FixedDocument fixedDoc = new FixedDocument();
            fixedDoc.DocumentPaginator.PageSize = new Size(width, height);

            FixedPage page = new FixedPage();
            page.Width = fixedDoc.DocumentPaginator.PageSize.Width;
            page.Height = fixedDoc.DocumentPaginator.PageSize.Height;
            Size pageSize = new Size(page.Width, page.Height);

            // Layout the current FixedPage so that the FixedDocument can get the Page size
            page.Measure(pageSize);
            page.Arrange(new Rect(new Point(), pageSize));
            page.UpdateLayout();

            // The canvas matches the page size and is the surface XPSDrawString draws each element
            // onto before it is added to the page.
            Canvas c = new Canvas();
            c.Width = page.Width;
            c.Height = page.Height;


            // Iterate the template building the label
            if (template.Body != null && template.Body.Count > 0)
            {
                foreach (TemplateElement element in template.Body)
                {

                    // Text in element - get value
                    string val = string.Empty;

                    foreach (TemplateTextValue v in element.Values)
                    {
                        if (v.TextType == TextType.VariableText)
                        {
                            try
                            {
                                val += GetErrorLabelValue(label, v);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (v.TextType == TextType.StaticText)
                        {
                            // label data is static
                            val += v.Value;
                        }
                    }

                    // Parse the font and element details
                    // 0 = font name; 1 = font size; 2 = font style (if defined)

                    string fontName = element.Font.ToString().Split('_')[0];
                    // Font parsing follows the PDF builder, so a font name without three
                    // underscore parts throws here, even though drawing goes through XPSDrawString
                    // with the element itself.
                    double size = Convert.ToDouble(element.Font.ToString().Split('_')[1]);
                    string style = element.Font.ToString().Split('_')[2];

                    XPSDrawString(ref c, element, val, false);
                }
            }

            page.Children.Add(c);

            // Wrap the FixedPage in 'PageContent'
            PageContent pageContent = new PageContent();
            pageContent.Child = page;

            // Add the page to the FixedDocument
            fixedDoc.Pages.Add(pageContent);

            // Create our local, dynamic file object
            string localFilename = Path.Combine(request.FilePath, request.FileBaseName);

            // Check it doesn't already exist
            if (File.Exists(localFilename))
            {
                // Removing an earlier file first makes the XpsDocument below start a fresh package
                // instead of opening the existing one.
                File.Delete(localFilename);
            }

            // The writer finishes and the package closes before the path is handed back, so the
            // file is complete when the consumer opens it.
            using (XpsDocument xpsd = new XpsDocument(localFilename, FileAccess.ReadWrite))
            {
                // Create an instance of XpsDocumentWriter
                XpsDocumentWriter xw = XpsDocument.CreateXpsDocumentWriter(xpsd);

                // Write a fixed document as is
                xw.Write(fixedDoc);
                xpsd.Close();
            }

            // Base64 encode the filepath
            outXPS = _Utilities.GetBase64Encode(localFilename);

            return outXPS;
        }

        /// <summary>
        /// Emits EPL commands: a header, one A text line per element, then a footer. Each line has
        /// the form A x,y, then 1 or 0 from PrintReversed, then the font conversion and the text in
        /// double quotes; at 40,120 without reversing it starts A40,120,0,. Unlike the ZPL builder,
        /// this one does not check PrintReversedSpecified.
        /// </summary>
        private object BuildErrorLabelEPL(ErrorLabel label, PrintTemplate template)
        {

            StringBuilder sb = new StringBuilder();

            BuildErrorLabelEPLHeader(template, sb);

            // Iterate the template building the label
            foreach (TemplateElement element in template.Body)
            {

                // Text in element - get value
                string val = string.Empty;
                foreach (TemplateTextValue v in element.Values)
                {
                    if (v.TextType == TextType.VariableText)
                    {
                        try
                        {
                            val += GetErrorLabelValue(label, v);
                        }
                        catch (Exception)
                        {

                        }

                    }
                    else if (v.TextType == TextType.StaticText)
                    {
                        // label data is static
                        val += v.Value;
                    }
                }

                // Build line as string

                string line = "A" + element.StartingPositionX.ToString() + "," + element.StartingPositionY.ToString() + ",";

                if (element.PrintReversed)
                {
                    line = line + "1,";
                }
                else
                {
                    line = line + "0,";
                }

                line = line + element.Font.GetEPLFontConversion() + ",";

                // Value needs to be inside double quotes
                line = line + "\"" + val + "\"";

                // AppendLine plus Environment.NewLine ends every command with two line breaks,
                // which leaves a blank line between commands.
                sb.AppendLine(line + Environment.NewLine);
            }


            BuildErrorLabelEPLFooter(sb);

            return sb.ToString();
        }
        /// <summary>
        /// P1 prints one copy of the buffered label.
        /// </summary>
        static void BuildErrorLabelEPLFooter(StringBuilder sb)
        {

            sb.AppendLine("P1" + Environment.NewLine);
        }
        /// <summary>
        /// q800 sets the label width to 800 dots and N clears the image buffer before any text is
        /// added. The template is not consulted, so the width does not follow the template
        /// dimensions.
        /// </summary>
        void BuildErrorLabelEPLHeader(PrintTemplate template, StringBuilder sb)
        {
            sb.AppendLine("q800" + Environment.NewLine);
            sb.AppendLine("N" + Environment.NewLine);
        }

        /// <summary>
        /// Resolves a variable template value against the ErrorLabel by property name. A dotted
        /// value such as Sender.Name reads property Sender from the label, then Name from that
        /// object. Only the first two segments are used, so Sender.Address.Town reads
        /// Sender.Address. A null at either step yields an empty string, and a plain name returns
        /// its property value, or empty when null. Exceptions from the reflection helper reach the
        /// builders, which drop that piece of text.
        /// </summary>
        string GetErrorLabelValue(ErrorLabel label, TemplateTextValue v)
        {
            string value = string.Empty;


            object objTest = null;



            if (v.Value.Contains("."))
            {
                // We're looking for the object within an object
                object obj1 = _Reflection.GetPropertyFromObjectByPropertyName(label, v.Value.Split(Convert.ToChar("."))[0]);

                if (obj1 != null)
                {
                    // Get the value
                    objTest = _Reflection.GetPropertyFromObjectByPropertyName(obj1, v.Value.Split(Convert.ToChar("."))[1]);

                    if (objTest != null)
                    {
                        value += objTest;
                    }
                }
            }
            else
            {
                // Just the value
                value += _Reflection.GetPropertyFromObjectByPropertyName(label, v.Value);
            }

            return value;
        }

    }
    #endregion
}
