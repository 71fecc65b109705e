/*
 * Holds a rich-text label item as XAML FlowDocument text stored in UTF-16 bytes. It also keeps a
 * list of integration fields whose values are spliced into that text when the item is drawn. Each
 * setter raises its own change event plus a "Self" event, so bindings on the whole object refresh.
 * GetImage replaces the field placeholders, checks the XAML against an element allowlist, lays it
 * out in a RichTextBox sized by maxWidth and maxHeight, and encodes the pixels as JPEG. WriteXml
 * and ReadXml persist the sizes and the raw document bytes as Base64.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Linq;
using System.Windows.Media.Imaging;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class RichTextItem : BaseLabelItem, ILabelItem, INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        private double _maxWidth;
        public double maxWidth { get { return _maxWidth; } set { _maxWidth = value; OnPropertyChanged("maxWidth"); NotifySelfChange(); } }
        public object Self { get { return this; } }
        private void NotifySelfChange()
        {
            OnPropertyChanged("Self");
        }
        
        private double _maxHeight;
        public double maxHeight { get { return _maxHeight; } set { _maxHeight = value; OnPropertyChanged("maxHeight"); NotifySelfChange(); } }

        /// <summary>
        /// Document XAML as Encoding.Unicode bytes. An empty array means nothing has been set yet.
        /// </summary>
        private byte[] _flowDocument;
        private List<IntegrationField> _fields;

        public RichTextItem()
        {
            _fields = new List<IntegrationField>();
            maxHeight = 100f;
            maxWidth = 400;
            _flowDocument = new byte[0];
            isOpacityUsed = false;
            isContentSizeUsed = true;

            isColorUsed = false;
        }
        public string FlowDocument
        {
            get
            {
                if (_flowDocument != null && _flowDocument.Length > 0)
                {
                    try
                    {
                        return Encoding.Unicode.GetString(_flowDocument);
                    }
                    catch (Exception ex)
                    {
                        // Do nothing
                    }
                }
                // When nothing is stored, callers still get parseable XAML: an empty FlowDocument
                // serialized by XamlWriter. IntegrationFieldIDs and GetImage therefore get no
                // empty string from this branch.
                return XamlWriter.Save(new FlowDocument());
            }
            set
            {
                _flowDocument = Encoding.Unicode.GetBytes(value);
                OnPropertyChanged("FlowDocument");
                NotifySelfChange();
            }
        }
        public void SetFlowDocument(FlowDocument value)
        {
            FlowDocument = XamlWriter.Save(value);            
        }

        public List<IntegrationField> IntegrationFields
        {
            get { return _fields; }
            set
            {
                _fields = value;
                OnPropertyChanged("IntegrationFields");
                NotifySelfChange();
            }
        }

        /// <summary>
        /// Collects the integration-field numbers in document order. A field marker is a TextBlock
        /// whose Text attribute holds the escaped text "&amp;lt;INTG: n&amp;gt;". Each marker that
        /// has been read is overwritten with "(FLD n)" in a local copy, so the next Contains stops
        /// matching it. A number that fails to parse is still overwritten, as "(FLD -1)", but adds
        /// nothing to the result.
        /// </summary>
        public List<int> IntegrationFieldIDs()
        {
            List<int> result = new List<int>();
            string flowdoc = FlowDocument;
            //while there are integration fields
            while (flowdoc.Contains("<TextBlock Text=\"&lt;INTG: "))
            {
                // Adding 17 skips the characters <TextBlock Text=" so that intStart lands on the
                // escaped &lt;.
                int intStart = flowdoc.IndexOf("<TextBlock Text=\"&lt;INTG: ") + 17;
                int intEnd = flowdoc.IndexOf("&gt;", intStart);
                // The span runs through "&gt" (intEnd plus 3 characters). Stripping the prefix,
                // "&gt" and the semicolons leaves the number: "&lt;INTG: 12&gt" becomes " 12" and
                // then 12.
                string strSub = flowdoc.Substring(intStart, intEnd - intStart + 3).Replace("&lt;INTG:", "").Replace("&gt", "").Replace(";", "").Trim();
                int ID = -1;
                if (int.TryParse(strSub, out ID))
                {
                    result.Add(ID);
                }
                
                string strReplac = "(FLD " + ID.ToString() + ")";
                flowdoc = flowdoc.Substring(0, intStart) + strReplac.Trim() + flowdoc.Substring(intEnd+3);
            }
            return result;
        }

        /// <summary>
        /// Produces JPEG bytes of the item. Placeholders are replaced in a copy of the XAML. The
        /// copy is then loaded, laid out at maxWidth by maxHeight, and drawn at 96 DPI, so one
        /// device-independent unit is one pixel.
        /// </summary>
        public byte[] GetImage()
        {
            byte[] imgdata = new byte[0];

            //Parse through any integration fields, and replace with placeholders
            string runEnd = "</Run>";
            string strFlow = FlowDocument;
            try
            {
                string strStart = "<InlineUIContainer Name=\"IntegrationField";
                string strEnd = "&gt;\" /></InlineUIContainer>";
                string txtBlockStart = "<TextBlock Text=\"&lt;INTG:";
                string txtBlockEnd = "&gt;\" /></InlineUIContainer>";
                while (strFlow.Contains(strStart))
                {
                    int intStart = strFlow.IndexOf(strStart);
                    bool RunEndContained = false;
                    // When a </Run> directly precedes the container, the span is widened backwards
                    // to include it, and the replacement re-adds it afterwards. The length check
                    // keeps Substring from starting before index 0.
                    if (intStart > runEnd.Length && strFlow.Substring(intStart - runEnd.Length, runEnd.Length) == runEnd)
                    {
                        RunEndContained = true;
                        intStart = intStart - runEnd.Length;
                    }
                    int intEnd = strFlow.IndexOf(strEnd, intStart) + strEnd.Length;
                    
                    //find number in fields box;
                    string strSub = strFlow.Substring(intStart, intEnd - intStart);
                    int intFieldStart = strSub.IndexOf(txtBlockStart) + txtBlockStart.Length;
                    int intFieldEnd = strSub.IndexOf(txtBlockEnd);
                    string strFieldSub = strSub.Substring(intFieldStart, intFieldEnd - intFieldStart).Trim();
                    int IntegrationFieldLocation = -1;
                    int.TryParse(strFieldSub, out IntegrationFieldLocation);

                    if (this.IntegrationFields.Where(k => k.FieldNumber == IntegrationFieldLocation).Count() > 0)
                    {
                        IntegrationField f = this.IntegrationFields.Where(l => l.FieldNumber == IntegrationFieldLocation).ToList()[0];

                        string strReplace = "";
                        if (f.Value != null)
                        {
                            // Escaping keeps characters such as < or & in the field value as text
                            // inside the surrounding XAML rather than markup.
                            strReplace = System.Security.SecurityElement.Escape(f.Value.ToString());
                        }
                        if (RunEndContained)
                        {
                            strReplace += "</Run>";
                        }
                        strFlow = strFlow.Replace(strSub, strReplace);
                    }
                    else
                    {
                        //Can't find it, so just make it (xField: #)
                        string strReplace = "(xField: " + strFieldSub + ")";
                        if (RunEndContained)
                        {
                            strReplace += "</Run>";
                        }
                        strFlow = strFlow.Replace(strSub, strReplace);
                    }
                }
            }
            catch(Exception ex)
            {
                //Do nothing...
            }
            //Get flowdocument from xaml
            FlowDocument fd = new FlowDocument();
            // If the replacement loop threw, strFlow keeps the replacements made so far and is
            // rendered as it is. The XAML is loaded only when IsSafeFlowDocumentXaml accepts it;
            // otherwise fd stays an empty FlowDocument.
            using (MemoryStream xamlStream = new MemoryStream())
            {
                byte[] fdbytes = Encoding.Unicode.GetBytes(strFlow);
                xamlStream.Write(fdbytes, 0, fdbytes.Length);
                xamlStream.Position = 0;
                if (IsSafeFlowDocumentXaml(strFlow))
                {
                    fd = XamlReader.Load(xamlStream) as FlowDocument;
                }
            }
            // Convert.ToInt32 rounds halves to even, so 100.5 becomes 100 and 101.5 becomes 102.
            int height = Convert.ToInt32(this.maxHeight);
            int width = Convert.ToInt32(this.maxWidth);

            //Convert xaml into image
            RichTextBox rtb = new RichTextBox(fd);
            rtb.BorderThickness = new Thickness(0);
            rtb.Background = (Brush)ColorConverters.ConvertBrush(Colors.Background);
            rtb.Foreground = (Brush)ColorConverters.ConvertBrush(Colors.Foreground);

            rtb.Width = width;
            rtb.MaxHeight = height;

            // The RichTextBox is never placed in a visual tree, so Measure and Arrange must be
            // called by hand to give it a layout before Render.
            rtb.Measure(new Size(width, height));
            rtb.Arrange(new Rect(new Size(width, height)));
            RenderTargetBitmap rtbmp = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
                        
            rtbmp.Render(rtb);
            rtbmp.Freeze();
            rtb = null;
            JpegBitmapEncoder jpgenc = new JpegBitmapEncoder();
            jpgenc.Frames.Add(BitmapFrame.Create(rtbmp));
            using (MemoryStream ms = new MemoryStream())
            {
                jpgenc.Save(ms);
                ms.Position = 0;
                imgdata = ms.ToArray();
            }
            return imgdata;
        }

        private static readonly HashSet<string> SafeXamlElements = new HashSet<string>(new string[] {
            "FlowDocument", "Section", "Paragraph", "List", "ListItem", "Table", "TableColumn", "TableRowGroup",
            "TableRow", "TableCell", "BlockUIContainer", "InlineUIContainer", "Run", "Span", "Bold", "Italic",
            "Underline", "Hyperlink", "LineBreak", "Figure", "Floater", "TextBlock", "SolidColorBrush",
            "TextDecoration", "TextDecorationCollection" });

        /// <summary>
        /// Returns true only when both of these hold for every element. The element is in the WPF
        /// presentation namespace. Its type name, taken before any dot, is in SafeXamlElements; a
        /// property element such as Paragraph.Foo counts as Paragraph. Any attribute in the XAML
        /// language namespace is rejected. So is any value starting with "{", except the "{}"
        /// escape and "{x:Null}". Namespace declarations are skipped. Malformed XML makes XmlReader
        /// throw, and this method does not catch it.
        /// </summary>
        public static bool IsSafeFlowDocumentXaml(string xaml)
        {
            const string presentationNs = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            const string xamlNs = "http://schemas.microsoft.com/winfx/2006/xaml";
            using (XmlReader xr = XmlReader.Create(new StringReader(xaml)))
            {
                while (xr.Read())
                {
                    if (xr.NodeType != XmlNodeType.Element) continue;
                    if (xr.NamespaceURI != presentationNs || !SafeXamlElements.Contains(xr.LocalName.Split('.')[0])) return false;
                    while (xr.MoveToNextAttribute())
                    {
                        if (xr.NamespaceURI == "http://www.w3.org/2000/xmlns/") continue;
                        if (xr.NamespaceURI == xamlNs) return false;
                        if (xr.Value.StartsWith("{") && !xr.Value.StartsWith("{}") && xr.Value != "{x:Null}") return false;
                    }
                    xr.MoveToElement();
                }
            }
            return true;
        }

        public void WriteXml(XmlWriter writer)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("MaxWidth", _maxWidth.ToString());
            writer.WriteAttributeString("MaxHeight", _maxHeight.ToString());
            writer.WriteAttributeString("Document", System.Convert.ToBase64String(_flowDocument));
            base.WriteXml(writer);            
            writer.WriteEndElement();
        }

        /// <summary>
        /// Acts only when the reader is on an element named for this type. A size that fails to
        /// parse becomes 0. Fields are set directly, so no change events fire. A missing or empty
        /// Document attribute keeps the current bytes.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == elementName)
            {
                double.TryParse(reader["MaxWidth"], out _maxWidth);
                double.TryParse(reader["MaxHeight"], out _maxHeight);
                string data = reader["Document"];
                if (data != null && data.Length >= 1)
                {
                    _flowDocument = System.Convert.FromBase64String(data);
                }
                base.ReadXml(reader);
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Border, colours, position, rotation and every integration field are copied into new
        /// objects, so edits to the clone leave this item untouched. The document is copied as
        /// text, and UniqueId is carried over unchanged.
        /// </summary>
        public object Clone()
        {
            RichTextItem ni = new RichTextItem();
            ni.Border = (Borders)Border.Clone();
            ni.Colors = (Colors)Colors.Clone();
            ni.FlowDocument = FlowDocument;
            ni.NickName = NickName;
            ni.DataCodeText = DataCodeText;
            ni.IntegrationFields.Clear();
            foreach (IntegrationField field in IntegrationFields)
            {
                ni.IntegrationFields.Add(new IntegrationField(field.FieldNumber, field.Value));
            }
            ni.isColorUsed = this.isColorUsed;
            ni.isPositionUsed = this.isPositionUsed;
            ni.isRotationUsed = this.isRotationUsed;
            ni.isOpacityUsed = this.isOpacityUsed;
            ni.maxHeight = this.maxHeight;
            ni.maxWidth = this.maxWidth;
            ni.Position = (Position)this.Position.Clone();
            ni.Rotation = (Rotations)this.Rotation.Clone();
            ni.UniqueId = UniqueId;

            return ni;
        }
    }
}
