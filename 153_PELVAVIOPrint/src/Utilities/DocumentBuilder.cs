/*
 * Turns a print request into a document. Base64 XML in the request is deserialized to a
 * consignment batch, paired with a print template, and drawn either as PDF bytes with PdfSharp or
 * as an XPS file returned as base64. BuildDocument dispatches by format and document type to
 * builders for consignment notes, invoices, manifests and dry-ice documents. Those builders lay
 * out pages and pass template elements to DrawElements or DrawElementsXPS, which take text from
 * the consignment by reflection or from request.ExtendedFields, where builders first store page
 * numbers and totals. Region and row drawing shifts the template's own element positions in place.
 */
using Unity;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using System.Xml;
using System.Xml.Serialization;
using PELVAVIO.Print.Models;
using PELVAVIO.Print.Templates;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response;
using Package = PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response.Package;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;

namespace PELVAVIO.Print.Utilities
{
    public class DocumentBuilder
    {
        /// <summary>
        /// Helper objects shared by every call. _Utilities is called for base64 conversion, barcode
        /// image bytes, fonts and pens. _Reflection reads consignment values named by template
        /// paths.
        /// </summary>
        ClassUtils _Utilities = new ClassUtils();
        Reflection _Reflection = new Reflection();
        /// <summary>
        /// Divisor from template coordinates to PdfSharp drawing units, used by every PDF element.
        /// For example, a template X of 287 is drawn at 100.
        /// </summary>
        double PDFConversionRatio = 2.87;
        /// <summary>
        /// Resolution used by Pixels2MM and Points2Pixels. With the value 203, an input of 203
        /// pixels becomes 25.4 mm, which rounds to 25.
        /// </summary>
        int DPI = 203;
        /// <summary>
        /// Converts template font point sizes to WPF units in XPSDrawString as size / 72 * 96, so a
        /// 9 point font becomes 12.
        /// </summary>
        int xpsDPI = 96;
        /// <summary>
        /// Divisor from template coordinates to WPF canvas units, used by every XPS element. For
        /// example, a template X of 215 lands at 100 on the canvas.
        /// </summary>
        double XPSConversionRatio = 2.15;

        private IUnityContainer _Container;
        private PrintTemplateManager _printTemplateManager;
        /// <summary>
        /// Stays null when the container cannot resolve the logging service. LogPerformance then
        /// writes nothing, so building never depends on logging.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.Services.ITNTShipmentProcessLogging _PELVAVIOServiceLogger;

        public DocumentBuilder(IUnityContainer container)
        {
            _Container = container;
            // The template manager shares this container. The logger is resolved through
            // TryResolve, so a missing registration does not stop construction.
            _printTemplateManager = new PrintTemplateManager(_Container);
            _PELVAVIOServiceLogger = TryResolve<PELVAVIO.Shipping.BusinessObjects.Services.ITNTShipmentProcessLogging>();
        }

        /// <summary>
        /// Any exception from the container is swallowed and turned into default(T), including one
        /// for an unregistered type. For an interface type that is null, so callers must null-check
        /// the result.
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
            // Writes only when a logger was resolved and the message has text. Null or empty
            // messages are dropped without error.
            if (_PELVAVIOServiceLogger != null && !String.IsNullOrEmpty(msg))
            {
                _PELVAVIOServiceLogger.LogMessage("PrintDLL.DocumentBuilder", msg);
            }
        }
        /// <summary>
        /// Entry point of the class. It decodes request.Data[0], which must be a base64 string of a
        /// ConsignmentBatch XML document. It then picks the template for the document and account
        /// type, trims connote copies where asked, and builds the document in the requested format.
        /// The response copies routing and identity fields from the request and carries the built
        /// document as its only data item.
        /// </summary>
        internal PrintResponse BuildDocument(PrintItem request, string PELVAVIO_Logo_File_Name)
        {
            LogPerformance("Start BuildDocument");
            //Need to determine the type of document we're building, use the appropriate template & assemble document
            //using print utilities. xps or pdf, depending on the request.
            PrintResponse response = new PrintResponse();
            object document = null;
            //Build Consignment Batch from request.Data
            XmlSerializer s = new XmlSerializer(typeof(ConsignmentBatch));
            ConsignmentBatch doc;
            // The cast needs the first data item to be a string. Its decoded text is read as XML
            // and deserialized in one pass, and a malformed document throws out of this method.
            using (StringReader r = new StringReader(_Utilities.GetBase64Decode((string)request.Data[0])))
            using (XmlReader xmlReader = XmlReader.Create(r, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                doc = (ConsignmentBatch)s.Deserialize(xmlReader);
            }

            // The template is fetched before the format switch because the PDF builders, the XPS
            // builders and the response's Template name all use it.
            PELVAVIO.Shipping.BusinessObjects.Print.Template.PrintTemplate template = _printTemplateManager.GetTemplate(request.DocumentType, request.PELVAVIOAccountType);
            // Only the three consignment-note types carry per-copy differences. Every other type
            // keeps all copies the template defines.
            if (request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE)
            {
                // Edits template.CopyDifferences in place, so the builders below see the trimmed
                // copy list and copy count.
                RemoveUnusedConnoteCopy(request, ref template);
            }

            // A format other than PDF or XPS leaves document null, and the response then holds a
            // single null data item.
            switch (request.DocumentFormatType)
            {
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.PDF:
                    document = BuildDocumentPDF(doc, template, request);
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.XPS:
                    // The XPS builders create WPF objects such as FixedPage, Canvas and TextBlock,
                    // which must be made on the dispatcher thread. Invoke blocks until the build
                    // finishes, so document is set before the response is filled. This needs
                    // Application.Current to exist.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        document = BuildDocumentXPS(doc, template, request);
                    }));
                    break;
            }
            // PDF builders return a byte array and XPS builders return a base64 string of the
            // saved file. Either way, Data has exactly one element.
            response.Data = new List<object>() { document };
            response.DocumentReference = request.DocumentReference;
            response.PrintItemType = request.PrintItemType;
            response.FilePath = request.FilePath;
            response.FileBaseName = request.FileBaseName;
            response.PrintItemDateTime = request.PrintItemDateTime;
            response.From = request.From;
            response.DocumentType = request.DocumentType;
            response.Printer = request.Printer;
            response.DocumentFormatType = request.DocumentFormatType;
            response.ManifestNumber = request.ManifestNumber;
            response.PrintedAccountType = request.PrintedAccountType;
            response.PELVAVIOAccountType = request.PELVAVIOAccountType;
            response.Template = template.Name;
            response.IsCloned = request.IsCloned;
            LogPerformance("End BuildDocument");
            return response;
        }

        /// <summary>
        /// Keeps one copy of a multi-copy connote when the ConnoteCopyType extended field names
        /// one. A missing field, a value Enum.TryParse rejects, None or All leave the template as
        /// it is. Data_Entry removes the first copy and Customs_Controlled removes the second; any
        /// other parsed value removes nothing. In every trimming case, the copy now first gets
        /// Index 1 and NumberOfCopies becomes 1. Example: copies with Index 1 and 2 under
        /// Data_Entry leave only the former second copy, renumbered to 1.
        /// </summary>
        private void RemoveUnusedConnoteCopy(PrintItem request, ref PrintTemplate template)
        {
            if (template != null && template.CopyDifferencesSpecified && template.CopyDifferences.Copies != null && template.CopyDifferences.Copies.Count > 0)
            {
                ConnoteCopyType copyType = ConnoteCopyType.None;
                // ExtendedFields must not be null here. If several fields share this key, Find
                // returns the first.
                PrintItemExtendedField fieldBranchCopy = request.ExtendedFields.Find(k => k.Key == "ConnoteCopyType");
                if (fieldBranchCopy != null)
                {
                    // Enum.TryParse in this overload is case-sensitive. It also accepts numeric
                    // strings that match an underlying value.
                    if (Enum.TryParse(fieldBranchCopy.Value, out copyType))
                    {
                        if (copyType != ConnoteCopyType.None && copyType != ConnoteCopyType.All)
                        {
                            if (copyType == ConnoteCopyType.Data_Entry)
                            {
                                template.CopyDifferences.Copies.RemoveAt(0);
                            }
                            else if (copyType == ConnoteCopyType.Customs_Controlled)
                            {
                                // RemoveAt(1) expects at least two copies in the list. With only
                                // one it throws ArgumentOutOfRangeException.
                                template.CopyDifferences.Copies.RemoveAt(1);
                            }
                            // The builders pick copy elements by an Index equal to the page
                            // number. The kept copy must therefore be 1 to be matched on the
                            // single page that NumberOfCopies now produces.
                            template.CopyDifferences.Copies[0].Index = 1;
                            template.CopyDifferences.NumberOfCopies = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for an empty or null batch and for document types not listed. Connote and
        /// dry-ice documents draw only the first consignment, while invoices and manifests receive
        /// the whole batch.
        /// </summary>
        private object BuildDocumentPDF(ConsignmentBatch doc, PrintTemplate template, PrintItem request)
        {
            object document = null;
            if (doc != null && doc.Consignment != null && doc.Consignment.Count > 0)
            {
                switch (request.DocumentType)
                {
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE:
                        document = BuildConNotePDF(doc.Consignment[0], template, request);
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.INVOICE:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CCI:
                        document = BuildCommercialInvoicePDF(doc, template, request);
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.SUMMARYMANIFEST:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.DETAILEDMANIFEST:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST:
                        document = BuildManifestPDF(doc, template, request);
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ACSDRYICE:
                        document = BuildACSDryIcePDF(doc.Consignment[0], template, request);
                        break;
                }
            }

            return document;
        }

        /// <summary>
        /// Builds one portrait page whose size reads the template dimensions as millimetres. It
        /// draws the template body with the consignment as the only reflection source and returns
        /// the saved PDF as bytes. An empty body still yields one blank page.
        /// </summary>
        private object BuildACSDryIcePDF(ConsignmentDocument con, PrintTemplate template, PrintItem request)
        {
            byte[] pdfbytes = null;
            PdfDocument pdfDoc = new PdfDocument();
            PdfPage page = null;
            XGraphics gfx = null;

            page = pdfDoc.AddPage();
            page.Orientation = PdfSharp.PageOrientation.Portrait;
            page.Width = XUnit.FromMillimeter(template.Dimensions.Width);
            page.Height = XUnit.FromMillimeter(template.Dimensions.Height);
            gfx = XGraphics.FromPdfPage(page);

            if (template.Body != null && template.Body.Count > 0)
            {
                DrawElements(template.Body, request, ref gfx, new List<object>() { con }, template);
            }
            // PdfSharp writes the whole document to the memory stream on Save. ToArray copies the
            // finished bytes out before the stream is disposed.
            using (MemoryStream ms = new MemoryStream())
            {
                pdfDoc.Save(ms);
                pdfbytes = ms.ToArray();
            }

            return pdfbytes;
        }
        //Prints the total page count for the manifest, as the print xml does not come up with the correct total page count.
        private object BuildManifestPDF(ConsignmentBatch doc, PrintTemplate template, PrintItem request)
        {
            // Lays consignments out as a grid of copies of the template's Repetitive region.
            // CalculateTotalPagesManifest supplies rows per page, cells per row, the page count
            // and the height left on the last page. Each page then draws header and footer and
            // fills its cells with the next consignments. After the last consignment, the Totals
            // region is drawn if it fits. countCopy is the index of the next consignment to draw
            // and carries across pages.
            byte[] pdfbytes = null;
            PdfDocument pdfDoc = new PdfDocument();
            PdfPage page = null;
            XGraphics gfx = null;

            #region Page count setup

            // Placeholder only. CalculateTotalPagesManifest overwrites this and the other ref
            // values below.
            int totalPages = 1; //By default the total page count will be 1, as the print xml does not contain the right no. of pages.

            //Calculate no. of Iterations per row & total no. of rows per page.
            int numberOfIterationsPerPage = 1; //No. of Iterations per page
            // doc and its list are not null-checked here. BuildDocumentPDF calls this method only
            // when the list holds at least one consignment.
            int count = doc.Consignment.Count();
            int countCopy = 0;
            int remainingHeight = 0;
            int numberOfIterationsPerRow = 0;
            int numberOfRowsPerPage = 0;

            // After this call, remainingHeight is the vertical space left on the last page after
            // its rows, which decides where the Totals region goes.
            CalculateTotalPagesManifest(doc, template, ref totalPages, ref numberOfIterationsPerPage, ref remainingHeight,
                ref numberOfIterationsPerRow, ref numberOfRowsPerPage);

            //Add Page Numbers to the PrintItem(request).
            double totalWeight = 0.0;
            // Running totals summed over every drawn consignment. They are written into extended
            // fields only when the Totals region is drawn.
            double totalPackageCount = 0.0;
            #endregion

            #region Code For Page number Retrieval

            // Local time in 24-hour form, such as 14:05. It is taken once, so every page shows the
            // same print time.
            string CurrentTime = DateTime.Now.ToString("HH:mm");

            // These fields are appended, not replaced. Template elements read them by key through
            // the first match of Find, so a request that already holds these keys keeps showing
            // its earlier values.
            request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "PrintTime", Value = CurrentTime });
            request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalPages", Value = totalPages.ToString() });
            request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalConsignmentCount", Value = count.ToString() });


            // One PDF page per counted page. Pages beyond those needed for rows exist only to
            // carry the Totals region.
            for (int i = 1; i <= totalPages; i++)
            {
                // CurrentPage is removed and re-added on each page, so text elements reading it by
                // key see the number of the page being drawn.
                if (request.ExtendedFields.Find(k => k.Key == "CurrentPage") != null)
                {
                    request.ExtendedFields.RemoveAll(k => k.Key == "CurrentPage");
                }

                request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "CurrentPage", Value = i.ToString() });

                #endregion

                page = pdfDoc.AddPage();
                // Orientation comes from the template, but width and height are set from the
                // template dimensions in both cases.
                if (template.PageOrientationSpecified && template.PageOrientation == PageOrientationType.Landscape)
                {
                    page.Orientation = PdfSharp.PageOrientation.Landscape;
                }
                else
                {
                    page.Orientation = PdfSharp.PageOrientation.Portrait;
                }
                // The page size reads the dimensions as millimetres, while the layout code
                // multiplies the same values by 8 to get template coordinates.
                page.Width = XUnit.FromMillimeter(template.Dimensions.Width);
                page.Height = XUnit.FromMillimeter(template.Dimensions.Height);
                gfx = XGraphics.FromPdfPage(page);

                // Y offset of the first row on this page: the header height when a header is
                // drawn, otherwise 0. It is declared inside the loop, so each page starts again
                // from that value.
                int startingPositionY = 0;
                if (template.Header != null && template.Header.Elements != null && template.Header.Elements.Count > 0)
                {
                    List<TemplateElement> newElements = new List<TemplateElement>();
                    newElements.AddRange(template.Header.Elements);
                    // Header and footer always reflect against the first consignment. Any variable
                    // text in them therefore shows that consignment's values on every page.
                    DrawElements(newElements, request, ref gfx, new List<object>() { doc.Consignment[0] }, template);
                    startingPositionY = Convert.ToInt32(template.Header.Height);
                }

                if (template.Footer != null && template.Footer.Elements != null && template.Footer.Elements.Count > 0)
                {
                    List<TemplateElement> newElements = new List<TemplateElement>();
                    newElements.AddRange(template.Footer.Elements);
                    DrawElements(newElements, request, ref gfx, new List<object>() { doc.Consignment[0] }, template);
                }


                if (template.RegionsSpecified && template.Regions.Count > 0)
                {
                    // Only the first region of type Repetitive is used as the cell template.
                    Region regionBody = template.Regions.Find(k => k.RegionType == RegionType.Repetitive);
                    if (regionBody != null && regionBody.Elements != null && regionBody.Elements.Count > 0)
                    {
                        #region BODY- Initial Setup

                        // Adjusts the grid for a short page. When the batch is smaller than one
                        // page's capacity, or fewer consignments remain than the capacity, the
                        // capacity becomes that number and the rows become its division by cells
                        // per row, rounded up. For example, 3 consignments at 2 per row give 2
                        // rows. Once every consignment is drawn, all three values become 0, so the
                        // loops draw nothing and only the Totals check runs. These changes persist
                        // into later pages.
                        if (numberOfIterationsPerPage > count)
                        {
                            numberOfIterationsPerPage = count;
                            numberOfRowsPerPage = numberOfIterationsPerPage / numberOfIterationsPerRow;
                            int remainder = numberOfIterationsPerPage % numberOfIterationsPerRow;
                            if (remainder > 0)
                            {
                                numberOfRowsPerPage = numberOfRowsPerPage + 1;
                            }
                        }
                        else if ((count - countCopy) < numberOfIterationsPerPage)
                        {
                            numberOfIterationsPerPage = count - countCopy;
                            numberOfRowsPerPage = numberOfIterationsPerPage / numberOfIterationsPerRow;

                            int remainder = numberOfIterationsPerPage % numberOfIterationsPerRow;
                            if (remainder > 0)
                            {
                                numberOfRowsPerPage = numberOfRowsPerPage + 1;
                            }
                        }
                        else if (countCopy >= count)
                        {
                            numberOfIterationsPerPage = 0;
                            numberOfRowsPerPage = 0;
                            numberOfIterationsPerRow = 0;
                        }
                        #endregion

                        List<TemplateElement> elements = regionBody.Elements;
                        // Eight times the template width. It is used only in the X expression
                        // below, which reduces to region width times column. With width 100 this
                        // is 800, and a region 400 wide puts column 1 at 800 - (800 - 400) = 400.
                        int width = Convert.ToInt32(template.Dimensions.Width * 8);

                        #region Iterate number of Iterations per page

                        // Each row after the first on a page moves down by the region height from
                        // the header offset. Column positions come from k.
                        for (int j = 0; j < numberOfRowsPerPage; j++) //Rows
                        {
                            if (j > 0)
                            {
                                startingPositionY = startingPositionY + Convert.ToInt32(regionBody.Height);
                            }

                            for (int k = 0; k < numberOfIterationsPerRow; k++) //Columns
                            {
                                // Stops filling cells once the last consignment is drawn, leaving
                                // the rest of a partial row empty.
                                if (countCopy < count)
                                {
                                    int startingPositionX = width - (width - (Convert.ToInt32(regionBody.Width) * k));
                                    // Shifts the template region's own elements to this cell.
                                    // ModifyRegionElementsStartingPoint ignores zero offsets, so
                                    // column 0 keeps the template X. The shift must be undone
                                    // after drawing, or the next cell's offset would add onto this
                                    // one.
                                    ModifyRegionElementsStartingPoint(ref elements, startingPositionX, startingPositionY, true);

                                    #region Step 3a- Calculate TotalWeight & TotalPackageCount.
                                    totalPackageCount = totalPackageCount + Convert.ToDouble(doc.Consignment[countCopy].TotalItems);
                                    if (doc.Consignment[countCopy].TotalWeightInKg != null)
                                    {
                                        // Parsed with the machine's current culture, so the
                                        // decimal separator in the XML must match it. A missing
                                        // weight element adds nothing to the total.
                                        totalWeight = totalWeight + Convert.ToDouble(doc.Consignment[countCopy].TotalWeightInKg.Text, CultureInfo.CurrentCulture);
                                    }
                                    #endregion

                                    #region Step 3b- Draw Elements.
                                    // Each cell reflects against its own consignment, so variable
                                    // text in the region shows that consignment's values.
                                    DrawElements(elements, request, ref gfx, new List<object>() { doc.Consignment[countCopy] }, template);
                                    #endregion

                                    ModifyRegionElementsStartingPoint(ref elements, startingPositionX, startingPositionY, false);

                                    // countCopy is not reset per page, so advancing it also makes
                                    // the next page start at the following consignment.
                                    countCopy = countCopy + 1;
                                }
                            }
                        }
                        #endregion
                    }

                    //The following code checks if it is the last consignment in the file. If yes, we check if the footer region fits in the same page or not.
                    //If it is greater than remaining height, we move the footer to the next page.
                    if (countCopy >= count)
                    {
                        try
                        {
                            // Runs on the page where the last consignment was drawn and on any
                            // later page. If the Totals region fits in remainingHeight, it is
                            // drawn here. Otherwise remainingHeight is set to the region's own
                            // height. On the extra page that CalculateTotalPagesManifest added,
                            // the same test then passes with equality and the totals are drawn
                            // there.
                            Region regionFooter = template.Regions.Find(k => k.RegionType == RegionType.Totals);
                            if (regionFooter != null)
                            {
                                if (regionFooter.Elements != null && regionFooter.Elements.Count > 0 && regionFooter.Height > 0 && regionFooter.Height <= remainingHeight)
                                {
                                    // Totals are published as extended fields just before the
                                    // region that reads them is drawn. For example, a weight sum
                                    // of 12.5 becomes 12.500, using the current culture's decimal
                                    // separator.
                                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalWeight", Value = totalWeight.ToString("0.000") });
                                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalPackageCount", Value = totalPackageCount.ToString() });

                                    List<TemplateElement> footerElements = regionFooter.Elements;
                                    // Places the region directly above the page footer. With a
                                    // template height of 297 the page is 2376 units, and a footer
                                    // of 100 plus a region of 200 puts it at 2076.
                                    startingPositionY = Convert.ToInt32((template.Dimensions.Height * 8) - template.Footer.Height - regionFooter.Height);
                                    ModifyRegionElementsStartingPoint(ref footerElements, 0, startingPositionY, true);
                                    DrawElements(footerElements, request, ref gfx, new List<object>() { doc.Consignment[0] }, template);
                                }
                                else
                                {
                                    remainingHeight = Convert.ToInt32(regionFooter.Height);
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }

            using (MemoryStream ms = new MemoryStream())
            {
                pdfDoc.Save(ms);
                pdfbytes = ms.ToArray();
            }
            return pdfbytes;
        }

        /// <summary>
        /// Works out the manifest grid and page count from the template alone. The local named
        /// width is the template height times 8, and height is the template width times 8. Usable
        /// vertical space is that first value less header and footer. Rows and cells per row are
        /// integer divisions by the Repetitive region's height and width, and pages are
        /// consignments divided by page capacity, rounded up. A region without positive height or
        /// width leaves a zero divisor, and the integer division throws.
        /// </summary>
        private void CalculateTotalPagesManifest(ConsignmentBatch doc, PrintTemplate template, ref int totalPages, ref int numberOfIterationsPerPage, ref int remainingHeight, ref int numberOfIterationsPerRow, ref int numberOfRowsPerPage)
        {
            //Calculate no. of Iterations per row & total no. of rows per page.
            int count = doc.Consignment.Count();
            int width = Convert.ToInt32(template.Dimensions.Height * 8);
            int height = Convert.ToInt32(template.Dimensions.Width * 8);
            remainingHeight = width;
            if (template.HeaderSpecified && template.Header.Height > 0)
            {
                remainingHeight = remainingHeight - Convert.ToInt32(template.Header.Height);
            }
            if (template.FooterSpecified && template.Footer.Height > 0)
            {
                remainingHeight = remainingHeight - Convert.ToInt32(template.Footer.Height);
            }


            int heightBody = 0;
            int widthBody = 0;
            if (template.RegionsSpecified && template.Regions.Count > 0)
            {
                Region regionBody = template.Regions.Find(k => k.RegionType == RegionType.Repetitive);
                if (regionBody != null)
                {
                    if (regionBody.Height > 0)
                    {
                        heightBody = Convert.ToInt32(regionBody.Height);
                    }
                    if (regionBody.Width > 0)
                    {
                        widthBody = Convert.ToInt32(regionBody.Width);
                    }
                }
            }

            // Example: height 297 gives 2376, and subtracting a header of 200 and a footer of 100
            // leaves 2076. A region 200 high and 400 wide on template width 210 (1680) gives 10
            // rows, 4 per row and 40 per page. 45 consignments give 1 full page plus 1 page for
            // the remainder of 5.
            numberOfRowsPerPage = Convert.ToInt32(remainingHeight / heightBody); //No. of Rows per page
            numberOfIterationsPerRow = Convert.ToInt32(height / widthBody); //No. of Iterations per row
            numberOfIterationsPerPage = numberOfRowsPerPage * numberOfIterationsPerRow;
            totalPages = Convert.ToInt32(count / numberOfIterationsPerPage);

            //Calculate remainder to check if for the last iteration, we need to show a new page.
            int remainder = count % numberOfIterationsPerPage;
            int requiredLines = 0;
            // The last page's leftover height drops by remainder times the region height, so the
            // example above leaves 2076 - 5 * 200 = 1076. With no remainder, it drops by the full
            // capacity times the region height. That can go below zero, and the Totals region then
            // needs an extra page.
            if (remainder > 0)
            {
                totalPages = totalPages + 1;
                requiredLines = (remainder * heightBody);
                remainingHeight = remainingHeight - requiredLines;
            }
            else
            {
                remainingHeight = remainingHeight - (numberOfIterationsPerPage * heightBody);
            }

            //Calculate height required for footer. If the footer is bigger than remaining height, add a new page.
            try
            {
                // A Totals region taller than the leftover height adds one page for itself. If
                // Regions is null, the exception is swallowed by the catch and the count stays as
                // computed.
                Region regionFooter = template.Regions.FirstOrDefault(k => k.RegionType == RegionType.Totals);
                if (regionFooter != null)
                {
                    if (regionFooter.Height > 0 && regionFooter.Height > remainingHeight)
                    {
                        totalPages = totalPages + 1;
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Draws one page per connote copy, or a single page when the template has no copy
        /// differences. Each page combines the template body with the elements of the copy whose
        /// Index equals the page number. All elements reflect against the one consignment.
        /// </summary>
        private object BuildConNotePDF(ConsignmentDocument con, PrintTemplate template, PrintItem request)
        {
            byte[] pdfbytes = null;
            PdfDocument pdfDoc = new PdfDocument();
            PdfPage page = null;
            XGraphics gfx = null;
            int numberOfCopies = 1;
            if (template.CopyDifferencesSpecified && template.CopyDifferences.NumberOfCopies > 0)
            {
                numberOfCopies = template.CopyDifferences.NumberOfCopies;
            }

            for (int i = 1; i <= numberOfCopies; i++)
            {

                page = pdfDoc.AddPage();
                page.Orientation = PdfSharp.PageOrientation.Portrait;
                page.Width = XUnit.FromMillimeter(template.Dimensions.Width);
                page.Height = XUnit.FromMillimeter(template.Dimensions.Height);
                gfx = XGraphics.FromPdfPage(page);

                if (template.Body != null && template.Body.Count > 0)
                {
                    // A new list is built per page, so adding copy elements never grows
                    // template.Body. The element objects themselves still belong to the template.
                    List<TemplateElement> newElements = new List<TemplateElement>();
                    newElements.AddRange(template.Body);

                    // The count check skips the copy lookup for page numbers beyond the number of
                    // listed copies. Those pages draw only the body.
                    if (template.CopyDifferencesSpecified && template.CopyDifferences.Copies.Count >= i)
                    {
                        Copy currentCopy = template.CopyDifferences.Copies.FirstOrDefault(k => k.Index == i);
                        if (currentCopy != null && currentCopy.Elements != null && currentCopy.Elements.Count > 0)
                        {
                            newElements.AddRange(currentCopy.Elements);
                        }
                    }
                    DrawElements(newElements, request, ref gfx, new List<object>() { con }, template);
                    newElements = null;
                }
            }

            using (MemoryStream ms = new MemoryStream())
            {
                pdfDoc.Save(ms);
                pdfbytes = ms.ToArray();
            }
            return pdfbytes;
        }

        /// <summary>
        /// Builds a paged commercial invoice from the first consignment's articles. The template
        /// must have a Repetitive region for article rows and regions named InvoiceTotals,
        /// AcknowledgementRegion and SignatureRegion, plus a header and footer. If one is absent,
        /// its lookup returns null and the height sum below throws. Rows are consolidated, sized
        /// and split over pages, and each page gets header, rows and footer. The last page also
        /// gets totals, acknowledgement and signature.
        /// </summary>
        public object BuildCommercialInvoicePDF(ConsignmentBatch consignmentBatch, PrintTemplate template, PrintItem request)
        {
            ConsignmentDocument consignment = consignmentBatch.Consignment[0];
            byte[] pdfbytes = null;
            PdfDocument pdfDoc = new PdfDocument();
            XGraphics gfx = null;

            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionInvoiceTotals = template.Regions.Find(r => r.Name == "InvoiceTotals");
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionAcknowledgement = template.Regions.Find(r => r.Name == "AcknowledgementRegion");
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionSignature = template.Regions.Find(r => r.Name == "SignatureRegion");
            PELVAVIO.Shipping.BusinessObjects.Print.Template.HeaderFooter footer = template.Footer;

            // Height of everything that sits below the rows on the last page. It is used to shrink
            // that page's row space.
            int totalHeightOfInvoiceTotalRegionAcknowledgementRegionSignatureRegionAndFooter = Convert.ToInt32(regionInvoiceTotals.Height + regionAcknowledgement.Height + regionSignature.Height + footer.Height);

            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionArticles = template.Regions.Find(r => r.RegionType == RegionType.Repetitive);

            // One row's height includes the region's RowSpacing. For example, a height of 90 plus
            // spacing of 10 gives 100.
            int rowHeight = (int)regionArticles.Height + regionArticles.RowSpacing;
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Point startingPositionOfFirstSectionOfArticleLists = regionInvoiceTotals.StartingPosition;

            // Row space on the page that also holds totals, acknowledgement and signature. A page
            // height of 3300 with a 500 header and a 1200 bottom block leaves 1600. The page loop
            // uses this value for the last page.
            double heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature = (template.Dimensions.Height - template.Header.Height) - totalHeightOfInvoiceTotalRegionAcknowledgementRegionSignatureRegionAndFooter;

            // Row space on any other page, where only the footer sits below the rows. With a 200
            // footer, the same page leaves 2600.
            double heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature = (template.Dimensions.Height - template.Header.Height) - footer.Height;

            int heightOfRowsOnSubsequentPages = consignment.Packages.Count * rowHeight;

            int numberOfRowsOnPageWithTotalAckSignature = Convert.ToInt32(heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature / rowHeight);

            int numberOfRowsOnPageWithoutTotalAckSignature = Convert.ToInt32(heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature / rowHeight);

            // The heading defaults to Invoice and is added to the extended fields when absent.
            // Header text that reads Heading therefore always finds a value.
            string shipmentType = "Invoice";
            PrintItemExtendedField fieldHeading = request.ExtendedFields.Find(e => e.Key == "Heading");
            if (fieldHeading == null)
            {
                request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "Heading", Value = shipmentType });
            }
            else
            {
                shipmentType = fieldHeading.Value;
            }

            //adjust the label "Commercial INVOICE", "Commercial ORDER", "PRO FORMA INVOICE"
            var lable = template.Header.Elements.Find(e => e.Name == "litPELVAVIO");

            if (lable != null)
            {
                // Shifts the heading label using its rectangle. FontSize2Pixels(24) is 32, so a
                // heading of Invoice (7 letters) gives 7 * 32 / 2 = 112, which is subtracted from
                // half the rectangle width. A rectangle 1000 wide at X 50 puts the label at 50 +
                // 500 - 112 = 438. The result starts from the rectangle's X, not the label's own,
                // so repeated calls do not accumulate.
                var fontRatio = FontSize2Pixels(24);
                int widthOfString = shipmentType.Length * fontRatio / 2;
                int startingXForString = lable.Rectangle.Width / 2 - widthOfString;

                var labelstartingXPositon = lable.Rectangle.StartingPositionX + startingXForString;
                lable.StartingPositionX = labelstartingXPositon;
            }

            // The row elements are the template's own objects and are moved down after each row.
            // Their positions are reset at the first row of each later page, and they remain
            // changed on the template afterwards.
            List<TemplateElement> newElements = regionArticles.Elements;
            // Total height of the rows drawn on the current page. It is compared against the
            // page's row space to decide when to reset element positions.
            int startingPositionY = 0;

            //Consolidate CommercialInvoiceArticleLineItems into a list. Consolidate by line.
            List<CommercialInvoiceArticleLineItem> articleLineItems = ConsolidateCommercialInvoiceArticles(consignment.Packages);
            // Also sets each item's ModifiedRowHeight, which both the page split and the row loop
            // depend on.
            int totalPages = GetCommercialInvoiceNumberOfPages(ref articleLineItems, rowHeight, heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature, heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature);

            for (int currentPageNumberThatWeAreProcessing = 1; currentPageNumberThatWeAreProcessing <= totalPages; currentPageNumberThatWeAreProcessing++)
            {
                //start new page, add the top portion
                StartNewPageAndAddTopPortionOfCommercialInvoice(ref pdfDoc, template, ref gfx, request, consignmentBatch.Consignment[0]);

                // Every page but the last uses the larger row space. The last page keeps room for
                // the bottom regions.
                double heightLeftOnPageForIteration = heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature;
                if (currentPageNumberThatWeAreProcessing == totalPages)
                {
                    heightLeftOnPageForIteration = heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature;
                }

                // Removes the items it returns from articleLineItems, so each page takes the next
                // items in order.
                List<CommercialInvoiceArticleLineItem> subsequentArticlesForPage = GetArticleLineItemsForPage(ref articleLineItems, rowHeight, heightLeftOnPageForIteration);

                //Iterate number of line items for page.

                #region Iterate number of Iterations per page
                foreach (var tempArticlelineItem in subsequentArticlesForPage)
                {
                    // At the first row of each later page, or once the rows have passed the usable
                    // height, the elements are reset to 30 units below the top of the articles
                    // region. Their spacing relative to the topmost element is kept.
                    if (startingPositionY >= heightLeftOnPageForIteration || (currentPageNumberThatWeAreProcessing > 1 && object.ReferenceEquals(tempArticlelineItem, subsequentArticlesForPage[0])))
                    {
                        // Example of the reset: with the region starting at Y 1000, row elements
                        // at 1500 and 1540 move to 1030 and 1070. Ending Y values move by the same
                        // rule, measured from the lowest start. Min needs the row region to hold
                        // at least one element.
                        startingPositionY = 0;
                        int lowestStartingPositionY = newElements.ToArray().Select(y => y.StartingPositionY).Min();
                        foreach (var singleArticleElement in newElements)
                        {
                            int yStartDifferenceFromLowestStartingPosition = (singleArticleElement.StartingPositionY - lowestStartingPositionY);
                            if (yStartDifferenceFromLowestStartingPosition == 0)
                            {
                                singleArticleElement.StartingPositionY = regionArticles.StartingPosition.Y + 30;
                            }
                            else
                            {
                                singleArticleElement.StartingPositionY = regionArticles.StartingPosition.Y + 30 + yStartDifferenceFromLowestStartingPosition;
                            }

                            if (singleArticleElement.EndingPositionYSpecified)
                            {
                                if (yStartDifferenceFromLowestStartingPosition == 0)
                                {
                                    singleArticleElement.EndingPositionY = regionArticles.StartingPosition.Y + 30 + (singleArticleElement.EndingPositionY - lowestStartingPositionY);
                                }
                                else
                                {
                                    singleArticleElement.EndingPositionY = regionArticles.StartingPosition.Y + 30 + (singleArticleElement.EndingPositionY - lowestStartingPositionY);
                                }
                            }
                        }
                    }

                    //Draw Elements.
                    DrawElements(newElements, request, ref gfx, new List<object>() { tempArticlelineItem }, template);
                    // Uses ModifiedRowHeight rather than the template row height, so short and
                    // long descriptions take different amounts of space.
                    startingPositionY += tempArticlelineItem.ModifiedRowHeight; //moving down the page as we print more

                    //Move all elements down by the height of the row just drawn.
                    foreach (var singleArticleElement in newElements)
                    {
                        // Shifts the template's own row elements, so the next item is drawn one
                        // row lower.
                        singleArticleElement.StartingPositionY = singleArticleElement.StartingPositionY + tempArticlelineItem.ModifiedRowHeight;
                        if (singleArticleElement.EndingPositionYSpecified)
                        {
                            singleArticleElement.EndingPositionY = singleArticleElement.EndingPositionY + tempArticlelineItem.ModifiedRowHeight;
                        }
                    }
                }
                #endregion

                //Page number
                var pageNumberExtendedField = request.ExtendedFields.Find(e => e.Key == "PageNumber");
                // Updated in place when present, so the footer shows Page 2 of 3 and so on. The
                // field is created on the first page.
                if (pageNumberExtendedField != null)
                {
                    pageNumberExtendedField.Value = string.Format("Page {0} of {1}", currentPageNumberThatWeAreProcessing.ToString(), totalPages.ToString());
                }
                else
                {
                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "PageNumber", Value = string.Format("Page {0} of {1}", currentPageNumberThatWeAreProcessing.ToString(), totalPages.ToString()) });
                }
                // The footer is drawn after the rows on every page, reflecting against the
                // consignment.
                DrawElements(template.Footer.Elements, request, ref gfx, new List<object>() { consignment }, template);

                //now write the bottom parts if it's the last page
                if (currentPageNumberThatWeAreProcessing == totalPages)
                {
                    // Billable weight item
                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalWeightValue", Value = consignment.TotalWeightInKg.Text });

                    //write ackowledgement
                    request.ExtendedFields.AddRange(GetCommercialInvoiceAcknowledgementString(request.ExtendedFields));
                    // Drawn only after TotalWeightValue and the acknowledgement lines are in the
                    // extended fields, because elements in these regions read them by key.
                    // TotalWeightInKg must not be null when this branch runs.
                    DrawElements(regionInvoiceTotals.Elements, request, ref gfx, new List<object>() { consignment }, template);
                    DrawElements(regionAcknowledgement.Elements, request, ref gfx, new List<object>() { consignment }, template);
                    DrawElements(regionSignature.Elements, request, ref gfx, new List<object>() { consignment }, template);
                }
            }

            using (MemoryStream ms = new MemoryStream())
            {
                pdfDoc.Save(ms);
                pdfbytes = ms.ToArray();
            }
            return pdfbytes;
        }


        /// <summary>
        /// Adds a page whose size reads the template dimensions as pixels at DPI. For example, 1700
        /// becomes 1700 * 25.4 / 203 = 212.7, rounded to 213 mm. The new XGraphics replaces the
        /// caller's through ref, so all later drawing goes to this page, and the header is drawn on
        /// it first.
        /// </summary>
        private void StartNewPageAndAddTopPortionOfCommercialInvoice(ref PdfDocument pdfDoc, PELVAVIO.Shipping.BusinessObjects.Print.Template.PrintTemplate template, ref XGraphics gfx, PELVAVIO.Shipping.BusinessObjects.Print.PrintItem request, ConsignmentDocument consignmentDocument)
        {
            PdfPage page = pdfDoc.AddPage();
            if (template.PageOrientationSpecified && template.PageOrientation == PageOrientationType.Landscape)
            {
                page.Orientation = PdfSharp.PageOrientation.Landscape;
            }
            else
            {
                page.Orientation = PdfSharp.PageOrientation.Portrait;
            }
            page.Width = XUnit.FromMillimeter(Pixels2MM(template.Dimensions.Width));
            page.Height = XUnit.FromMillimeter(Pixels2MM(template.Dimensions.Height));

            gfx = XGraphics.FromPdfPage(page);
            DrawElements(template.Header.Elements, request, ref gfx, new List<object>() { consignmentDocument }, template);
        }

        private List<PrintItemExtendedField> GetCommercialInvoiceAcknowledgementString(List<PrintItemExtendedField> extendedFields)
        {
            string defaultLine = "I DECLARE THAT TO THE BEST OF MY KNOWLEDGE THE INFORMATION ON THIS INVOICE IS TRUE AND CORRECT.";

            var list = new List<PrintItemExtendedField>();

            var invoiceTextCodeField = extendedFields.Find(e => e.Key == "InvoiceTextCode");
            if (invoiceTextCodeField != null)
            {
                string invoiceTextCode = invoiceTextCodeField.Value;

                if (invoiceTextCode.Contains("\r\n") || invoiceTextCode.Contains("\r") || invoiceTextCode.Contains("\n") || invoiceTextCode.Contains(Environment.NewLine))
                {
                    // Because \r\n is listed before \r and \n, Split matches a Windows line break
                    // as one separator. Empty lines are kept, since the option is
                    // StringSplitOptions.None.
                    var invoiceTextCodePrintItemFields = invoiceTextCode.Split(new string[] { "\r\n", "\r", "\n", Environment.NewLine }, StringSplitOptions.None);
                    if (invoiceTextCodePrintItemFields != null && invoiceTextCodePrintItemFields.Count() > 0)
                    {
                        list.Add(new PrintItemExtendedField() { Key = "Invoice Text", Value = invoiceTextCodePrintItemFields[0] });
                        if (invoiceTextCodePrintItemFields.Length >= 2)
                        {
                            list.Add(new PrintItemExtendedField() { Key = "InvoiceTextCodeLine2", Value = invoiceTextCodePrintItemFields[1] });
                        }
                        if (invoiceTextCodePrintItemFields.Length >= 3)
                        {
                            list.Add(new PrintItemExtendedField() { Key = "InvoiceTextCodeLine3", Value = invoiceTextCodePrintItemFields[2] });
                        }
                        if (invoiceTextCodePrintItemFields.Length >= 4)
                        {
                            list.Add(new PrintItemExtendedField() { Key = "InvoiceTextCodeLine4", Value = invoiceTextCodePrintItemFields[3] });
                        }
                        if (invoiceTextCodePrintItemFields.Length >= 5)
                        {
                            list.Add(new PrintItemExtendedField() { Key = "InvoiceTextCodeLine5", Value = invoiceTextCodePrintItemFields[4] });
                        }
                        if (invoiceTextCodePrintItemFields.Length >= 6)
                        {
                            list.Add(new PrintItemExtendedField() { Key = "InvoiceTextCodeLine6", Value = invoiceTextCodePrintItemFields[5] });
                        }
                    }
                }
                else
                {
                    list.Add(new PrintItemExtendedField() { Key = "Invoice Text", Value = invoiceTextCode });
                }
            }
            else
            {
                list.Add(new PrintItemExtendedField() { Key = "Invoice Text", Value = defaultLine });
            }

            return list;
        }

        /// <summary>
        /// Sets every item's ModifiedRowHeight and counts pages from their sum. A total below the
        /// last-page row space gives 1 page. A total below the normal row space gives 2: the rows
        /// on one page and the bottom regions on the next. Otherwise full normal pages are counted,
        /// and the leftover decides whether the last page needs one more.
        /// </summary>
        private int GetCommercialInvoiceNumberOfPages(ref List<CommercialInvoiceArticleLineItem> articleLineItems, int rowHeight, double heightLeftOnPageForIterationWithBottom, double heightLeftOnPageForIterationWithOutBottom)
        {
            int totalLength = 0;

            //calculate total length of all line items
            foreach (var line in articleLineItems)
            {
                int numberOfLines = line.NumberofInvoiceDescriptionLines;
                // An item with 3 description lines keeps the full row height. Any other count
                // takes a quarter of the row per line plus a quarter, so with row height 100, 1
                // line gives 50, 2 give 75, 5 give 150 and 0 give 25.
                if (numberOfLines == 3)
                {
                    line.ModifiedRowHeight = rowHeight;
                }
                else
                {
                    double initialHeightRatio = rowHeight / 4d;
                    line.ModifiedRowHeight = Convert.ToInt32(initialHeightRatio + (numberOfLines * initialHeightRatio)); // each line consumes 1/4 of the original height, plus a 1/4 margin
                }
                totalLength = totalLength + line.ModifiedRowHeight;
            }

            //calculate number of pages
            if (totalLength < heightLeftOnPageForIterationWithBottom)
            {
                return 1;
            }
            else if (totalLength < heightLeftOnPageForIterationWithOutBottom)
            {
                return 2;
            }
            else
            {
                // Whole pages without the bottom regions, plus one for the last page; for example,
                // 3500 / 1600 gives 2 + 1 = 3.
                int numberOfPagesWithMiddle = Convert.ToInt32(Math.Floor(totalLength / heightLeftOnPageForIterationWithOutBottom)) + 1;
                // Continuing the example, 3500 - 1600 * 2 leaves 300 for the last page. If the
                // last-page row space is 1000 that fits and 3 pages are returned; otherwise 4 are
                // returned.
                int lengthOfAllMiddles = totalLength - Convert.ToInt32(heightLeftOnPageForIterationWithOutBottom * (numberOfPagesWithMiddle - 1));
                if (lengthOfAllMiddles < heightLeftOnPageForIterationWithBottom)
                {
                    return numberOfPagesWithMiddle;
                }
                else //exceeds the bottom page length so we add an additional page
                {
                    return (numberOfPagesWithMiddle + 1);
                }
            }
        }

        /// <summary>
        /// Flattens every article of every package into line items carrying the package's goods
        /// description. Items equal under CommercialInvoiceArticleLineItem's Equals are merged into
        /// the first one through AdjustTotals with the article's Items. The list keeps first-seen
        /// order with one entry per distinct item.
        /// </summary>
        private List<CommercialInvoiceArticleLineItem> ConsolidateCommercialInvoiceArticles(List<Package> packages)
        {
            //Consolidate CommercialInvoiceArticleLineItems into a list. Consolidate by line.
            List<CommercialInvoiceArticleLineItem> articleLineItems = new List<CommercialInvoiceArticleLineItem>();
            foreach (Package package in packages)
            {
                foreach (Article article in package.Articles)
                {
                    CommercialInvoiceArticleLineItem newArticleLineItem = new CommercialInvoiceArticleLineItem(article, package.GoodsDescription);
                    if (!articleLineItems.Contains(newArticleLineItem))
                    {
                        articleLineItems.Add(newArticleLineItem);
                    }
                    else
                    {
                        articleLineItems.Find(x => x.Equals(newArticleLineItem)).AdjustTotals(article.Items);
                    }
                }
            }

            return articleLineItems;
        }

        /// <summary>
        /// Draws each element by type onto one PDF page. Types without a case are skipped, and null
        /// or empty lists do nothing. Region placeholders expand only when a template is passed,
        /// and DrawPDFRegion calls back without one, so a placeholder nested inside a region is not
        /// expanded.
        /// </summary>
        private void DrawElements(List<TemplateElement> elements, PrintItem request, ref XGraphics gfx, List<object> objectsToReflect, PrintTemplate template = null)
        {
            if (elements != null && elements.Count > 0)
            {
                foreach (TemplateElement e in elements)
                {
                    switch (e.ElementType)
                    {
                        case ElementType.Line:
                            DrawPDFLine(ref gfx, e);
                            break;
                        case ElementType.Rectangle:
                            DrawPDFRectangle(ref gfx, e);
                            break;
                        case ElementType.Ellipse:
                            DrawPDFEllipse(ref gfx, e);
                            break;
                        case ElementType.Polygon:
                            DrawPDFPolygon(ref gfx, e);
                            break;
                        case ElementType.Barcode_128C:
                        case ElementType.Barcode_39:
                        case ElementType.Barcode_PDF417:
                            DrawPDFBarcodeImage(ref gfx, objectsToReflect, e, request);
                            break;
                        case ElementType.Text:
                            DrawPDFString(ref gfx, objectsToReflect, e, request.ExtendedFields);
                            break;
                        case ElementType.Combined:
                            HandleCombinedElementPDF(ref gfx, objectsToReflect, e, request.ExtendedFields);
                            break;
                        case ElementType.Region:
                            if (template != null)
                            {
                                DrawPDFRegion(ref gfx, objectsToReflect, e, request, template);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws a named region at the placeholder's position. The region's elements are shifted by
        /// the placeholder's X and Y, drawn, then shifted back, so the template ends unchanged
        /// unless drawing throws between the two shifts.
        /// </summary>
        private void DrawPDFRegion(ref XGraphics gfx, List<object> objectsToReflect, TemplateElement e, PrintItem request, PrintTemplate template)
        {
            if (!string.IsNullOrWhiteSpace(e.RegionName) && template.RegionsSpecified && template.Regions != null && template.Regions.Count > 0)
            {
                Region region = template.Regions.FirstOrDefault(k => k.Name == e.RegionName);
                if (region != null && region.Elements != null && region.Elements.Count > 0)
                {
                    List<TemplateElement> elements = region.Elements;
                    ModifyRegionElementsStartingPoint(ref elements, e.StartingPositionX, e.StartingPositionY, true);
                    DrawElements(elements, request, ref gfx, objectsToReflect);
                    ModifyRegionElementsStartingPoint(ref elements, e.StartingPositionX, e.StartingPositionY, false);
                }
            }
        }

        /// <summary>
        /// Adds the offsets to, or with isAdding false subtracts them from, each element's start,
        /// its end when specified, and its rectangle's start. Offsets of 0 or below are skipped on
        /// that axis. Polygon points are not moved, so polygons inside regions keep template
        /// coordinates. Example: an element at X 10 shifted by 400 goes to 410 and back to 10.
        /// </summary>
        private void ModifyRegionElementsStartingPoint(ref List<TemplateElement> elements, int startingPositionX, int startingPositionY, bool isAdding = false)
        {
            //Shift each element's starting position by the position of the region
            if (elements != null && elements.Count > 0)
            {
                foreach (TemplateElement e in elements)
                {
                    if (startingPositionX > 0)
                    {
                        if (isAdding)
                        {
                            e.StartingPositionX = e.StartingPositionX + startingPositionX;
                            //For lines
                            if (e.EndingPositionXSpecified)
                            {
                                e.EndingPositionX = e.EndingPositionX + startingPositionX;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionX = e.Rectangle.StartingPositionX + startingPositionX;
                            }
                        }
                        else
                        {
                            e.StartingPositionX = e.StartingPositionX - startingPositionX;
                            if (e.EndingPositionXSpecified)
                            {
                                e.EndingPositionX = e.EndingPositionX - startingPositionX;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionX = e.Rectangle.StartingPositionX - startingPositionX;
                            }
                        }
                    }
                    if (startingPositionY > 0)
                    {
                        if (isAdding)
                        {
                            e.StartingPositionY = e.StartingPositionY + startingPositionY;
                            if (e.EndingPositionYSpecified)
                            {
                                e.EndingPositionY = e.EndingPositionY + startingPositionY;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionY = e.Rectangle.StartingPositionY + startingPositionY;
                            }
                        }
                        else
                        {
                            e.StartingPositionY = e.StartingPositionY - startingPositionY;
                            if (e.EndingPositionYSpecified)
                            {
                                e.EndingPositionY = e.EndingPositionY - startingPositionY;
                            }
                            if (e.Rectangle != null)
                            {
                                e.Rectangle.StartingPositionY = e.Rectangle.StartingPositionY - startingPositionY;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a barcode from the element's first value, resolved through GetValue. A blank
        /// template value, an unset height or a blank resolved value draws nothing. Only Code 39
        /// receives the template width and height, and only when both are specified. Other types
        /// are generated at their own size and scaled into the element box.
        /// </summary>
        private void DrawPDFBarcodeImage(ref XGraphics gfx, List<object> objectsToReflect, TemplateElement e, PrintItem request)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) && e.HeightSpecified)
            {
                string barcodeValue = string.Empty;
                GetValue(objectsToReflect, request.ExtendedFields, ref barcodeValue, e.Values[0]);

                if (!string.IsNullOrWhiteSpace(barcodeValue))
                {
                    byte[] bytes = null;
                    int height = 0;
                    int width = 0;
                    if (e.WidthSpecified && e.HeightSpecified)
                    {
                        height = e.Height;
                        width = e.Width;
                    }

                    switch (e.ElementType)
                    {
                        case ElementType.Barcode_128C:
                            bytes = _Utilities.GenerateBarCodeZXingCode128(barcodeValue, true, false);
                            break;
                        case ElementType.Barcode_39:
                            bytes = _Utilities.GenerateBarCodeZXingCode39(barcodeValue, true, true, width, height);
                            break;
                        case ElementType.Barcode_PDF417:
                            // A line break is appended to the PDF417 payload. The second generator
                            // argument is true only for the three document types checked below.
                            barcodeValue = barcodeValue + Environment.NewLine;
                            bool isDangerousGoods = false;
                            if (request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL
                                || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE)
                            {
                                isDangerousGoods = true;
                            }
                            bytes = _Utilities.GenerateBarCodeZXingPdf417(barcodeValue, isDangerousGoods, 0, 0);
                            break;
                    }

                    // XImage reads the image from the bytes the barcode generator returned.
                    MemoryStream imageStream = new MemoryStream(bytes);
                    PdfSharp.Drawing.XImage img = PdfSharp.Drawing.XImage.FromStream(imageStream);
                    // Template Y is the bottom edge, so the top is Y minus height. For example, Y
                    // 500 and height 100 give a top of 400, drawn at 400 / 2.87 = 139.4.
                    int startY = e.StartingPositionY - e.Height;
                    if (e.RotationTypeSpecified)
                    {
                        double conversionWidth = (double)e.Width / PDFConversionRatio;
                        double conversionHeight = (double)e.Height / PDFConversionRatio;

                        // The rotation pivot is offset by half the scaled box: right of the left
                        // edge and above the top. The image is drawn at that pivot, and the
                        // opposite rotation is applied afterwards so later elements are drawn
                        // unrotated.
                        double translateX = (double)e.StartingPositionX / PDFConversionRatio + (conversionWidth / 2);
                        double translateY = (double)startY / PDFConversionRatio - (conversionHeight / 2);
                        gfx.RotateAtTransform(e.RotationType.GetNumberOfDegreesConversion(), new PdfSharp.Drawing.XPoint(translateX, translateY));
                        gfx.DrawImage(img, translateX, translateY, conversionWidth, conversionHeight);
                        gfx.RotateAtTransform(-(e.RotationType.GetNumberOfDegreesConversion()), new PdfSharp.Drawing.XPoint(translateX, translateY));
                    }
                    else
                    {
                        gfx.DrawImage(img, (e.StartingPositionX / PDFConversionRatio), (startY / PDFConversionRatio), (e.Width / PDFConversionRatio), (e.Height / PDFConversionRatio));
                    }
                }
            }
        }

        /// <summary>
        /// Draws a text element that may sit on a filled box. Nothing is drawn without a rectangle,
        /// values, a font other than NONE, and a non-blank value. When the text is highlighted or
        /// printed reversed, the black rectangle is drawn first, if its width and height are
        /// specified, so the white text lands on top of it.
        /// </summary>
        private void HandleCombinedElementPDF(ref XGraphics gfx, List<object> objectsToReflect, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Rectangle != null && e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(objectsToReflect, e, extendedFields, ref value, ref isHighlighted);

                if (!string.IsNullOrWhiteSpace(value))
                {
                    if ((isHighlighted) || (e.PrintReversedSpecified && e.PrintReversed))
                    {
                        if (e.Rectangle.WidthSpecified && e.Rectangle.HeightSpecified)
                            PDFDrawRectangle(ref gfx, e.Rectangle.StartingPositionX, e.Rectangle.StartingPositionY, e.Rectangle.Width, e.Rectangle.Height);
                        PDFDrawString(ref gfx, e, value, isHighlighted);
                    }
                    else
                    {
                        PDFDrawString(ref gfx, e, value, isHighlighted);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike combined elements, plain text is drawn even when the resolved value is blank. It
        /// is cut to MaxLength when a limit above 0 is set, so a limit of 5 turns ABCDEFG into
        /// ABCDE.
        /// </summary>
        private void DrawPDFString(ref XGraphics gfx, List<object> objectsToReflect, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(objectsToReflect, e, extendedFields, ref value, ref isHighlighted);

                if (e.MaxLengthSpecified && e.MaxLength > 0)
                {
                    if (value.Length > e.MaxLength)
                    {
                        value = value.Substring(0, e.MaxLength);
                    }
                }
                PDFDrawString(ref gfx, e, value, isHighlighted);
            }
        }

        /// <summary>
        /// The font enum's name must hold three underscore-separated parts: family, numeric size
        /// and style. For example, a name of the form Family_10_Bold gives Family, 10 and Bold.
        /// Reversed or highlighted text is white; all other text is black.
        /// </summary>
        private void PDFDrawString(ref XGraphics gfx, TemplateElement e, string value, bool isHighlighted)
        {
            string fontSelected = e.Font.ToString().Split('_')[0];
            double fontSize = Convert.ToDouble(e.Font.ToString().Split('_')[1]);
            string fontType = e.Font.ToString().Split('_')[2];

            XBrush brush = XBrushes.Black;
            if ((e.PrintReversedSpecified && e.PrintReversed) || (isHighlighted))
            {
                brush = XBrushes.White;
            }

            if (e.RotationTypeSpecified)
            {
                // Rotated text is measured, then placed with its top-left corner at the template
                // position raised by the measured height. It is rotated about that corner, and the
                // rotation is undone afterwards so later elements are unaffected.
                double valueStringWidth = gfx.MeasureString(value, _Utilities.GetFont(fontSelected, fontSize, fontType)).Width;
                double valueStringheight = gfx.MeasureString(value, _Utilities.GetFont(fontSelected, fontSize, fontType)).Height;
                double startingPositionY = (double)e.StartingPositionY - valueStringheight;
                double translateX = (double)e.StartingPositionX / PDFConversionRatio;
                double translateY = (double)startingPositionY / PDFConversionRatio;
                gfx.RotateAtTransform(e.RotationType.GetNumberOfDegreesConversion(), new PdfSharp.Drawing.XPoint(translateX, translateY));
                XRect r = new PdfSharp.Drawing.XRect(translateX, translateY, (float)valueStringWidth, (float)valueStringheight);
                // A white box is painted behind rotated text so it hides anything drawn under it,
                // unless the text is reversed or highlighted, so the black box behind it stays visible.
                if (!((e.PrintReversedSpecified && e.PrintReversed) || (isHighlighted)))
                    gfx.DrawRectangle(XBrushes.White, r);
                gfx.DrawString(value, _Utilities.GetFont(fontSelected, fontSize, fontType), brush, r, XStringFormats.TopLeft);
                gfx.RotateAtTransform(-(e.RotationType.GetNumberOfDegreesConversion()), new PdfSharp.Drawing.XPoint(translateX, translateY));
            }
            else
            {
                // Unrotated text is anchored at its bottom-left corner, so template Y marks the
                // bottom of the text.
                gfx.DrawString(value, _Utilities.GetFont(fontSelected, fontSize, fontType), brush, ((double)e.StartingPositionX / PDFConversionRatio), ((double)e.StartingPositionY / PDFConversionRatio), XStringFormats.BottomLeft);
            }
        }

        private void DrawPDFLine(ref XGraphics gfx, TemplateElement e)
        {
            // Lines need a width, used as the pen thickness, and both end coordinates. For
            // example, a width of 6 gives a pen of about 2.09.
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified)
            {
                gfx.DrawLine(_Utilities.GetPen((double)e.Width / PDFConversionRatio, "Solid"), ((double)e.StartingPositionX / PDFConversionRatio), ((double)e.StartingPositionY / PDFConversionRatio), ((double)e.EndingPositionX / PDFConversionRatio), ((double)e.EndingPositionY / PDFConversionRatio));
            }
        }

        private void DrawPDFRectangle(ref XGraphics gfx, TemplateElement e)
        {
            if (e.WidthSpecified && e.HeightSpecified)
            {
                PDFDrawRectangle(ref gfx, e.StartingPositionX, e.StartingPositionY, e.Width, e.Height);
            }
        }

        /// <summary>
        /// Filled black box with the given Y as its bottom edge. A startY of 500 and height of 100
        /// put its top at 400 before scaling.
        /// </summary>
        private void PDFDrawRectangle(ref XGraphics gfx, int startX, int startY, int width, int height)
        {
            int tempY = startY - height;
            gfx.DrawRectangle(XBrushes.Black, (double)startX / PDFConversionRatio, (double)tempY / PDFConversionRatio, (double)width / PDFConversionRatio, (double)height / PDFConversionRatio);
        }


        private void DrawPDFPolygon(ref XGraphics gfx, TemplateElement e)
        {
            // Points are scaled one by one, and the shape is filled black with the winding rule,
            // so self-crossing outlines fill completely.
            if (e.Points != null && e.Points.Count > 0)
            {
                List<XPoint> pointsList = new List<PdfSharp.Drawing.XPoint>();
                foreach (PELVAVIO.Shipping.BusinessObjects.Print.Template.Point p in e.Points)
                {
                    pointsList.Add(new XPoint((double)p.X / PDFConversionRatio, (double)p.Y / PDFConversionRatio));
                }
                gfx.DrawPolygon(XBrushes.Black, pointsList.ToArray(), XFillMode.Winding);
            }
        }

        private void DrawPDFEllipse(ref XGraphics gfx, TemplateElement e)
        {
            // Outline only, with a fixed pen of 4 whatever the element's width. The box is placed
            // from its bottom edge, like rectangles.
            if (e.WidthSpecified && e.HeightSpecified)
            {
                var tempY = e.StartingPositionY - e.Height;
                gfx.DrawEllipse(_Utilities.GetPen(4, "solid"), (double)e.StartingPositionX / PDFConversionRatio, (double)tempY / PDFConversionRatio, (double)e.Width / PDFConversionRatio, (double)e.Height / PDFConversionRatio);
            }
        }

        /// <summary>
        /// XPS counterpart of BuildDocumentPDF. Invoices receive only the first consignment here,
        /// and an empty batch or unlisted type returns null.
        /// </summary>
        private object BuildDocumentXPS(ConsignmentBatch doc, PELVAVIO.Shipping.BusinessObjects.Print.Template.PrintTemplate template, PrintItem request)
        {
            object document = null;
            if (doc != null && doc.Consignment != null && doc.Consignment.Count > 0)
            {
                switch (request.DocumentType)
                {
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE:
                        document = BuildConNoteXPS(doc.Consignment[0], template, request);
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.INVOICE:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CCI:
                        document = BuildCommercialInvoiceXPS(doc.Consignment[0], template, request);
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.SUMMARYMANIFEST:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.DETAILEDMANIFEST:
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST:
                        document = BuildManifestXPS(doc, template, request);
                        break;
                    case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ACSDRYICE:
                        document = BuildACSDryIceXPS(doc.Consignment[0], template, request);
                        break;
                }
            }
            return document;
        }

        /// <summary>
        /// Page size comes from the paper size of the printer assigned to this document type,
        /// replacing the template-based values computed first. Without a printer or mapping, the
        /// page is 0 by 0. The canvas is scaled by ScaleDocumentXPS. The page is added only when
        /// the body has elements; otherwise an empty document is saved.
        /// </summary>
        private object BuildACSDryIceXPS(ConsignmentDocument con, PrintTemplate template, PrintItem request)
        {
            string base64image = string.Empty;
            double documentHeight = template.Dimensions.Height * 4; //pixels
            double documentWidth = template.Dimensions.Width * 4; //pixels
            // GetPaperSize queries the assigned printer on each call, so the printer configuration
            // must be reachable whenever an XPS document is built.
            System.Drawing.Size paperSize = GetPaperSize(request.DocumentType);

            documentHeight = paperSize.Height;
            documentWidth = paperSize.Width;

            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new Size(documentWidth, documentHeight);

            FixedPage page = new FixedPage();
            page.Width = doc.DocumentPaginator.PageSize.Width;
            page.Height = doc.DocumentPaginator.PageSize.Height;
            var size = new Size(page.Width, page.Height);
            // Measure and Arrange run on the empty page before the margin is set. The canvas added
            // later is sized to the same page dimensions.
            page.Measure(size);
            page.Arrange(new Rect(new System.Windows.Point(), size));
            page.Margin = new Thickness(2, 2, 2, 2);
            page.UpdateLayout();

            Canvas canvas = new Canvas();
            canvas.Width = page.Width;
            canvas.Height = page.Height;

            if (template.Body != null && template.Body.Count > 0)
            {
                DrawElementsXPS(template.Body, request, ref canvas, new List<object> { con }, template);

                canvas.RenderTransform = this.ScaleDocumentXPS(request.DocumentType);
                page.Children.Add(canvas);
                PageContent pgContent = new PageContent();
                ((IAddChild)pgContent).AddChild(page);
                doc.Pages.Add(pgContent);
            }

            base64image = SaveXPSDocument(request, doc);

            return base64image;
        }

        /// <summary>
        /// Same copy logic as BuildConNotePDF, with one fixed page per copy. Unlike the dry-ice,
        /// invoice and manifest XPS builders, it applies no scale transform to the canvas. Pages
        /// whose body is empty are not added to the document.
        /// </summary>
        private object BuildConNoteXPS(ConsignmentDocument con, PrintTemplate template, PrintItem request)
        {
            string base64image = string.Empty;
            double documentHeight = template.Dimensions.Height * 4; //pixels
            double documentWidth = template.Dimensions.Width * 4; //pixels
            System.Drawing.Size paperSize = GetPaperSize(request.DocumentType);

            documentHeight = paperSize.Height;
            documentWidth = paperSize.Width;

            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new Size(documentWidth, documentHeight);

            int numberOfCopies = 1;
            if (template.CopyDifferencesSpecified && template.CopyDifferences.NumberOfCopies > 0)
            {
                numberOfCopies = template.CopyDifferences.NumberOfCopies;
            }

            for (int i = 1; i <= numberOfCopies; i++)
            {
                FixedPage page = new FixedPage();
                page.Width = doc.DocumentPaginator.PageSize.Width;
                page.Height = doc.DocumentPaginator.PageSize.Height;
                var size = new System.Windows.Size(page.Width, page.Height);
                page.Measure(size);
                page.Arrange(new Rect(new System.Windows.Point(), size));
                page.Margin = new Thickness(2, 2, 2, 2);
                page.UpdateLayout();

                Canvas canvas = new Canvas();
                canvas.Width = page.Width;
                canvas.Height = page.Height;

                if (template.Body != null && template.Body.Count > 0)
                {
                    // As in the PDF connote, a fresh list keeps copy elements out of
                    // template.Body.
                    List<TemplateElement> newElements = new List<TemplateElement>();
                    newElements.AddRange(template.Body);

                    if (template.CopyDifferencesSpecified && template.CopyDifferences.Copies.Count >= i)
                    {
                        Copy currentCopy = template.CopyDifferences.Copies.FirstOrDefault(k => k.Index == i);
                        if (currentCopy != null && currentCopy.Elements != null && currentCopy.Elements.Count > 0)
                        {
                            newElements.AddRange(currentCopy.Elements);
                        }
                    }
                    DrawElementsXPS(newElements, request, ref canvas, new List<object> { con }, template);

                    page.Children.Add(canvas);
                    PageContent pgContent = new PageContent();
                    ((IAddChild)pgContent).AddChild(page);
                    doc.Pages.Add(pgContent);

                    newElements = null;
                }
            }

            base64image = SaveXPSDocument(request, doc);

            return base64image;
        }

        /// <summary>
        /// XPS counterpart of BuildCommercialInvoicePDF, with the same row sizing, page split,
        /// element reset and order of bottom regions. Each page's canvas is also scaled by
        /// ScaleDocumentXPS before it is added. Like the PDF version, it requires the named
        /// regions, header and footer to exist.
        /// </summary>
        private object BuildCommercialInvoiceXPS(ConsignmentDocument con, PrintTemplate template, PrintItem request)
        {
            string base64image = string.Empty;
            double documentHeight = template.Dimensions.Height * 4; //pixels
            double documentWidth = template.Dimensions.Width * 4; //pixels
            System.Drawing.Size paperSize = GetPaperSize(request.DocumentType);

            documentHeight = paperSize.Height;
            documentWidth = paperSize.Width;

            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new Size(documentWidth, documentHeight);

            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionInvoiceTotals = template.Regions.Find(r => r.Name == "InvoiceTotals");
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionAcknowledgement = template.Regions.Find(r => r.Name == "AcknowledgementRegion");
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionSignature = template.Regions.Find(r => r.Name == "SignatureRegion");
            PELVAVIO.Shipping.BusinessObjects.Print.Template.HeaderFooter footer = template.Footer;

            int totalHeightOfInvoiceTotalRegionAcknowledgementRegionSignatureRegionAndFooter = Convert.ToInt32(regionInvoiceTotals.Height + regionAcknowledgement.Height + regionSignature.Height + footer.Height);

            PELVAVIO.Shipping.BusinessObjects.Print.Template.Region regionArticles = template.Regions.Find(r => r.RegionType == RegionType.Repetitive);

            int rowHeight = (int)regionArticles.Height + regionArticles.RowSpacing;
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Point startingPositionOfFirstSectionOfArticleLists = regionInvoiceTotals.StartingPosition;

            double heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature = (template.Dimensions.Height - template.Header.Height) - totalHeightOfInvoiceTotalRegionAcknowledgementRegionSignatureRegionAndFooter;

            double heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature = (template.Dimensions.Height - template.Header.Height) - footer.Height;

            int heightOfRowsOnSubsequentPages = con.Packages.Count * rowHeight;

            int numberOfRowsOnPageWithTotalAckSignature = Convert.ToInt32(heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature / rowHeight);

            int numberOfRowsOnPageWithoutTotalAckSignature = Convert.ToInt32(heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature / rowHeight);

            string shipmentType = "Invoice";
            PrintItemExtendedField fieldHeading = request.ExtendedFields.Find(e => e.Key == "Heading");
            if (fieldHeading == null)
            {
                request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "Heading", Value = shipmentType });
            }
            else
            {
                shipmentType = fieldHeading.Value;
            }

            //adjust the label "Commercial INVOICE", "Commercial ORDER", "PRO FORMA INVOICE"
            var lable = template.Header.Elements.Find(e => e.Name == "litPELVAVIO");

            if (lable != null)
            {
                var fontRatio = FontSize2Pixels(24);
                int widthOfString = shipmentType.Length * fontRatio / 2;
                int startingXForString = lable.Rectangle.Width / 2 - widthOfString;

                var labelstartingXPositon = lable.Rectangle.StartingPositionX + startingXForString;
                lable.StartingPositionX = labelstartingXPositon;
            }

            List<TemplateElement> newElements = regionArticles.Elements;
            int startingPositionY = 0;

            //Consolidate CommercialInvoiceArticleLineItems into a list. Consolidate by line.
            List<CommercialInvoiceArticleLineItem> articleLineItems = ConsolidateCommercialInvoiceArticles(con.Packages);
            int totalPages = GetCommercialInvoiceNumberOfPages(ref articleLineItems, rowHeight, heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature, heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature);

            for (int currentPageNumberThatWeAreProcessing = 1; currentPageNumberThatWeAreProcessing <= totalPages; currentPageNumberThatWeAreProcessing++)
            {
                // Placeholders only. StartNewPageAndAddTopPortionOfCommercialInvoiceXPS replaces
                // page and canvas through ref with fresh ones that already hold the header.
                FixedPage page = new FixedPage();
                Canvas canvas = new Canvas();
                PageContent pgContent = new PageContent();

                //start new page, add the top portion
                StartNewPageAndAddTopPortionOfCommercialInvoiceXPS(ref doc, ref page, ref canvas, template, request, con);

                double heightLeftOnPageForIteration = heightLeftOnAPageWithoutInvoiceTotalAcknowledgementOrSignature;
                if (currentPageNumberThatWeAreProcessing == totalPages)
                {
                    heightLeftOnPageForIteration = heightLeftOnFirstPageForInvoiceTotalAcknowledgementAndSignature;
                }

                List<CommercialInvoiceArticleLineItem> subsequentArticlesForPage = GetArticleLineItemsForPage(ref articleLineItems, rowHeight, heightLeftOnPageForIteration);

                //Iterate number of line items for page.

                #region Iterate number of Iterations per page
                foreach (var tempArticlelineItem in subsequentArticlesForPage)
                {
                    // Same reset as the PDF invoice. On the first row of every later page, or when
                    // row space runs out, row elements move back to 30 units below the articles
                    // region and keep their spacing.
                    if (startingPositionY >= heightLeftOnPageForIteration || (currentPageNumberThatWeAreProcessing > 1 && object.ReferenceEquals(tempArticlelineItem, subsequentArticlesForPage[0])))
                    {
                        startingPositionY = 0;
                        int lowestStartingPositionY = newElements.ToArray().Select(y => y.StartingPositionY).Min();
                        foreach (var singleArticleElement in newElements)
                        {
                            int yStartDifferenceFromLowestStartingPosition = (singleArticleElement.StartingPositionY - lowestStartingPositionY);
                            if (yStartDifferenceFromLowestStartingPosition == 0)
                            {
                                singleArticleElement.StartingPositionY = regionArticles.StartingPosition.Y + 30;
                            }
                            else
                            {
                                singleArticleElement.StartingPositionY = regionArticles.StartingPosition.Y + 30 + yStartDifferenceFromLowestStartingPosition;
                            }

                            if (singleArticleElement.EndingPositionYSpecified)
                            {
                                if (yStartDifferenceFromLowestStartingPosition == 0)
                                {
                                    singleArticleElement.EndingPositionY = regionArticles.StartingPosition.Y + 30 + (singleArticleElement.EndingPositionY - lowestStartingPositionY);
                                }
                                else
                                {
                                    singleArticleElement.EndingPositionY = regionArticles.StartingPosition.Y + 30 + (singleArticleElement.EndingPositionY - lowestStartingPositionY);
                                }
                            }
                        }
                    }

                    //Draw Elements.
                    DrawElementsXPS(newElements, request, ref canvas, new List<object>() { tempArticlelineItem }, template);
                    startingPositionY += tempArticlelineItem.ModifiedRowHeight; //moving down the page as we print more

                    //Move all elements down by the height of the row just drawn.
                    foreach (var singleArticleElement in newElements)
                    {
                        singleArticleElement.StartingPositionY = singleArticleElement.StartingPositionY + tempArticlelineItem.ModifiedRowHeight;
                        if (singleArticleElement.EndingPositionYSpecified)
                        {
                            singleArticleElement.EndingPositionY = singleArticleElement.EndingPositionY + tempArticlelineItem.ModifiedRowHeight;
                        }
                    }
                }
                #endregion

                //Page number
                var pageNumberExtendedField = request.ExtendedFields.Find(e => e.Key == "PageNumber");
                if (pageNumberExtendedField != null)
                {
                    pageNumberExtendedField.Value = string.Format("Page {0} of {1}", currentPageNumberThatWeAreProcessing.ToString(), totalPages.ToString());
                }
                else
                {
                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "PageNumber", Value = string.Format("Page {0} of {1}", currentPageNumberThatWeAreProcessing.ToString(), totalPages.ToString()) });
                }
                // The footer is drawn on this page's canvas after the rows, reading the PageNumber
                // value just set.
                DrawElementsXPS(template.Footer.Elements, request, ref canvas, new List<object>() { con }, template);

                //now write the bottom parts if it's the last page
                if (currentPageNumberThatWeAreProcessing == totalPages)
                {
                    // Billable weight item
                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalWeightValue", Value = con.TotalWeightInKg.Text });

                    //write ackowledgement
                    request.ExtendedFields.AddRange(GetCommercialInvoiceAcknowledgementString(request.ExtendedFields));
                    DrawElementsXPS(regionInvoiceTotals.Elements, request, ref canvas, new List<object>() { con }, template);
                    DrawElementsXPS(regionAcknowledgement.Elements, request, ref canvas, new List<object>() { con }, template);
                    DrawElementsXPS(regionSignature.Elements, request, ref canvas, new List<object>() { con }, template);
                }

                // Scaling is applied after all drawing. It only changes how the canvas renders,
                // not the element coordinates.
                canvas.RenderTransform = this.ScaleDocumentXPS(request.DocumentType);
                page.Children.Add(canvas);
                // A new PageContent wraps the finished page. The one created at the top of the
                // loop is not used.
                pgContent = new PageContent();
                ((IAddChild)pgContent).AddChild(page);
                doc.Pages.Add(pgContent);
            }

            base64image = SaveXPSDocument(request, doc);
            return base64image;
        }

        /// <summary>
        /// Takes items from the front of the list while the full template row height still fits in
        /// the remaining space, subtracting each item's own ModifiedRowHeight. For example, 1600 of
        /// space, a row height of 100 and items of 50 each give 31 items, because the check 100
        /// &gt; 100 still lets the 31st in. Returned items are removed from the caller's list. If
        /// nothing fits, an empty list is returned and nothing is removed.
        /// </summary>
        private List<CommercialInvoiceArticleLineItem> GetArticleLineItemsForPage(ref List<CommercialInvoiceArticleLineItem> articleLineItems, int rowHeight, double heightLeftOnPage)
        {
            List<CommercialInvoiceArticleLineItem> returnList = new List<CommercialInvoiceArticleLineItem>();
            foreach (CommercialInvoiceArticleLineItem line in articleLineItems)
            {
                int numberOfLines = line.NumberofInvoiceDescriptionLines;

                if (numberOfLines == 3)
                {
                    line.ModifiedRowHeight = rowHeight;
                }
                else
                {
                    double initialHeightRatio = rowHeight / 4d;
                    line.ModifiedRowHeight = Convert.ToInt32(initialHeightRatio + (numberOfLines * initialHeightRatio)); // each line consumes 1/4 of the original height, plus a 1/4 margin
                }

                // The test uses the template row height, not this item's height. An item taller
                // than a row can therefore still be taken while at least one row of space remains.
                if (rowHeight > heightLeftOnPage)
                {
                    break;
                }

                returnList.Add(line);
                heightLeftOnPage = heightLeftOnPage - line.ModifiedRowHeight;
            }

            if (returnList.Count > 0)
            {
                foreach (CommercialInvoiceArticleLineItem returnLine in returnList)
                {
                    articleLineItems.Remove(returnLine);
                }
            }
            return returnList;
        }

        /// <summary>
        /// Creates the page at the paginator's page size and a canvas of the same size, then draws
        /// the header on the canvas. Both replace the caller's variables through ref.
        /// </summary>
        private void StartNewPageAndAddTopPortionOfCommercialInvoiceXPS(ref FixedDocument doc, ref FixedPage fixedPage, ref Canvas canvas, PELVAVIO.Shipping.BusinessObjects.Print.Template.PrintTemplate template, PELVAVIO.Shipping.BusinessObjects.Print.PrintItem request, ConsignmentDocument consignmentDocument)
        {
            fixedPage = new FixedPage();
            fixedPage.Width = doc.DocumentPaginator.PageSize.Width;
            fixedPage.Height = doc.DocumentPaginator.PageSize.Height;
            var size = new Size(fixedPage.Width, fixedPage.Height);
            fixedPage.Measure(size);
            fixedPage.Arrange(new Rect(new System.Windows.Point(), size));
            fixedPage.Margin = new Thickness(2, 2, 2, 2);
            fixedPage.UpdateLayout();

            canvas = new Canvas();
            canvas.Width = fixedPage.Width;
            canvas.Height = fixedPage.Height;

            DrawElementsXPS(template.Header.Elements, request, ref canvas, new List<object>() { consignmentDocument }, template);
        }

        /// <summary>
        /// XPS counterpart of BuildManifestPDF, with the same grid, page count and totals logic.
        /// Page size comes from the assigned printer's paper. For landscape templates it comes
        /// instead from the template dimensions times 4, swapped. Each canvas is scaled, and
        /// landscape canvases are also rotated by 270 degrees.
        /// </summary>
        private object BuildManifestXPS(ConsignmentBatch batch, PELVAVIO.Shipping.BusinessObjects.Print.Template.PrintTemplate template, PrintItem request)
        {
            string base64string = string.Empty;

            double height = template.Dimensions.Height * 4; //pixels
            double width = template.Dimensions.Width * 4; //pixels
            System.Drawing.Size paperSize = GetPaperSize(request.DocumentType);

            height = paperSize.Height;
            width = paperSize.Width;

            // Landscape swaps template width and height into the page size, replacing the
            // printer's paper size.
            if (template.PageOrientationSpecified && template.PageOrientation == PageOrientationType.Landscape)
            {
                height = template.Dimensions.Width * 4;
                width = template.Dimensions.Height * 4;
            }

            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new System.Windows.Size(width, height);

            #region Page count setup

            int totalPages = 1; //By default the total page count will be 1, as the print xml does not contain the right no. of pages.

            //Calculate no. of Iterations per row & total no. of rows per page.
            int numberOfIterationsPerPage = 1; //No. of Iterations per page
            int count = batch.Consignment.Count();
            int countCopy = 0;
            int remainingHeight = 0;
            int numberOfIterationsPerRow = 0;
            int numberOfRowsPerPage = 0;

            CalculateTotalPagesManifest(batch, template, ref totalPages, ref numberOfIterationsPerPage, ref remainingHeight,
                ref numberOfIterationsPerRow, ref numberOfRowsPerPage);

            //Add Page Numbers to the PrintItem(request).
            double totalWeight = 0.0;
            double totalPackageCount = 0.0;

            #endregion

            #region Code For Page number Retrieval

            string CurrentTime = DateTime.Now.ToString("HH:mm");

            request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "PrintTime", Value = CurrentTime });
            request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalPages", Value = totalPages.ToString() });
            request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalConsignmentCount", Value = count.ToString() });

            #endregion

            for (int i = 1; i <= totalPages; i++)
            {
                #region Code For Page Number Retrieval

                if (request.ExtendedFields.Find(k => k.Key == "CurrentPage") != null)
                {
                    request.ExtendedFields.RemoveAll(k => k.Key == "CurrentPage");
                }

                request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "CurrentPage", Value = i.ToString() });

                #endregion

                FixedPage page = new FixedPage();
                page.Width = doc.DocumentPaginator.PageSize.Width;
                page.Height = doc.DocumentPaginator.PageSize.Height;
                var size = new System.Windows.Size(page.Width, page.Height);
                page.Measure(size);
                page.Arrange(new Rect(new System.Windows.Point(), size));
                page.Margin = new Thickness(2, 2, 2, 2);
                page.UpdateLayout();

                Canvas canvas = new Canvas();
                canvas.Width = page.Width;
                canvas.Height = page.Height;

                int startingPositionY = 0;
                if (template.Header != null && template.Header.Elements != null && template.Header.Elements.Count > 0)
                {
                    List<TemplateElement> newElements = new List<TemplateElement>();
                    newElements.AddRange(template.Header.Elements);
                    DrawElementsXPS(newElements, request, ref canvas, new List<object>() { batch.Consignment[0] }, template);
                    // Rows start below the header, as in the PDF manifest.
                    startingPositionY = Convert.ToInt32(template.Header.Height);
                }

                if (template.Footer != null && template.Footer.Elements != null && template.Footer.Elements.Count > 0)
                {
                    List<TemplateElement> newElements = new List<TemplateElement>();
                    newElements.AddRange(template.Footer.Elements);
                    DrawElementsXPS(newElements, request, ref canvas, new List<object>() { batch.Consignment[0] }, template);
                }

                if (template.RegionsSpecified && template.Regions.Count > 0)
                {
                    Region regionBody = template.Regions.Find(k => k.RegionType == RegionType.Repetitive);
                    if (regionBody != null && regionBody.Elements != null && regionBody.Elements.Count > 0)
                    {
                        #region BODY- Initial Setup

                        // Same short-page grid adjustment as the PDF manifest, including setting
                        // everything to zero once all consignments are drawn.
                        if (numberOfIterationsPerPage > count)
                        {
                            numberOfIterationsPerPage = count;
                            numberOfRowsPerPage = numberOfIterationsPerPage / numberOfIterationsPerRow;

                            //Calculate remainder to check if for the last iteration, we need an extra row.
                            int remainder = numberOfIterationsPerPage % numberOfIterationsPerRow;
                            if (remainder > 0)
                            {
                                numberOfRowsPerPage = numberOfRowsPerPage + 1;
                            }
                        }
                        else if ((count - countCopy) < numberOfIterationsPerPage)
                        {
                            numberOfIterationsPerPage = count - countCopy;
                            numberOfRowsPerPage = numberOfIterationsPerPage / numberOfIterationsPerRow;

                            //Calculate remainder to check if for the last iteration, we need an extra row.
                            int remainder = numberOfIterationsPerPage % numberOfIterationsPerRow;
                            if (remainder > 0)
                            {
                                numberOfRowsPerPage = numberOfRowsPerPage + 1;
                            }
                        }
                        else if (countCopy >= count)
                        {
                            numberOfIterationsPerPage = 0;
                            numberOfRowsPerPage = 0;
                            numberOfIterationsPerRow = 0;
                        }

                        #endregion

                        List<TemplateElement> elements = regionBody.Elements;
                        // Same arithmetic as the PDF manifest: the X offset below reduces to
                        // region width times column.
                        int pageWidth = Convert.ToInt32(template.Dimensions.Width * 8);

                        #region Iterate number of Iterations per page

                        for (int j = 0; j < numberOfRowsPerPage; j++) //Rows
                        {
                            if (j > 0)
                            {
                                startingPositionY = startingPositionY + Convert.ToInt32(regionBody.Height);
                            }

                            for (int k = 0; k < numberOfIterationsPerRow; k++) //Columns
                            {
                                if (countCopy < count)
                                {
                                    int startingPositionX = pageWidth - (pageWidth - (Convert.ToInt32(regionBody.Width) * k));
                                    ModifyRegionElementsStartingPoint(ref elements, startingPositionX, startingPositionY, true);

                                    #region Step 3a- Calculate TotalWeight & TotalPackageCount.
                                    totalPackageCount = totalPackageCount + Convert.ToDouble(batch.Consignment[countCopy].TotalItems);
                                    if (batch.Consignment[countCopy].TotalWeightInKg != null)
                                        totalWeight = totalWeight + Convert.ToDouble(batch.Consignment[countCopy].TotalWeightInKg.Text);
                                    #endregion

                                    #region Step 3b- Draw Elements.
                                    DrawElementsXPS(elements, request, ref canvas, new List<object>() { batch.Consignment[countCopy] }, template);
                                    #endregion

                                    ModifyRegionElementsStartingPoint(ref elements, startingPositionX, startingPositionY, false);

                                    countCopy = countCopy + 1;
                                }
                            }
                        }
                        #endregion
                    }

                    //The following code checks if it is the last consignment in the file. If yes, we check if the footer region fits in the same page or not.
                    //If it is greater than remaining height, we move the footer to the next page.
                    if (countCopy >= count)
                    {
                        try
                        {
                            Region regionFooter = template.Regions.Find(k => k.RegionType == RegionType.Totals);
                            if (regionFooter != null)
                            {
                                if (regionFooter.Elements != null && regionFooter.Elements.Count > 0 && regionFooter.Height > 0 && regionFooter.Height <= remainingHeight)
                                {
                                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalWeight", Value = totalWeight.ToString("0.000") });
                                    request.ExtendedFields.Add(new PrintItemExtendedField() { Key = "TotalPackageCount", Value = totalPackageCount.ToString() });

                                    List<TemplateElement> footerElements = regionFooter.Elements;
                                    // Same placement as the PDF manifest: directly above the page
                                    // footer, in template coordinates.
                                    startingPositionY = Convert.ToInt32((template.Dimensions.Height * 8) - template.Footer.Height - regionFooter.Height);
                                    ModifyRegionElementsStartingPoint(ref footerElements, 0, startingPositionY, true);
                                    DrawElementsXPS(footerElements, request, ref canvas, new List<object>() { batch.Consignment[0] }, template);
                                }
                                else
                                {
                                    // Moves the totals to the next page by making that page's
                                    // height test pass with equality.
                                    remainingHeight = Convert.ToInt32(regionFooter.Height);
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }

                // Scale comes first in the group and rotation second. For landscape pages, the
                // rotation pivot is the paper centre with its X multiplied by 1.35.
                TransformGroup transformGroup = new TransformGroup();
                transformGroup.Children = new TransformCollection { this.ScaleDocumentXPS(request.DocumentType) };
                if (template.PageOrientationSpecified && template.PageOrientation == PageOrientationType.Landscape)
                {
                    PELVAVIO.Shipping.BusinessObjects.Print.Template.Point pt = GetTransformCenter(request.DocumentType);
                    RotateTransform rotateTransform = new RotateTransform(270, pt.X * 1.35, pt.Y);
                    transformGroup.Children.Add(rotateTransform);
                }
                canvas.RenderTransform = transformGroup;
                page.Children.Add(canvas);
                PageContent pgContent = new PageContent();
                ((IAddChild)pgContent).AddChild(page);
                doc.Pages.Add(pgContent);
            }

            base64string = SaveXPSDocument(request, doc);

            return base64string;
        }

        /// <summary>
        /// Half the paper size, using integer division. For example, 816 by 1056 gives 408, 528,
        /// and a 0 by 0 paper gives the origin.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.Print.Template.Point GetTransformCenter(PELVAVIO.Shipping.BusinessObjects.Print.DocumentType docType)
        {
            PELVAVIO.Shipping.BusinessObjects.Print.Template.Point point = new PELVAVIO.Shipping.BusinessObjects.Print.Template.Point() { X = 0, Y = 0 };

            System.Drawing.Size paperSize = GetPaperSize(docType);
            System.Drawing.Size printableSize = GetPrintableSize(paperSize);

            point.X = paperSize.Width / 2;
            point.Y = paperSize.Height / 2;
            return point;
        }

        /// <summary>
        /// Scales the canvas about the paper centre by the larger of the two printable-to-paper
        /// ratios, for height and for width. For example, printable 720 by 960 on paper 816 by 1056
        /// gives ratios of 0.882 and 0.909, so 0.909 is used.
        /// </summary>
        private ScaleTransform ScaleDocumentXPS(PELVAVIO.Shipping.BusinessObjects.Print.DocumentType docType)
        {
            ScaleTransform scale = new ScaleTransform();
            double scaleFactor = 1;

            PELVAVIO.Shipping.BusinessObjects.Print.Template.Point point = GetTransformCenter(docType);
            System.Drawing.Size paperSize = GetPaperSize(docType);
            System.Drawing.Size printableSize = GetPrintableSize(paperSize);
            scaleFactor = (double)printableSize.Height / (double)paperSize.Height;
            if (scaleFactor < ((double)printableSize.Width / (double)paperSize.Width))
            {
                scaleFactor = (double)printableSize.Width / (double)paperSize.Width;
            }

            scale = new ScaleTransform(scaleFactor, scaleFactor, point.X, point.Y);
            return scale;
        }

        private System.Drawing.Size GetPrintableSize(System.Drawing.Size paperSize)
        {
            System.Drawing.Size printableArea = new System.Drawing.Size();
            // Each side of the margins object is multiplied by 0.96, rounded, and subtracted from
            // the paper size.
            Margins margins = new Margins(EdgeType.All, Convert.ToInt32(50));
            printableArea.Height = paperSize.Height - (Convert.ToInt32(margins.Bottom * 0.96) + Convert.ToInt32(margins.Top * 0.96));
            printableArea.Width = paperSize.Width - (Convert.ToInt32(margins.Left * 0.96) + Convert.ToInt32(margins.Right * 0.96));
            return printableArea;
        }

        private System.Drawing.Size GetPaperSize(PELVAVIO.Shipping.BusinessObjects.Print.DocumentType docType)
        {
            System.Drawing.Size paperSize = new System.Drawing.Size();

            // IPrinters is resolved from the container on every call. Unlike TryResolve, a failed
            // resolution here throws.
            PELVAVIO.Shipping.BusinessObjects.Printer printer = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();

            if (printer != null) {
                PELVAVIO.Shipping.BusinessObjects.ReportPrinters reportPrinter = DetermineReportPrinter(printer, docType);

                if (reportPrinter != null) {
                    System.Printing.PrintQueue printQueue = reportPrinter.SystemPrintQueue;

                    // PageMediaSize is read from the queue's current print ticket in WPF units of
                    // 1/96 inch. Value throws when the ticket leaves a dimension unset.
                    PageMediaSize pageMediaSize = printQueue.CurrentJobSettings.CurrentPrintTicket.PageMediaSize;
    
                    // The int cast drops fractions, so 816.5 becomes 816.
                    paperSize.Height = (int)pageMediaSize.Height.Value;
                    paperSize.Width = (int)pageMediaSize.Width.Value;
                }
            }
            
            return paperSize;
        }

        /// <summary>
        /// Maps a document type to the printer slot configured for it. Types without a case return
        /// null, which GetPaperSize turns into a 0 by 0 paper.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.ReportPrinters DetermineReportPrinter(PELVAVIO.Shipping.BusinessObjects.Printer printers, PELVAVIO.Shipping.BusinessObjects.Print.DocumentType documentType)
        {
            PELVAVIO.Shipping.BusinessObjects.ReportPrinters reportPrinter = null;

            switch (documentType)
            {
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL:
                    reportPrinter = printers.RalriNiaLabelPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE:
                    reportPrinter = printers.ConsignmentNotePrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKLABEL:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.INVOICE:
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CCI:
                    reportPrinter = printers.CommercialInvoicePrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.DETAILEDMANIFEST:
                    reportPrinter = printers.DetailedManifestPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST:
                    reportPrinter = printers.PDFManifestPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.SUMMARYMANIFEST:
                    reportPrinter = printers.SummaryManifestPrinter;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.ACSDRYICE:
                    reportPrinter = printers.ACSPrinter;
                    break;
            }
            return reportPrinter;
        }

        /// <summary>
        /// Writes the fixed document to FilePath combined with FileBaseName, deleting any file
        /// already there, and returns the file's contents as base64. The file stays on disk
        /// afterwards.
        /// </summary>
        private string SaveXPSDocument(PrintItem request, FixedDocument doc)
        {
            string base64string;
            string completePath = Path.Combine(request.FilePath, request.FileBaseName);
            if (File.Exists(completePath))
            {
                File.Delete(completePath);
            }

            using (XpsDocument xpsDocument = new XpsDocument(completePath, FileAccess.ReadWrite))
            {
                System.Windows.Xps.XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                writer.Write(doc);
                // Closing inside the using block completes the package on disk before the base64
                // read below, so the encoded bytes are the finished document.
                xpsDocument.Close();
            }
            base64string = _Utilities.GetBase64Encode(completePath);
            return base64string;
        }

        /// <summary>
        /// XPS counterpart of DrawElements, with the same type dispatch and the same single level
        /// of region expansion.
        /// </summary>
        private void DrawElementsXPS(List<TemplateElement> elements, PrintItem request, ref Canvas canvas, List<object> objectsToReflect, PrintTemplate template = null)
        {
            if (elements != null && elements.Count > 0)
            {
                foreach (TemplateElement e in elements)
                {
                    switch (e.ElementType)
                    {
                        case ElementType.Line:
                            DrawXPSLine(ref canvas, e);
                            break;
                        case ElementType.Rectangle:
                            DrawXPSRectangle(ref canvas, e);
                            break;
                        case ElementType.Ellipse:
                            DrawXPSEllipse(ref canvas, e);
                            break;
                        case ElementType.Polygon:
                            DrawXPSPolygon(ref canvas, e);
                            break;
                        case ElementType.Barcode_128C:
                        case ElementType.Barcode_39:
                        case ElementType.Barcode_PDF417:
                            DrawXPSBarcodeImage(ref canvas, objectsToReflect, e, request);
                            break;
                        case ElementType.Text:
                            DrawXPSString(ref canvas, objectsToReflect, e, request.ExtendedFields);
                            break;
                        case ElementType.Combined:
                            HandleCombinedElementXPS(ref canvas, objectsToReflect, e, request.ExtendedFields);
                            break;
                        case ElementType.Region:
                            if (template != null)
                            {
                                DrawXPSRegion(ref canvas, objectsToReflect, e, request, template);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same shift, draw and shift-back sequence as DrawPDFRegion, applied to the canvas.
        /// </summary>
        private void DrawXPSRegion(ref Canvas canvas, List<object> objectsToReflect, TemplateElement e, PrintItem request, PrintTemplate template)
        {
            if (!string.IsNullOrWhiteSpace(e.RegionName) && template.RegionsSpecified && template.Regions != null && template.Regions.Count > 0)
            {
                Region region = template.Regions.FirstOrDefault(k => k.Name == e.RegionName);
                if (region != null && region.Elements != null && region.Elements.Count > 0)
                {
                    List<TemplateElement> elements = region.Elements;
                    ModifyRegionElementsStartingPoint(ref elements, e.StartingPositionX, e.StartingPositionY, true);
                    DrawElementsXPS(elements, request, ref canvas, objectsToReflect);
                    ModifyRegionElementsStartingPoint(ref elements, e.StartingPositionX, e.StartingPositionY, false);
                }
            }
        }

        /// <summary>
        /// Unlike the PDF version, both width and height must be specified. Code 128 passes true as
        /// its third argument only for LAROSELABEL. Code 39 gets the template width only for
        /// connotes and detailed manifests, and size 0 otherwise. PDF417 gets the template size
        /// divided by 2.15, except for PDFMANIFEST, where it gets 0.
        /// </summary>
        private void DrawXPSBarcodeImage(ref Canvas canvas, List<object> objectsToReflect, TemplateElement e, PrintItem request)
        {
            if (e != null && e.Values != null && e.Values.Count > 0 && !string.IsNullOrWhiteSpace(e.Values[0].Value) &&
                e.HeightSpecified && e.WidthSpecified)
            {
                string barcodeValue = string.Empty;
                GetValue(objectsToReflect, request.ExtendedFields, ref barcodeValue, e.Values[0]);

                if (!string.IsNullOrWhiteSpace(barcodeValue))
                {
                    bool imageIsPDF417 = false;
                    byte[] bytes = null;
                    int height = 0;
                    int width = 0;

                    switch (e.ElementType)
                    {
                        case ElementType.Barcode_128C:
                            if (request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL)
                            {
                                bytes = _Utilities.GenerateBarCodeZXingCode128(barcodeValue, true, true);
                            }
                            else
                            {
                                bytes = _Utilities.GenerateBarCodeZXingCode128(barcodeValue, true, false);
                            }
                            break;
                        case ElementType.Barcode_39:
                            #region Code 39 barcode generation

                            if (request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL)
                            {
                                bytes = _Utilities.GenerateBarCodeZXingCode39(barcodeValue, true, true, 0, 0);
                            }
                            else if (((request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.CONNOTE || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.DETAILEDMANIFEST) && request.DocumentFormatType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.XPS))
                            {
                                width = e.Width;
                                bytes = _Utilities.GenerateBarCodeZXingCode39(barcodeValue, true, true, width, height);
                            }
                            else
                            {
                                bytes = _Utilities.GenerateBarCodeZXingCode39(barcodeValue, true, false, 0, 0);
                            }

                            #endregion
                            break;
                        case ElementType.Barcode_PDF417:
                            #region PDF417 barcode generation

                            barcodeValue = barcodeValue + Environment.NewLine;

                            bool isDangerousGoods = false;
                            if (request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.RETURNCONNOTE || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.LAROSELABEL || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.MEDPAKCONNOTE
                                || request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST)
                            {
                                isDangerousGoods = true;
                            }
                            if (e.WidthSpecified && e.HeightSpecified)
                            {
                                height = Convert.ToInt32(e.Height / XPSConversionRatio);
                                width = Convert.ToInt32(e.Width / XPSConversionRatio);

                                if (request.DocumentType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentType.PDFMANIFEST && request.DocumentFormatType == PELVAVIO.Shipping.BusinessObjects.Print.DocumentFormatType.XPS)
                                {
                                    height = 0;
                                    width = 0;
                                }
                            }


                            imageIsPDF417 = true;
                            bytes = _Utilities.GenerateBarCodeZXingPdf417(barcodeValue, isDangerousGoods, width, height);

                            #endregion
                            break;
                    }

                    // Example: X 430, Y 645 and a width and height of 215 give left 200, top 200
                    // and a 100 by 100 box. A 90 or 270 degree rotation then moves it to left 250,
                    // top 150, because ApplyRotation turns the panel about its top-left corner.
                    int startY = e.StartingPositionY - e.Height;
                    double conversionWidth = (double)e.Width / XPSConversionRatio;
                    double conversionHeight = (double)e.Height / XPSConversionRatio;
                    double top = (double)startY / XPSConversionRatio;
                    double left = (double)e.StartingPositionX / XPSConversionRatio;

                    RotationType rotate = RotationType.ZeroDegrees;

                    if (e.RotationTypeSpecified)
                    {
                        rotate = e.RotationType;
                        if (rotate == RotationType.NinetyDegrees || rotate == RotationType.TwoHundredSeventyDegrees)
                        {
                            left = left + (conversionWidth / 2);
                            top = top - (conversionHeight / 2);
                        }
                    }

                    DrawXPSImage(ref canvas, bytes, left, top, conversionWidth, conversionHeight, rotate, imageIsPDF417);

                }
            }
        }

        private void HandleCombinedElementXPS(ref Canvas canvas, List<object> objectsToReflect, TemplateElement e,  List<PrintItemExtendedField> extendedFields)
        {
            if (e != null && e.Rectangle != null && e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(objectsToReflect, e, extendedFields, ref value, ref isHighlighted);

                if (!string.IsNullOrWhiteSpace(value))
                {
                    if ((isHighlighted) || (e.PrintReversedSpecified && e.PrintReversed))
                    {
                        if (e.Rectangle.WidthSpecified && e.Rectangle.HeightSpecified)
                            XPSDrawRectangle(ref canvas, e.Rectangle.StartingPositionX, e.Rectangle.StartingPositionY, e.Rectangle.Width, e.Rectangle.Height);
                        XPSDrawString(ref canvas, e, value, isHighlighted);
                    }
                    else
                    {
                        XPSDrawString(ref canvas, e, value, isHighlighted);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike DrawPDFString, no MaxLength cut is applied, and a blank value still creates an
        /// empty text block.
        /// </summary>
        private void DrawXPSString(ref Canvas canvas, List<object> objectsToReflect, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.NONE)
            {
                string value = string.Empty;
                bool isHighlighted = false;
                BuildStringValue(objectsToReflect, e, extendedFields, ref value, ref isHighlighted);
                XPSDrawString(ref canvas, e, value, isHighlighted);
            }
        }

        /// <summary>
        /// Font size is converted to WPF units, so 9 becomes 12. The text's top sits one font size
        /// above template Y, so Y 430 gives 200 - 12 = 188. Only a style part matching BOLD, ITALIC
        /// or UNDERLINE, in any case, changes the look. Reversed or highlighted text is white on a
        /// transparent background, so any black box behind it must be drawn first.
        /// </summary>
        private void XPSDrawString(ref Canvas canvas, TemplateElement e, string value, bool isHighlighted)
        {
            string fontSelected = e.Font.ToString().Split('_')[0];
            double fontSize = Convert.ToDouble(e.Font.ToString().Split('_')[1]) / 72 * xpsDPI;
            string fontType = e.Font.ToString().Split('_')[2];

            double top = (double)e.StartingPositionY / XPSConversionRatio - fontSize;
            double left = (double)e.StartingPositionX / XPSConversionRatio;

            System.Windows.FontStyle fontStyle = System.Windows.FontStyles.Normal;
            System.Windows.FontWeight fontWeight = System.Windows.FontWeights.Normal;
            if (fontType.ToUpper() == "BOLD")
            {
                fontWeight = System.Windows.FontWeights.Bold;
            }
            if (fontType.ToUpper() == "ITALIC")
            {
                fontStyle = System.Windows.FontStyles.Italic;
            }

            SolidColorBrush strokeColor = System.Windows.Media.Brushes.Black;
            SolidColorBrush backgroundColor = System.Windows.Media.Brushes.Transparent;
            if ((e.PrintReversedSpecified && e.PrintReversed) || (isHighlighted))
            {
                strokeColor = System.Windows.Media.Brushes.White;
            }

            TextBlock font = new TextBlock();
            font.FontFamily = new System.Windows.Media.FontFamily(fontSelected);
            font.FontStyle = fontStyle;
            font.FontWeight = fontWeight;
            font.Foreground = strokeColor;
            font.FontSize = fontSize;

            font.Text = value;

            // Underline is added as a text decoration, while bold and italic are set through
            // weight and style above. Each test compares the whole style part, so at most one of
            // the three applies.
            if (fontType.ToUpper() == "UNDERLINE")
            {
                font.TextDecorations.Add(System.Windows.TextDecorations.Underline);
            }

            DockPanel dockpanel = new DockPanel();
            dockpanel.Children.Add(font);
            DockPanel.SetDock(font, Dock.Top);
            dockpanel.Background = backgroundColor;
            canvas.Children.Add(dockpanel);
            Canvas.SetLeft(dockpanel, left);
            Canvas.SetTop(dockpanel, top);

            if (e.RotationTypeSpecified && e.RotationType != RotationType.ZeroDegrees)
            {
                ApplyRotation(e.RotationType, dockpanel);
            }
        }

        /// <summary>
        /// The line is drawn inside a panel placed at its start point, with its end given relative
        /// to that point. For example, a line from X 0 to X 430 comes out 200 long.
        /// </summary>
        private void DrawXPSLine(ref Canvas canvas, TemplateElement e)
        {
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified)
            {
                double conversionWidth = (double)e.Width / XPSConversionRatio;
                double conversionEndingY = (double)((e.EndingPositionY - e.StartingPositionY)) / XPSConversionRatio;
                double conversionEndingX = (double)(e.EndingPositionX - e.StartingPositionX) / XPSConversionRatio;
                double top = (double)e.StartingPositionY / XPSConversionRatio;
                double left = (double)e.StartingPositionX / XPSConversionRatio;

                System.Windows.Shapes.Line l = new System.Windows.Shapes.Line();
                l.X1 = 0;
                l.Y1 = 0;
                l.StrokeThickness = conversionWidth;
                l.X2 = conversionEndingX;
                l.Y2 = conversionEndingY;
                l.Stroke = System.Windows.Media.Brushes.Black;

                DockPanel dockpanel = new DockPanel();
                dockpanel.Children.Add(l);
                DockPanel.SetDock(l, Dock.Top);
                canvas.Children.Add(dockpanel);
                Canvas.SetLeft(dockpanel, left);
                Canvas.SetTop(dockpanel, top);
            }
        }

        private void DrawXPSRectangle(ref Canvas canvas, TemplateElement e)
        {
            if (e.WidthSpecified && e.HeightSpecified)
            {
                XPSDrawRectangle(ref canvas, e.StartingPositionX, e.StartingPositionY, e.Width, e.Height);
            }
        }

        /// <summary>
        /// Filled and stroked black, with the given Y as the bottom edge, as in the PDF version.
        /// </summary>
        private void XPSDrawRectangle(ref Canvas canvas, int startX, int startY, int width, int height)
        {
            int tempY = startY - height;

            System.Windows.Shapes.Rectangle r = new System.Windows.Shapes.Rectangle();
            r.Width = (double)width / XPSConversionRatio;
            r.Height = (double)height / XPSConversionRatio;
            r.Fill = System.Windows.Media.Brushes.Black;
            r.Stroke = System.Windows.Media.Brushes.Black;

            DockPanel dockpanel = new DockPanel();
            dockpanel.Children.Add(r);
            DockPanel.SetDock(r, Dock.Top);
            
            canvas.Children.Add(dockpanel);
            Canvas.SetLeft(dockpanel, (double)startX / XPSConversionRatio);
            Canvas.SetTop(dockpanel, (double)tempY / XPSConversionRatio);
        }

        private void DrawXPSPolygon(ref Canvas canvas, TemplateElement e)
        {
            if (e.Points != null && e.Points.Count > 0)
            {
                // The panel is not positioned, so the scaled points act directly as canvas
                // coordinates.
                System.Windows.Shapes.Polygon p = new System.Windows.Shapes.Polygon();
                p.Points = new System.Windows.Media.PointCollection();
                foreach (PELVAVIO.Shipping.BusinessObjects.Print.Template.Point point in e.Points)
                {
                    p.Points.Add(new System.Windows.Point((double)point.X / XPSConversionRatio, (double)point.Y / XPSConversionRatio));
                }

                p.Fill = System.Windows.Media.Brushes.Black;
                p.Stroke = System.Windows.Media.Brushes.Black;

                DockPanel dockpanel = new DockPanel();
                dockpanel.Children.Add(p);
                DockPanel.SetDock(p, Dock.Top);
                canvas.Children.Add(dockpanel);
            }
        }

        /// <summary>
        /// OnLoad caching makes EndInit read the whole stream, so the stream can be disposed right
        /// after and the bitmap frozen. The image is sized to the converted width and height with
        /// high-quality scaling. Any rotation other than zero is applied to its panel.
        /// </summary>
        private void DrawXPSImage(ref Canvas canvas, byte[] imageBytes, double left, double top, double width, double height, PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType rotate = PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType.ZeroDegrees, bool isPDF417 = false)
        {
            BitmapImage bitmap = new BitmapImage();
            using (System.IO.MemoryStream ms = new MemoryStream(imageBytes))
            {
                ms.Position = 0;
                bitmap.BeginInit();
                bitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = null;
                bitmap.StreamSource = ms;

                //PDF417 barcodes are generated at their final size, so no decode size is set for them
                if (!isPDF417)
                {
                    bitmap.DecodePixelHeight = Convert.ToInt32(height);
                    bitmap.DecodePixelWidth = Convert.ToInt32(width);
                }

                bitmap.EndInit();
                bitmap.Freeze();
            }

            System.Windows.Controls.Image img = new System.Windows.Controls.Image();
            RenderOptions.SetBitmapScalingMode(img, System.Windows.Media.BitmapScalingMode.HighQuality);
            img.Source = bitmap;
            img.Width = width;
            img.Height = height;
            DockPanel dockpanel = new DockPanel();
            dockpanel.Children.Add(img);
            DockPanel.SetDock(img, Dock.Top);
            canvas.Children.Add(dockpanel);
            Canvas.SetLeft(dockpanel, left);
            Canvas.SetTop(dockpanel, top);

            if (rotate != PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType.ZeroDegrees)
            {
                ApplyRotation(rotate, dockpanel);
            }
        }

        private void DrawXPSEllipse(ref Canvas canvas, TemplateElement e)
        {
            if (e.WidthSpecified && e.HeightSpecified)
            {
                double convW = (double)e.Width / XPSConversionRatio;
                double convH = (double)e.Height / XPSConversionRatio;
                double thickness = 4;

                // The top is template Y less the height, plus the stroke thickness of 4. For
                // example, Y 430 and height 215 give 200 - (100 - 4) = 104.
                var tempY = (double)e.StartingPositionY / XPSConversionRatio - (convH - thickness);
                var x = (double)e.StartingPositionX / XPSConversionRatio;

                System.Windows.Shapes.Ellipse ellipse = new System.Windows.Shapes.Ellipse();
                ellipse.Width = convW;
                ellipse.Height = convH;
                ellipse.Stroke = System.Windows.Media.Brushes.Black;
                ellipse.StrokeThickness = thickness;

                DockPanel dockpanel = new DockPanel();
                dockpanel.Children.Add(ellipse);
                DockPanel.SetDock(ellipse, Dock.Top);
                canvas.Children.Add(dockpanel);
                Canvas.SetLeft(dockpanel, x);
                Canvas.SetTop(dockpanel, tempY);
            }
        }

        /// <summary>
        /// Only 90, 180 and 270 degree values rotate; anything else leaves the panel's transform
        /// unchanged. The rotation replaces any existing RenderTransform and turns about the
        /// panel's top-left corner.
        /// </summary>
        private void ApplyRotation(PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType rt, System.Windows.Controls.DockPanel ct)
        {
            int angle = 0;
            switch (rt)
            {
                case PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType.NinetyDegrees:
                    angle = 90;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType.OneHundredEightyDegrees:
                    angle = 180;
                    break;
                case PELVAVIO.Shipping.BusinessObjects.Print.Template.RotationType.TwoHundredSeventyDegrees:
                    angle = 270;
                    break;
                default:
                    angle = 0;
                    break;
            }
            if (angle > 0)
            {
                RotateTransform rotation = new RotateTransform(angle);
                ct.RenderTransform = rotation;
            }
        }

        /// <summary>
        /// Convert pixels to millimeters based on the print resolution
        /// </summary>
        /// <param name="pixels"></param>
        /// <returns></returns>
        private int Pixels2MM(double pixels)
        {
            // Rounded to whole millimetres. At 203 DPI, 1700 gives 212.7, returned as 213.
            return Convert.ToInt32(pixels * 25.4 / DPI);
        }

        private int Points2Pixels(int points)
        {
            // Example: 12 points at 203 DPI give 12 / 72 * 203 = 33.8, returned as 34.
            return Convert.ToInt32(((float)points / 72d) * (float)DPI);
        }

        private int FontSize2Pixels(int fontSize)
        {
            // Uses 96 rather than DPI, so 24 gives 32 and 9 gives 12.
            return Convert.ToInt32(((float)fontSize / 72d) * 96d);
        }

        /// <summary>
        /// Groups words by a running character count, where each word adds its length plus one,
        /// divided by maxlength. For example, aa bb cc with 5 gives aa and bb cc. A null text, or a
        /// maxlength of 0 or less, gives an empty list.
        /// </summary>
        private List<string> SplitText(string text, int maxlength)
        {
            List<string> lines = new List<string>();
            int charCount = 0;
            // Split string by char " "     
            try
            {
                if (text != null && maxlength > 0)
                {
                    // charCount is captured by the key selector and grows as GroupBy walks the
                    // words in order. Keys therefore never decrease, and consecutive words share a
                    // line until the count crosses the next multiple of maxlength.
                    lines = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
               .GroupBy(w => (charCount += w.Length + 1) / maxlength)
               .Select(g => String.Join(" ", g)).ToList();
                }
            }
            catch (Exception) { }

            // If Text is one single string > maxlength ("Amazonebooksonlinestore") then split it        
            if (lines.Count == 1 && lines[0].Length > maxlength)
            {
                // A single word longer than maxlength is cut into whole chunks. Characters after
                // the last full chunk are dropped, so 12 characters with a maxlength of 5 give two
                // chunks of 5.
                lines = Enumerable.Range(0, text.Length / maxlength)
                .Select(k => text.Substring(k * maxlength, maxlength))
                .ToList();
            }
            return lines;
        }

        /// <summary>
        /// Appends each template value in order: variable values from the first reflection object
        /// that yields non-null, extended fields by key, and static text unchanged. Dates are
        /// parsed with the current culture, then as d/M/yyyy, and written in US English; a value
        /// failing both parses throws. Trailing commas and spaces are stripped at the end, so A, B,
        /// , becomes A, B.
        /// </summary>
        private void BuildStringValue(List<object> objectsToReflect, TemplateElement e, List<PrintItemExtendedField> extendedFields, ref string value, ref bool isHighlighted)
        {
            foreach (TemplateTextValue v in e.Values)
            {
                if (v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.VariableText || v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.VariableAtttribute)
                {
                    string temp = string.Empty;
                    object o = null;
                    if (objectsToReflect != null && objectsToReflect.Count > 0)
                    {
                        foreach (object obj in objectsToReflect)
                        {
                            o = GetPropertyFromObject(obj, v);
                            if (o != null)
                            {
                                //For units element
                                switch (o)
                                {
                                    // A UnitsElement contributes its Text rather than the result
                                    // of its ToString.
                                    case UnitsElement v1:
                                        temp += HandleUnitsElement(o, v);
                                        break;
                                    default:
                                        temp += o;
                                        break;
                                }


                                if (v.DateStringFormatSpecified && !string.IsNullOrWhiteSpace(v.DateStringFormat))
                                {
                                    try
                                    {
                                        temp = Convert.ToDateTime(temp).ToString(v.DateStringFormat, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                                    }
                                    catch (Exception)
                                    {
                                        //Valid for Consignment Label where we have "PaymentDateCollection" with format "d/M/yyyy" which is like full date.                    
                                        temp = DateTime.ParseExact(temp, "d/M/yyyy", CultureInfo.InvariantCulture).ToString(v.DateStringFormat, System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                                    }
                                }

                                value += temp;
                                temp = string.Empty;

                                // Stops at the first object that yields a value, so earlier
                                // objects in the list take priority.
                                break;
                            }
                        }
                    }
                }
                else if (v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.ExtendedText)
                {
                    // A missing key adds nothing, and with duplicate keys the first field wins.
                    PrintItemExtendedField f = extendedFields.Find(k => k.Key == v.Value);
                    if (f != null)
                    {
                        value += f.Value;
                    }
                }
                else if (v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.StaticText)
                {
                    value += v.Value;
                }
            }

            // The whole value is trimmed only when it ends with a comma after trimming. Values
            // without trailing commas keep their outer spaces.
            while (value.Trim().EndsWith(","))
            {
                value = value.Trim().TrimEnd(',');
            }
        }

        /// <summary>
        /// Resolves a template path against one object. Name[i].Prop reads item i of a collection
        /// and then its property. A.B reads child A, then B as an element, or as an attribute for
        /// attribute values; if child A is absent, attribute B is read from the object itself.
        /// Name[i] returns the item, a plain name reads the object directly, and only the first two
        /// dot-separated parts are used.
        /// </summary>
        private object GetPropertyFromObject(object obj, TemplateTextValue v)
        {
            object propertyValue = null;

            // The order of tests matters: ]. must be checked before . and [, because an indexed
            // property path contains both.
            if (v.Value.Contains("]."))
            {
                string propertyNameWithIndex = v.Value.Split(Convert.ToChar("["))[0];
                object collection = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, propertyNameWithIndex);

                if (collection != null)
                {
                    string propertyName = v.Value.Split(Convert.ToChar("."))[1];
                    // Index extraction for Packages[2].Weight: removing Packages, [, ]. and Weight
                    // leaves 2.
                    string index = v.Value.Replace(propertyNameWithIndex, "").Replace("[", "").Replace("].", "").Replace(propertyName, "");

                    object itemObject = _Reflection.GetPropertyFromListObjectByIndex(collection, Convert.ToInt32(index), propertyName);

                    if (itemObject != null)
                    {
                        propertyValue = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(itemObject, propertyName);
                    }
                }
            }
            //Drilling down- sub element
            else if (v.Value.Contains("."))
            {
                object itemObject = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, v.Value.Split(Convert.ToChar("."))[0]);
                if (itemObject != null)
                {
                    // For attribute values, the second part is read as an XML attribute name;
                    // otherwise it is read as an element name.
                    if (v.TextType != PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.VariableAtttribute)
                    {
                        propertyValue = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(itemObject, v.Value.Split(Convert.ToChar("."))[1]);
                    }
                    else
                    {
                        propertyValue = _Reflection.GetPropertyFromObjectByXmlAttributeAttributeValue(itemObject, v.Value.Split(Convert.ToChar("."))[1]);
                    }
                }
                else if (itemObject == null && v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.VariableAtttribute)
                {
                    propertyValue = _Reflection.GetPropertyFromObjectByXmlAttributeAttributeValue(obj, v.Value.Split(Convert.ToChar("."))[1]);
                }
            }
            else if (v.Value.Contains("["))
            {
                string propertyNameWithIndex = v.Value.Split(Convert.ToChar("["))[0];
                object collection = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, propertyNameWithIndex);
                if (collection != null)
                {
                    string index = v.Value.Replace(propertyNameWithIndex, "").Replace("[", "").Replace("]", "");
                    propertyValue = _Reflection.GetPropertyFromListObjectByIndex(collection, Convert.ToInt32(index), "");
                }
            }
            else
            {
                if (v.TextType != PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.VariableAtttribute)
                {
                    propertyValue = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(obj, v.Value);
                }
                else
                {
                    propertyValue = _Reflection.GetPropertyFromObjectByXmlAttributeAttributeValue(obj, v.Value);
                }
            }

            return propertyValue;
        }
        /// <summary>
        /// Looks up barcode values. Only VariableText, not attribute values, reads from objects,
        /// taking the first non-blank result. Dates are parsed and formatted with the current
        /// culture, without the fallback format used for text.
        /// </summary>
        private void GetValue(List<object> objectsToReflect, List<PrintItemExtendedField> extendedFields, ref string value, TemplateTextValue v)
        {
            string temp = string.Empty;
            if (v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.VariableText)
            {
                if (objectsToReflect != null && objectsToReflect.Count > 0)
                {
                    foreach (object obj in objectsToReflect)
                    {
                        temp = GetPropertyValueFromObject(obj, v);
                        if (!string.IsNullOrWhiteSpace(temp))
                        {
                            break;
                        }
                    }
                }

                if (v.DateStringFormatSpecified && !string.IsNullOrWhiteSpace(v.DateStringFormat))
                {
                    // Without the fallback used in BuildStringValue, a date this parse rejects
                    // throws out of the barcode drawing.
                    temp = Convert.ToDateTime(temp).ToString(v.DateStringFormat);
                }
                value += temp;
                temp = string.Empty;
            }
            else if (v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.ExtendedText)
            {
                PrintItemExtendedField f = extendedFields.Find(k => k.Key == v.Value);
                if (f != null)
                {
                    value += f.Value;
                }
            }
            else if (v.TextType == PELVAVIO.Shipping.BusinessObjects.Print.Template.TextType.StaticText)
            {
                value += v.Value;
            }
        }

        /// <summary>
        /// Same path rules as GetPropertyFromObject, but read through the value methods and
        /// returned as text. A lookup that finds nothing returns null, except in the plain-name
        /// case, where appending onto null gives an empty string.
        /// </summary>
        private String GetPropertyValueFromObject(object o, TemplateTextValue v)
        {
            String propertyValue = null;
            //Indexed element
            if (v.Value.Contains("]."))
            {
                string propertyNameWithIndex = v.Value.Split(Convert.ToChar("["))[0];
                object collection = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(o, propertyNameWithIndex);
                if (collection != null)
                {
                    string propertyName = v.Value.Split(Convert.ToChar("."))[1];
                    string index = v.Value.Replace(propertyNameWithIndex, "").Replace("[", "").Replace("].", "").Replace(propertyName, "");

                    object itemObject = _Reflection.GetPropertyValueFromListObjectByIndex(collection, Convert.ToInt32(index), propertyName);
                    if (itemObject != null)
                    {
                        propertyValue += itemObject;
                    }
                }
            }
            //Drilling down- sub element
            else if (v.Value.Contains("."))
            {
                object itemObject = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(o, v.Value.Split(Convert.ToChar("."))[0]);
                if (itemObject != null)
                {
                    itemObject = _Reflection.GetPropertyValueFromObjectByXmlElementAttributeValue(itemObject, v.Value.Split(Convert.ToChar("."))[1]);
                    if (itemObject != null)
                    {
                        propertyValue += itemObject;
                    }
                }
            }
            //Collection
            else if (v.Value.Contains("["))
            {
                string propertyNameWithIndex = v.Value.Split(Convert.ToChar("["))[0];
                object collection = _Reflection.GetPropertyFromObjectByXmlElementAttributeValue(o, propertyNameWithIndex);
                if (collection != null)
                {
                    string index = v.Value.Replace(propertyNameWithIndex, "").Replace("[", "").Replace("]", "");
                    collection = _Reflection.GetPropertyValueFromListObjectByIndex(collection, Convert.ToInt32(index), "");
                    if (collection != null)
                    {
                        propertyValue += collection;
                    }
                }
            }
            else
            {
                propertyValue += _Reflection.GetPropertyValueFromObjectByXmlElementAttributeValue(o, v.Value);
            }

            return propertyValue;
        }

        /// <summary>
        /// Returns the Text of a UnitsElement, or an empty string for anything else.
        /// </summary>
        private string HandleUnitsElement(object obj, TemplateTextValue v)
        {
            string str = string.Empty;

            try
            {
                UnitsElement ue = obj as UnitsElement;
                if (ue != null)
                {
                    str += ue.Text;
                }
            }
            catch (Exception) { }

            return str;
        }
    }
}
