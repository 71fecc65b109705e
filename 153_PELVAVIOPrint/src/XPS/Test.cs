/*
 * Builds a one-page XPS document from a fixed list of sample template elements and announces the
 * written file through the event aggregator. The interface method creates a letter-sized page and
 * canvas, gets the elements from AddChildren, and hands each one to a drawing helper chosen by its
 * ElementType. Each helper divides template coordinates by XPSConversionRatio, wraps its WPF
 * element (a shape, a text block or a decoded barcode image) in a DockPanel, and pins that panel
 * to the shared canvas. Text and barcode panels are then passed to ApplyRotation. When every
 * element is drawn, the canvas goes onto the page, the document is written to a temporary file,
 * and the file's path is published as a DisplayXPSDocument event.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.IO;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Print.Template;
using PELVAVIO.Print.Utilities;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using ElementType = PELVAVIO.Shipping.BusinessObjects.Print.Template.ElementType;
using Point = System.Windows.Point;

namespace PELVAVIO.Print.XPS
{
    /// <summary>
    /// Renders sample template elements to an XPS file; the only state shared across calls is the
    /// injected services and the two conversion constants.
    /// </summary>
    public class Test : IXPSTesting
    {

        #region Members

        /// <summary>
        /// Used at the end of the interface method to publish the path of the finished file.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Divisor for every template position and size before it becomes a WPF coordinate; for
        /// example, a StartingPositionX of 800 lands at 800 / 2.87 ≈ 278.7.
        /// </summary>
        private double XPSConversionRatio = 2.87;
        /// <summary>
        /// Device-independent pixels per inch, used only to turn point sizes into font sizes in
        /// DrawXPSString.
        /// </summary>
        private int DPI = 96;

        #endregion


        #region Constructors

        public Test(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
        }

        #endregion


        #region Implement interface

        /// <summary>
        /// Builds, writes and announces the document in one pass, so each call produces a new
        /// temporary file from the same sample elements.
        /// </summary>
        void IXPSTesting.Test()
        {
            int dpi = 96;
            int pageHeight = 11;
            double pageWidth = 8.5;

            FixedDocument fixedDocument = new FixedDocument();
            // 8.5 × 96 = 816 wide and 11 × 96 = 1056 high, in device-independent pixels; the page
            // and canvas copy this size.
            fixedDocument.DocumentPaginator.PageSize = new Size(pageWidth * dpi, pageHeight * dpi);

            FixedPage fixedPage = new FixedPage();
            fixedPage.Width = fixedDocument.DocumentPaginator.PageSize.Width;
            fixedPage.Height = fixedDocument.DocumentPaginator.PageSize.Height;
            // Set the page's measurements based upon the page size
            Size pageSize = new Size(fixedPage.Width, fixedPage.Height);
            // The empty page is measured and arranged at the full page size before any content is
            // attached.
            fixedPage.Measure(pageSize);
            fixedPage.Arrange(new Rect(new Point(), pageSize));
            fixedPage.UpdateLayout();

            // Initialize the page background
            Canvas canvas = new Canvas();
            canvas.Width = fixedPage.Width;
            canvas.Height = fixedPage.Height;

            // Left empty, so text elements draw only their own template values.
            List<PrintItemExtendedField> extendedFields = new List<PrintItemExtendedField>();
            List<TemplateElement> teList = AddChildren();

            foreach (TemplateElement te in teList)
            {
                // Logo and None draw nothing, and any ElementType not listed here is skipped
                // silently.
                switch (te.ElementType)
                {
                    case ElementType.Line:
                        this.DrawXPSLine(ref canvas, te);
                        break;
                    case ElementType.Rectangle:
                        this.DrawXPSRectangle(ref canvas, te);
                        break;
                    case ElementType.Ellipse:
                        this.DrawXPSEllipse(ref canvas, te);
                        break;

                    // All three barcode kinds share one helper, which picks the encoder from
                    // ElementType again.
                    case ElementType.Barcode_128C:
                    case ElementType.Barcode_39:
                    case ElementType.Barcode_PDF417:
                        this.DrawXPSBarcodeImage(ref canvas, te);
                        break;

                    case ElementType.Text:
                        this.DrawXPSString(ref canvas, te, extendedFields);
                        break;

                    case ElementType.Logo:
                        break;

                    case ElementType.None:
                        break;
                }
            }

            // The canvas is attached only after every element has been drawn onto it; it is the
            // page's only child.
            fixedPage.Children.Add(canvas);
            // Add the page to the document
            PageContent pageContent = new PageContent();
            ((IAddChild)pageContent).AddChild(fixedPage);
            fixedDocument.Pages.Add(pageContent);

            // The extension is appended to the temporary name, so the XPS is written to a separate
            // path next to the file GetTempFileName created.
            string strFilePathName = System.IO.Path.GetTempFileName() + ".XPS";

            XpsDocument xpsDocument = new XpsDocument(strFilePathName, FileAccess.ReadWrite);
            System.Windows.Xps.XpsDocumentWriter xpsDocWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument);
            xpsDocWriter.Write(fixedDocument);
            // Closing before publishing means the package is fully written to disk when
            // subscribers open the path.
            xpsDocument.Close();
            DisplayXPSDocument priravikEvent = _EventAggregator.GetEvent<DisplayXPSDocument>();
            priravikEvent.Publish(strFilePathName);

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns hard-coded elements, one or more of each drawable type, with positions and sizes
        /// in template units that the helpers later divide by XPSConversionRatio.
        /// </summary>
        private List<TemplateElement> AddChildren()
        {
            List<TemplateElement> listTemplateElement = new List<TemplateElement>();
            TemplateElement linElement = new TemplateElement();
            linElement.EndingPositionX = 300;
            linElement.StartingPositionX = 15;
            linElement.StartingPositionY = 25;
            linElement.EndingPositionY = 25;
            linElement.Width = 200;
            linElement.ElementType = ElementType.Line;
            listTemplateElement.Add(linElement);

            TemplateElement barCodeElement = new TemplateElement();
            // After division this lands at about (278.7, 313.6) on the canvas.
            barCodeElement.StartingPositionX = 800;
            barCodeElement.StartingPositionY = 900;
            barCodeElement.Values = new List<TemplateTextValue>();
            barCodeElement.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "123123123123" });
            barCodeElement.ElementType = ElementType.Barcode_128C;
            listTemplateElement.Add(barCodeElement);

            TemplateElement barCode39Element = new TemplateElement();
            barCode39Element.StartingPositionX = 1600;
            barCode39Element.StartingPositionY = 2000;
            barCode39Element.Height = 100;
            barCode39Element.Width = 400;
            barCode39Element.Values = new List<TemplateTextValue>();
            barCode39Element.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "123123123123" });
            barCode39Element.ElementType = ElementType.Barcode_39;
            listTemplateElement.Add(barCode39Element);

            TemplateElement pdfBarCodeElement = new TemplateElement();
            // At 3000 / 2.87 ≈ 1045.3 on both axes, this falls past the 816-wide page.
            pdfBarCodeElement.StartingPositionX = 3000;
            pdfBarCodeElement.StartingPositionY = 3000;
            pdfBarCodeElement.Values = new List<TemplateTextValue>();
            // The helper joins both values with no separator, so the encoded data contains two
            // records, each ending in a newline.
            pdfBarCodeElement.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "123123123123|My Kitten|She ate A rat|My frog ate a cricket|Purple is better than Orange" + System.Environment.NewLine });
            pdfBarCodeElement.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "123123123123|My Kitten|She ate A rat|My frog ate a cricket|Purple is better than Orange" + System.Environment.NewLine });
            pdfBarCodeElement.ElementType = ElementType.Barcode_PDF417;
            listTemplateElement.Add(pdfBarCodeElement);

            TemplateElement rectangleElement = new TemplateElement();
            rectangleElement.EndingPositionX = 300;
            rectangleElement.StartingPositionX = 15;
            rectangleElement.StartingPositionY = 25;
            rectangleElement.EndingPositionY = 400;
            rectangleElement.Width = 200;
            rectangleElement.Height = 500;
            rectangleElement.ElementType = ElementType.Rectangle;
            listTemplateElement.Add(rectangleElement);

            TemplateElement circleElement = new TemplateElement();
            circleElement.StartingPositionX = 300;
            circleElement.StartingPositionY = 90;
            circleElement.Width = 14;
            circleElement.Height = 14;
            circleElement.ElementType = ElementType.Ellipse;
            listTemplateElement.Add(circleElement);

            TemplateElement textLit1Element = new TemplateElement();
            textLit1Element.StartingPositionX = 800;
            textLit1Element.StartingPositionY = 700;
            textLit1Element.Width = 14;
            textLit1Element.Height = 14;
            // ApplyRotation turns this text 270 degrees about its top-left corner.
            textLit1Element.RotationType = RotationType.TwoHundredSeventyDegrees;
            textLit1Element.Font = TemplateFontType.Arial_10_Regular;
            textLit1Element.Values = new List<TemplateTextValue>();
            textLit1Element.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "Kitten was here" });
            textLit1Element.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "Frog was not here" });
            textLit1Element.ElementType = ElementType.Text;
            listTemplateElement.Add(textLit1Element);

            TemplateElement textLit2Element = new TemplateElement();
            textLit2Element.StartingPositionX = 500;
            textLit2Element.StartingPositionY = 500;
            textLit2Element.RotationType = RotationType.ZeroDegrees;
            // Drawn as white text on a black panel.
            textLit2Element.PrintReversed = true;
            textLit2Element.Font = TemplateFontType.Arial_18_Bold;
            textLit2Element.Values = new List<TemplateTextValue>();
            textLit2Element.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "Cookin with fire" });
            textLit2Element.Values.Add(new TemplateTextValue { TextType = TextType.StaticText, Value = "I wish we did that." });
            textLit2Element.ElementType = ElementType.Text;
            listTemplateElement.Add(textLit2Element);
            return listTemplateElement;
        }

        /// <summary>
        /// Joins the element's values into one data string, encodes it as a barcode image through
        /// ClassUtils, and places the image at the element's scaled start position.
        /// </summary>
        private void DrawXPSBarcodeImage(ref Canvas canvas, TemplateElement e, DocumentType documentType = DocumentType.NONE)
        {
            ClassUtils clsUtils = new ClassUtils();
            byte[] imgArray = null;

            string dataString = "";
            DocumentType labelDocumentType = DocumentType.NONE;
            // Values are joined in list order with no separator.
            foreach (TemplateTextValue tmpVal in e.Values)
            {
                dataString += tmpVal.Value;
            }

            switch (e.ElementType)
            {
                case ElementType.Barcode_128C:
                    imgArray = clsUtils.GenerateBarCodeZXingCode128(dataString, true, false);
                    break;
                case ElementType.Barcode_39:
                    int height = 0;
                    int width = 0;
                    // Width and height reach the Code 39 encoder only when both are specified;
                    // otherwise 0 and 0 are passed.
                    if (e.WidthSpecified && e.HeightSpecified)
                    {
                        height = e.Height;
                        width = e.Width;
                    }
                    imgArray = clsUtils.GenerateBarCodeZXingCode39(dataString, true, true, width, height);
                    break;
                case ElementType.Barcode_PDF417:
                    bool includeLabels = false;

                    // PDF417 labels are requested only for CONNOTE, INVOICE or DETAILEDMANIFEST,
                    // judged from the local labelDocumentType.
                    if (labelDocumentType == DocumentType.CONNOTE || labelDocumentType == DocumentType.INVOICE || labelDocumentType == DocumentType.DETAILEDMANIFEST)
                    {
                        includeLabels = true;
                    }
                    imgArray = clsUtils.GenerateBarCodeZXingPdf417(dataString, includeLabels, 0, 0);
                    break;
            }

            double imgTop = e.StartingPositionY / this.XPSConversionRatio;
            double imgLeft = e.StartingPositionX / this.XPSConversionRatio;
            RotationType rotation = RotationType.ZeroDegrees;
            // Without a specified rotation the image stays unrotated, even if RotationType holds
            // another value.
            if (e.RotationTypeSpecified)
                rotation = e.RotationType;

            // The interface method routes only the three barcode types here, so one of the switch
            // cases has filled imgArray before this call.
            DrawXPSImage(ref canvas, imgArray, imgLeft, imgTop, rotation);
        }


        /// <summary>
        /// Decodes encoded image bytes into a frozen bitmap and pins it, inside a DockPanel, at
        /// left and top on the canvas, rotated as requested.
        /// </summary>
        private void DrawXPSImage(ref Canvas canvas, byte[] imageBytes, double left, double top, RotationType rotate = RotationType.ZeroDegrees)
        {

            BitmapImage myBitmap = new BitmapImage();
            using (MemoryStream ms = new MemoryStream(imageBytes))
            {
                ms.Position = 0;
                myBitmap.BeginInit();
                myBitmap.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad reads the whole stream during EndInit, which is why the MemoryStream can
                // be disposed as soon as the using block ends.
                myBitmap.CacheOption = BitmapCacheOption.OnLoad;
                myBitmap.UriSource = null;
                myBitmap.StreamSource = ms;
                myBitmap.EndInit();
            }
            // Freezing makes the decoded bitmap read-only, so it can be shared and rendered
            // without change notifications.
            myBitmap.Freeze();

            Image imgWriteable = new Image();

            imgWriteable.Source = myBitmap;

            // The panel, not the Image itself, is positioned and rotated, matching how the other
            // helpers place their content.
            DockPanel containerTest = new DockPanel();
            containerTest.Children.Add(imgWriteable);
            DockPanel.SetDock(imgWriteable, Dock.Top);

            canvas.Children.Add(containerTest);
            Canvas.SetLeft(containerTest, left);
            Canvas.SetTop(containerTest, top);

            this.ApplyRotation(rotate, containerTest);
        }

        /// <summary>
        /// Convenience overload that draws the element's text with no extended fields appended.
        /// </summary>
        private void DrawXPSString(ref Canvas canvas, TemplateElement e)
        {
            this.DrawXPSString(ref canvas, e, new List<PrintItemExtendedField>());
        }

        /// <summary>
        /// Draws the element's joined values, followed by any extended field values, as one
        /// TextBlock styled from the Font enum name.
        /// </summary>
        private void DrawXPSString(ref Canvas canvas, TemplateElement e, List<PrintItemExtendedField> extendedFields)
        {
            // Nothing is drawn when there are no values, when no font is specified, or when the
            // font is Arial_7_Regular.
            if (e.Values != null && e.Values.Count > 0 && e.FontSpecified && e.Font != TemplateFontType.Arial_7_Regular)
            {
                double top = e.StartingPositionY / this.XPSConversionRatio;
                double left = e.StartingPositionX / this.XPSConversionRatio;

                string text = string.Empty;

                foreach (TemplateTextValue tmpVal in e.Values)
                {
                    text += tmpVal.Value;
                }
                // Extended field values are appended after the template values, again with no
                // separator.
                foreach (PrintItemExtendedField ef in extendedFields)
                {
                    text += ef.Value;
                }

                string fontname = e.Font.ToString().Split('_')[0];
                // Splits the enum name on '_' into family, point size and style; the style part
                // may be absent, as in Helvetica_12, and is then empty. The size is points scaled to
                // device-independent pixels: 18 / 72 * 96 = 24.
                double fontsize = (System.Convert.ToDouble(e.Font.ToString().Split('_')[1])) / 72 * DPI;
                string fontstyle = e.Font.ToString().Split('_').Length > 2 ? e.Font.ToString().Split('_')[2] : string.Empty;
                System.Windows.FontStyle fstyle = System.Windows.FontStyles.Normal;
                System.Windows.FontWeight fweight = System.Windows.FontWeights.Normal;
                // Style matching ignores case; Regular or any unknown third part keeps normal
                // weight and style.
                if (fontstyle.ToUpper() == "BOLD") fweight = System.Windows.FontWeights.Bold;
                if (fontstyle.ToUpper() == "ITALIC") fstyle = System.Windows.FontStyles.Italic;


                System.Windows.Media.SolidColorBrush forgroundcolor = System.Windows.Media.Brushes.Black;
                System.Windows.Media.SolidColorBrush backgroundcolor = System.Windows.Media.Brushes.Transparent;
                // The trailing "|| false" has no effect; reversed printing applies only when it is
                // both specified and true.
                if ((e.PrintReversedSpecified && e.PrintReversed == true || false))
                {
                    forgroundcolor = System.Windows.Media.Brushes.White;
                    backgroundcolor = System.Windows.Media.Brushes.Black;
                }


                TextBlock txtBlk = new TextBlock();
                txtBlk.FontFamily = new System.Windows.Media.FontFamily(fontname);
                txtBlk.FontStyle = fstyle;
                txtBlk.FontWeight = fweight;
                txtBlk.Foreground = forgroundcolor;
                txtBlk.FontSize = fontsize;
                txtBlk.Text = text;

                // Underline is a decoration, not a weight or style, so it is added after the text
                // block is set up.
                if (fontstyle.ToUpper() == "UNDERLINE") txtBlk.TextDecorations.Add(System.Windows.TextDecorations.Underline);

                DockPanel containerTest = new DockPanel();
                containerTest.Children.Add(txtBlk);
                DockPanel.SetDock(txtBlk, Dock.Top);

                // The background is set on the panel, so in reversed mode the black fill covers
                // the panel behind the white text.
                containerTest.Background = backgroundcolor;

                canvas.Children.Add(containerTest);
                Canvas.SetLeft(containerTest, left);
                Canvas.SetTop(containerTest, top);

                // Rotation is read straight from e.RotationType, without checking
                // RotationTypeSpecified.
                this.ApplyRotation(e.RotationType, containerTest);
            }
        }

        /// <summary>
        /// Maps the rotation enum to degrees and sets a RotateTransform on the panel; zero degrees
        /// or an unmapped value leaves the panel's RenderTransform unchanged.
        /// </summary>
        private void ApplyRotation(RotationType rt, DockPanel ct)
        {
            int angle = 0;

            switch (rt)
            {
                case RotationType.NinetyDegrees:
                    angle = 90;
                    break;
                case RotationType.OneHundredEightyDegrees:
                    angle = 180;
                    break;
                case RotationType.TwoHundredSeventyDegrees:
                    angle = 270;
                    break;
                case RotationType.ZeroDegrees:
                    angle = 0;
                    break;
            }

            if (angle > 0)
            {
                // With no centre given, WPF rotates clockwise about the panel's top-left corner;
                // as a render transform, the rotation does not change the panel's layout position
                // on the canvas.
                System.Windows.Media.RotateTransform rotateTransform1 = new System.Windows.Media.RotateTransform(angle);
                ct.RenderTransform = rotateTransform1;
            }
        }

        /// <summary>
        /// Draws a black line from the element's scaled start point, using Width as the stroke
        /// thickness; all three of Width, EndingPositionX and EndingPositionY must be specified.
        /// </summary>
        private void DrawXPSLine(ref Canvas canvas, TemplateElement e)
        {
            if (e.WidthSpecified && e.EndingPositionXSpecified && e.EndingPositionYSpecified)
            {
                // The sample line's Width of 200 gives a stroke of 200 / 2.87 ≈ 69.7.
                double thick = e.Width / this.XPSConversionRatio;
                // End minus start gives the offset from the start point, so this sample line (x 15
                // to 300) has X2 of about 99.3 and draws rightwards from its own left origin.
                double height = (e.EndingPositionY - e.StartingPositionY) / this.XPSConversionRatio;
                double width = (e.EndingPositionX - e.StartingPositionX) / this.XPSConversionRatio;

                double top = e.StartingPositionY / this.XPSConversionRatio;
                double left = e.StartingPositionX / this.XPSConversionRatio;

                // The line starts at its container's origin, so Canvas.SetLeft and SetTop alone
                // decide where it begins on the page.
                Line line1 = new Line();
                line1.X1 = 0.0;
                line1.Y1 = 0.0;
                line1.StrokeThickness = thick;
                line1.X2 = width;
                line1.Y2 = height;

                line1.Stroke = System.Windows.Media.Brushes.Black;
                DockPanel container1 = new DockPanel();
                container1.Children.Add(line1);
                DockPanel.SetDock(line1, Dock.Top);

                canvas.Children.Add(container1);
                Canvas.SetLeft(container1, left);
                Canvas.SetTop(container1, top);
            }
        }

        /// <summary>
        /// Draws a filled black ellipse of the scaled Width and Height at the scaled start point;
        /// nothing is drawn unless both sizes are specified.
        /// </summary>
        private void DrawXPSEllipse(ref Canvas canvas, TemplateElement e)
        {
            if (e.WidthSpecified && e.HeightSpecified)
            {
                double width = e.Width / this.XPSConversionRatio;
                // The sample 14 × 14 circle comes out at about 4.9 × 4.9.
                double height = e.Height / this.XPSConversionRatio;

                double top = e.StartingPositionY / this.XPSConversionRatio;
                double left = e.StartingPositionX / this.XPSConversionRatio;

                Ellipse circle = new Ellipse();
                circle.Width = width;
                circle.Height = height;
                circle.Stroke = System.Windows.Media.Brushes.Black;
                circle.Fill = System.Windows.Media.Brushes.Black;

                DockPanel container1 = new DockPanel();
                container1.Children.Add(circle);
                DockPanel.SetDock(circle, Dock.Top);

                canvas.Children.Add(container1);
                Canvas.SetLeft(container1, left);
                Canvas.SetTop(container1, top);
            }
        }

        /// <summary>
        /// Draws an unfilled black rectangle of the scaled Width and Height at the scaled start
        /// point; the ending positions are not read.
        /// </summary>
        private void DrawXPSRectangle(ref Canvas canvas, TemplateElement e)
        {
            if (e.WidthSpecified && e.HeightSpecified)
            {
                // The outline is always 3 device-independent pixels wide, whatever the element's
                // size.
                double thick = 3;
                double width = e.Width / this.XPSConversionRatio;
                // The sample 200 × 500 rectangle becomes about 69.7 × 174.2.
                double height = e.Height / this.XPSConversionRatio;

                double top = e.StartingPositionY / this.XPSConversionRatio;
                double left = e.StartingPositionX / this.XPSConversionRatio;

                Rectangle rect = new Rectangle();
                rect.Width = width;
                rect.Height = height;
                rect.StrokeThickness = thick;
                rect.Stroke = System.Windows.Media.Brushes.Black;

                DockPanel container1 = new DockPanel();
                container1.Children.Add(rect);
                DockPanel.SetDock(rect, Dock.Top);

                canvas.Children.Add(container1);
                Canvas.SetLeft(container1, left);
                Canvas.SetTop(container1, top);
            }
        }


        #endregion

    }
}
