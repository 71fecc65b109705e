/*
 * Models a table placed on a paper label. A Table holds an observable list of ColumnItem objects
 * plus per-row or per-cell style overrides, and each column carries a header, borders, padding,
 * width, alignment and one template item drawn in every cell of that column. Table listens to its
 * column list and to each column added to it, and turns any list or column change into a single
 * "Columns" property notification. Each class writes itself to XML as one element: attributes
 * first, then nested child elements. Its ReadXml expects that same order, so writer and reader
 * must change together. The Clone methods build deep copies but keep IDs rather than making new
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using System.ComponentModel;
using System.Globalization;
using System.Collections.ObjectModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

namespace PriraVik.Label.PaperLabel
{
    /// <summary>
    /// One table column: its header, borders, cell padding, cell background, alignment, width and
    /// the template item rendered in each of its cells. Each property setter raises
    /// PropertyChanged, which the owning Table forwards as a change of Columns.
    /// </summary>
    [Serializable]
    public class ColumnItem : TableItemBase, ICloneable, IXmlSerializable
    {
        #region Fields
        private ColumnHeaderItem _header;
        private Borders _border;
        private Padding _padding;
        /// <summary>
        /// The item drawn in every cell of this column. It is typed as object, so its kind is
        /// tested at runtime in MaxHeight, ContentType, Clone and WriteXml.
        /// </summary>
        private object _template;
        private string _ID;
        private double _Width;
        private HorizontalAlignment _alignmnet;
        private Colour _cellBackground;
        #endregion

        #region Events
        #endregion

        #region Serialization Methods
        /// <summary>
        /// Writes one element named after the class, with ID, Width, HorAlignment, CellBackground
        /// and Padding as attributes. The header, the border and a Template wrapper follow as
        /// children, and ReadXml consumes them in exactly this order.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            // Start writing Base Label Element

            writer.WriteStartElement(tmp);
            writer.WriteAttributeString("ID", _ID);
            // Width is formatted with the current culture, which is also the culture
            // double.TryParse uses when ReadXml reads it back.
            writer.WriteAttributeString("Width", _Width.ToString());
            writer.WriteAttributeString("HorAlignment", _alignmnet.ToString());
            writer.WriteAttributeString("CellBackground", this._cellBackground.FormatString());
            writer.WriteAttributeString("Padding", this._padding.FormatString());
            _header.WriteXml(writer);
            _border.WriteXml(writer);
            // The Template element is always written. It stays empty when the template is null or
            // does not implement IXmlSerializable.
            writer.WriteStartElement("Template");
            if (_template is IXmlSerializable)
            {
                ((IXmlSerializable)_template).WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Does nothing unless the reader is on, or can move to, an element with this class's name.
        /// Attributes are read first because the later Read calls move the reader off this element.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == tmp)
            {
                // Read Base label properties from the Xml file.
                _ID = reader["ID"];
                double tmpx = 0;
                // On a missing or unparsable value TryParse yields 0, so a column without a Width
                // attribute reads back as width 0, not the constructor's 60.
                double.TryParse(reader["Width"], out tmpx);
                // A failed parse leaves the enum's zero value in the field.
                Enum.TryParse<HorizontalAlignment>(reader["HorAlignment"], out _alignmnet);
                _Width = tmpx;
                _cellBackground.ParseString(reader["CellBackground"]);
                this._padding.ParseString(reader["Padding"]);
                // Each Read steps to the next node before the reader is handed to a child. The
                // children are expected in the order WriteXml emits them: header, then border,
                // then Template.
                reader.Read();
                _header.ReadXml(reader);
                reader.Read();
                _border.ReadXml(reader);
                reader.Read();
                if (reader.LocalName == "Template")
                {
                    reader.Read();
                    // Assigns the field directly, so the Template setter's type checks, its
                    // position and rotation changes and its change notification do not run for a
                    // loaded template.
                    object template = XMLSerializerReadChildObject.Read(reader);
                    this._template = template;
                }
                // These two closing Reads advance past the Template wrapper toward this column's
                // end element. Table.ReadXml relies on where they leave the reader before its own
                // Read per column.
                reader.Read();
                reader.Read();
            }
        }

        /// <summary>
        /// IXmlSerializable requires this member; returning null means no schema is supplied.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        #endregion

        #region Properties
        public Colour CellBackground
        {
            get
            {
                return this._cellBackground;
            }
            set
            {
                this._cellBackground = value;
                OnPropertyChanged("CellBackground");
            }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this._alignmnet;
            }
            set
            {
                this._alignmnet = value;
                OnPropertyChanged("HorizontalAlignment");
            }

        }
        /// <summary>
        /// Builds a deep copy through the property setters: border, header and padding are cloned,
        /// and the template is cloned when it implements ICloneable but otherwise shared by
        /// reference. The ID is copied unchanged, so RemoveColumn(string) on a table holding both
        /// columns removes the original and the copy together.
        /// </summary>
        public object Clone()
        {
            ColumnItem itm = new ColumnItem();
            itm.Border = (Borders)this.Border.Clone();
            itm.Header = (ColumnHeaderItem)this.Header.Clone();
            itm.ID = this.ID;
            itm.Padding = (Padding)this.Padding.Clone();
            if (this.Template != null && typeof(ICloneable).IsAssignableFrom(this.Template.GetType()))
            {
                itm.Template = ((ICloneable)this.Template).Clone();
            }
            else
            {
                itm.Template = this.Template;
            }
            itm.Width = this.Width;
            itm.HorizontalAlignment = this.HorizontalAlignment;
            itm.CellBackground = this.CellBackground;
            return itm;
        }

        public double Width
        {
            get
            {
                return _Width;
            }
            set
            {
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        /// <summary>
        /// Returns a short label for the template's kind: "NULL" without a template, the
        /// designerItems entry when the type is listed there, otherwise the simple type name
        /// upper-cased with ITEM removed. For example, a type PriraVik.Label.PaperLabel.TextItem
        /// that is not in the dictionary becomes "TextItem", then "TEXTITEM", then "TEXT".
        /// </summary>
        public string ContentType
        {
            get
            {
                if (this.Template == null)
                {
                    return "NULL";
                }
                Type tmpType = this.Template.GetType();
                if (EnumDictionary.designerItems.ContainsKey(tmpType))
                {
                    return EnumDictionary.designerItems[tmpType];
                }
                else
                {
                    string ret = this.Template.GetType().ToString();
                    // LastIndexOf returns -1 for a name without a dot, so Substring(0) keeps the
                    // whole name.
                    int index = ret.LastIndexOf(".");
                    return ret.Substring(index + 1).ToUpper().Replace("ITEM", "");

                }
            }
        }

        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        public Padding Padding
        {
            get
            {
                return _padding;
            }
            set
            {
                _padding = value;
                OnPropertyChanged("Padding");
            }
        }

        public Borders Border
        {
            get
            {
                return _border;
            }
            set
            {
                _border = value;
                OnPropertyChanged("Border");
            }
        }

        public ColumnHeaderItem Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// Estimates the height a cell needs from its template: each listed item type reports its
        /// own height value, and 10 is used when there is no template or the type is not listed.
        /// </summary>
        public double MaxHeight
        {
            get
            {
                if (this.Template != null)
                {
                    if (this.Template is Barcode)
                    {
                        return ((Barcode)this.Template).height;
                    }
                    if (this.Template is CheckItem)
                    {
                        return ((CheckItem)this.Template).maxHeight;
                    }
                    if (this.Template is ImageItem)
                    {
                        return ((ImageItem)this.Template).DisplayedHeight;
                    }
                    if (this.Template is LineItem)
                    {
                        LineItem tmp = (LineItem)this.Template;
                        // A horizontal line's vertical extent is its thickness; a vertical line's
                        // is its length.
                        if (tmp.Direction == Direction.Horizontal)
                        {
                            return tmp.Thickness;
                        }
                        else
                        {
                            return tmp.Length;
                        }
                    }
                    if (this.Template is OvalItem)
                    {
                        return ((OvalItem)this.Template).Height;
                    }
                    if (this.Template is Rectangle)
                    {
                        return ((Rectangle)this.Template).Height;
                    }
                    if (this.Template is RichTextItem)
                    {
                        return ((RichTextItem)this.Template).maxHeight;
                    }
                    if (this.Template is Stacked)
                    {
                        return 10;  // Using a default 10, as this is not very bulletproof. Items within an item.
                    }
                    if (this.Template is TextItem)
                    {
                        return ((TextItem)this.Template).maxHeight;
                    }
                    // Tables and anything else default to 10, as the height is undetermined.
                    return 10;
                }
                return 10;
            }

        }

        /// <summary>
        /// Throws for stacked panels and stacked items, tables or columns, and rich text items
        /// before anything is assigned, so a rejected value leaves the previous template in place.
        /// </summary>
        public object Template
        {
            get
            {
                return _template;
            }
            set
            {
                if ((value is Stacked || value is StackedItem))
                {
                    throw new Exception("Stacked Panel and Stacked Items are not supported in a table.");
                }
                if ((value is Table || value is ColumnItem))
                {
                    throw new Exception("Nested tables are not supported in a table.");
                }
                if (value is RichTextItem)
                {
                    throw new Exception("Rich Text Items are not supported in a table.");
                }
                _template = value;
                // This prevents the positioning of the invidual items.  They are positioned via the tables and columns.
                if (value is BaseLabelItem)
                {
                    ((BaseLabelItem)value).isPositionUsed = false;
                    ((BaseLabelItem)value).isRotationUsed = false;
                }
                OnPropertyChanged("Template");
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Starts with an empty header, default borders, padding of 1 on every side, left
        /// alignment, a white cell background, width 60 and a new ID from UniqueIDs. The template
        /// stays null until assigned, so ContentType reports "NULL" and MaxHeight reports 10.
        /// </summary>
        public ColumnItem()
            : base()
        {
            _header = new ColumnHeaderItem();
            _border = new Borders();
            this._ID = UniqueIDs.CreateID("ColumnItem");
            this._padding = new Padding();
            this._alignmnet = HorizontalAlignment.Left;
            this._cellBackground = ColorConverters.Convert(System.Windows.Media.Colors.White);
            this._Width = 60F;
            this.PropertyChanged += new PropertyChangedEventHandler(ColumnItem_PropertyChanged);
        }

        void ColumnItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string prop = e.PropertyName;
        }
        #endregion


    }

    #region Padding
    /// <summary>
    /// Spacing for the four sides of a cell. Each side setter also raises Thickness, so bindings to
    /// the WPF Thickness view refresh.
    /// </summary>
    [Serializable]
    public class Padding : TableItemBase
    {
        #region Field
        private double _left;
        private double _right;
        private double _top;
        private double _bottom;
        #endregion

        #region Events
        #endregion

        #region Methods
        /// <summary>
        /// Sets every side to 1 through the setters, so notifications are raised during
        /// construction.
        /// </summary>
        public Padding()
            : base()
        {
            this.Left = 1;
            this.Right = 1;
            this.Top = 1;
            this.Bottom = 1;
        }

        /// <summary>
        /// Serializes the sides as left,right,top,bottom using invariant-culture numbers, for
        /// example "1.5,1,1,1"; ParseString expects this order.
        /// </summary>
        public string FormatString()
        {
            return _left.ToString(CultureInfo.InvariantCulture) + "," + _right.ToString(CultureInfo.InvariantCulture) + "," + _top.ToString(CultureInfo.InvariantCulture) + "," + _bottom.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Needs at least four comma-separated parts; with fewer, the string is ignored and all
        /// sides keep their values. Otherwise each of the first four parts that fails to parse sets
        /// its side to 0, so "2,x,3,4" gives left 2, right 0, top 3 and bottom 4. The fields are
        /// written directly, so no PropertyChanged is raised.
        /// </summary>
        public void ParseString(string s)
        {
            string[] arr = s.Split(new char[] { ',' });
            if (arr.Length > 3)
            {
                double.TryParse(arr[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _left);
                double.TryParse(arr[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _right);
                double.TryParse(arr[2], NumberStyles.Float, CultureInfo.InvariantCulture, out _top);
                double.TryParse(arr[3], NumberStyles.Float, CultureInfo.InvariantCulture, out _bottom);
            }
        }

        /// <summary>
        /// Copies the four sides into a new Padding; ColumnItem.Clone casts the result back to
        /// Padding.
        /// </summary>
        public Object Clone()
        {
            Padding p = new Padding();
            p.Left = this.Left;
            p.Top = this.Top;
            p.Right = this.Right;
            p.Bottom = this.Bottom;
            return p;
        }
        #endregion

        #region Properties
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
                OnPropertyChanged("Top");
                OnPropertyChanged("Thickness");
            }
        }


        public double Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                _bottom = value;
                OnPropertyChanged("Bottom");
                OnPropertyChanged("Thickness");
            }
        }

        public double Right
        {
            get
            {
                return _right;
            }
            set
            {
                _right = value;
                OnPropertyChanged("Right");
                OnPropertyChanged("Thickness");
            }
        }

        public double Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
                OnPropertyChanged("Left");
                OnPropertyChanged("Thickness");
            }
        }


        /// <summary>
        /// Converts to and from System.Windows.Thickness. The setter goes through the four side
        /// setters, so Thickness is announced once per side and then once more.
        /// </summary>
        public Thickness Thickness
        {
            get
            {
                return new Thickness()
                {
                    Right = this.Right,
                    Left = this.Left,
                    Top = this.Top,
                    Bottom = this.Bottom
                };
            }
            set
            {
                this.Right = value.Right;
                this.Left = value.Left;
                this.Top = value.Top;
                this.Bottom = value.Bottom;
                OnPropertyChanged("Thickness");
            }
        }

        /// <summary>
        /// Display text in left x top x right x bottom order, which differs from the FormatString
        /// order. For example, left 2, top 1, right 3 and bottom 4 gives "2x1x3x4".
        /// </summary>
        public string ThicknessString
        {
            get
            {
                return this.Left + "x" + this.Top + "x" + this.Right + "x" + this.Bottom;
            }
        }
        #endregion
    }
    #endregion
    #region ColumnHeader
    /// <summary>
    /// The caption cell shown above a column, with background, border, font, alignment and
    /// wrapping. ColumnItem writes and reads it as a child element.
    /// </summary>
    [Serializable]
    public class ColumnHeaderItem : TableItemBase, ICloneable, IXmlSerializable
    {
        #region Properties
        private Colour _background;
        private Borders _border;
        private Fontz _font;
        private string _caption;
        private HorizontalAlignment _captionTextAlignment;
        private TextWrapping _wrapping;
        #endregion

        #region Events
        #endregion

        #region Serialization
        /// <summary>
        /// Writes the attributes first, then the border and font as nested elements; ReadXml
        /// expects the border before the font.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            // Start writing Base Label Element

            writer.WriteStartElement(tmp);
            writer.WriteAttributeString("Background", this._background.FormatString());
            writer.WriteAttributeString("Caption", this._caption);
            writer.WriteAttributeString("CaptionAlignment", this._captionTextAlignment.ToString());
            writer.WriteAttributeString("TextWrapping", this._wrapping.ToString());
            this._border.WriteXml(writer);
            this._font.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the attributes, then calls Read once before each nested element so the border and
        /// font readers each start at their own element. Background is parsed into the existing
        /// Colour object rather than replaced.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == tmp)
            {
                // Read Base label properies from the Xml file.
                this._background.ParseString(reader["Background"]);
                // The indexer returns null for a missing attribute, which replaces the
                // constructor's empty caption.
                this._caption = reader["Caption"];
                Enum.TryParse<HorizontalAlignment>(reader["CaptionAlignment"], out this._captionTextAlignment);
                Enum.TryParse<TextWrapping>(reader["TextWrapping"], out this._wrapping);
                reader.Read();
                this._border.ReadXml(reader);
                reader.Read();
                this._font.ReadXml(reader);
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Deep copy: background, border and font are cloned, while the caption string and the enum
        /// values are copied.
        /// </summary>
        public Object Clone()
        {
            return new ColumnHeaderItem()
            {
                Background = (Colour)this.Background.Clone(),
                Border = (Borders)this.Border.Clone(),
                Caption = this.Caption,
                CaptionTextAlignment = this.CaptionTextAlignment,
                Font = (Fontz)this.Font.Clone(),
                TextWrapping = this.TextWrapping
            };
        }

        /// <summary>
        /// Defaults are a white background, an empty caption, left alignment and no wrapping.
        /// </summary>
        public ColumnHeaderItem()
        {
            this._background = ColorConverters.Convert(System.Windows.Media.Colors.White);
            this._border = new Borders();
            this._font = new Fontz();
            this._caption = "";
            this._captionTextAlignment = HorizontalAlignment.Left;
            this._wrapping = TextWrapping.NoWrapping;
        }
        #endregion

        #region Properties
        public Colour Background
        {
            get
            {
                return _background;
            }
            set
            {
                _background = value;
                OnPropertyChanged("Background");
            }
        }

        public Borders Border
        {
            get
            {
                return _border;

            }
            set
            {
                _border = value;
                OnPropertyChanged("Border");
            }
        }

        public Fontz Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
                OnPropertyChanged("Font");
            }
        }

        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
                OnPropertyChanged("Caption");
            }
        }

        public HorizontalAlignment CaptionTextAlignment
        {
            get
            {
                return _captionTextAlignment;
            }
            set
            {
                _captionTextAlignment = value;
                OnPropertyChanged("CaptionTextAlignment");
            }
        }

        public TextWrapping TextWrapping
        {
            get
            {
                return _wrapping;
            }
            set
            {
                _wrapping = value;
                OnPropertyChanged("TextWrapping");
            }
        }
        #endregion
    }
    #endregion
    #region Table
    /// <summary>
    /// Label item that lays data out in columns. It holds the columns, the paging settings (items
    /// per page, header height, repetition on all pages), the row padding and the style overrides,
    /// and it carries runtime integration data as a jagged string array.
    /// </summary>
    [Serializable]
    public class Table : BaseLabelItem,
        ICloneable,
        IXmlSerializable,
        INotifyPropertyChanged
    {
        #region Fields
        private ObservableCollection<ColumnItem> _columns;
        private int _maxItemsPerPage;
        private int _maxHeaderHeight;
        private int _tableIntegrationID;
        private int _currentPage;
        private bool _duplicateOnAllPages;
        private ObservableCollection<AdditionalRowStyle> _AdditionalStyles;
        private string[][] _IntegrationData;
        /// <summary>
        /// Starts at 1, but ReadXml overwrites it with 0 when the RowPadding attribute is missing.
        /// </summary>
        private int _RowPadding = 1;
        #endregion

        #region Properties
        public Fontz DefaultFont { get; set; }
        #endregion

        #region Events
        #endregion

        #region Methods
        /// <summary>
        /// Defaults are six items per page, header height 25, colour off and integration ID 0. Both
        /// collections are assigned through their setters, so their CollectionChanged handlers are
        /// attached from the start.
        /// </summary>
        public Table() : base()
        {
            this.MaxItemsPerPage = 6;
            this.AdditionalStyles = new ObservableCollection<AdditionalRowStyle>();
            this.Columns = new ObservableCollection<ColumnItem>();
            this.MaxHeaderHeight = 25;
            this.isColorUsed = false;
            this.TableIntegrationID = 0;
        }
        #endregion

        #region Serializiation
        /// <summary>
        /// The table's own attributes are written before base.WriteXml and the child lists, because
        /// XmlWriter accepts attributes only before any child content. A Columns element holding
        /// each column and a CellStyles element holding each style follow.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            // Start writing Base Label Element

            writer.WriteStartElement(tmp);
            //  Size is Actual Width x Actual Height, Height is not yet Specified.
            writer.WriteAttributeString("MaxItemsPerPage", this._maxItemsPerPage.ToString());
            writer.WriteAttributeString("MaxHeaderHeight", this._maxHeaderHeight.ToString());
            writer.WriteAttributeString("IntgID", TableIntegrationID.ToString());
            writer.WriteAttributeString("DuplicateOnAllPages", this._duplicateOnAllPages.ToString());
            writer.WriteAttributeString("RowPadding", this._RowPadding.ToString());
            base.WriteXml(writer);

            writer.WriteStartElement("Columns");
            foreach (ColumnItem ci in this._columns)
            {
                ci.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteStartElement("CellStyles");
            foreach (AdditionalRowStyle ars in this._AdditionalStyles)
            {
                ars.WriteXml(writer);
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the table attributes, then the base item content, then the Columns and CellStyles
        /// lists. Loaded items are appended to whatever the collections already hold.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Strip out the Namespace.
            string tmp = NameSpaceName.CleanName(this.GetType());
            // Verify reader is at the correct element.
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == tmp)
            {
                // Read Base label properties from the Xml file.
                int tmpMax = 0;
                // TryParse sets 0 or false on a missing or bad attribute and replaces the initial
                // values; for example, a file without RowPadding yields 0, not 1.
                int.TryParse(reader["MaxItemsPerPage"], out tmpMax);
                int tmpMaxHeader = 0;
                int.TryParse(reader["MaxHeaderHeight"], out tmpMaxHeader);
                int tmpInt = 0;
                int.TryParse(reader["IntgID"], out tmpInt);
                bool duplicateOnAllPages = false;
                bool.TryParse(reader["DuplicateOnAllPages"], out duplicateOnAllPages);
                int tmpRowPad = 1;
                int.TryParse(reader["RowPadding"], out tmpRowPad);
                this._duplicateOnAllPages = duplicateOnAllPages;
                this._maxHeaderHeight = tmpMaxHeader;
                this._maxItemsPerPage = tmpMax;
                this._tableIntegrationID = tmpInt;
                // The fields are written directly, so these five settings raise no PropertyChanged
                // during loading.
                this._RowPadding = tmpRowPad;
                // Table is based on Standardized BaseLabel Item.
                base.ReadXml(reader);
                // Parse the Table Columns
                if (reader.LocalName == "Columns" &&
                    !reader.IsEmptyElement)
                {
                    reader.Read(); // Move to the start elements of the Chilren.
                    // The loop stops at the first end element or at a node named Columns. Only
                    // ColumnItem start elements become columns; any other node is skipped by the
                    // Read below.
                    while (reader.LocalName != "Columns" &&
                        reader.NodeType != XmlNodeType.EndElement)
                    {
                        if (reader.LocalName == "ColumnItem" &&
                            reader.NodeType == XmlNodeType.Element)
                        {
                            ColumnItem c = new ColumnItem();
                            c.ReadXml(reader);

                            // Adding through the collection lets the CollectionChanged handler
                            // hook the new column and raise Columns.
                            this._columns.Add(c);
                        }
                        reader.Read(); // eat this element.

                    }

                }
                // This Read also steps past an empty Columns element when the block above was
                // skipped.
                reader.Read();	//If the parser gets here, this is the end of the 'Columns' element.
                if (reader.LocalName == "CellStyles")
                {
                    if (!reader.IsEmptyElement)
                    {
                        reader.Read();
                        // Each AdditionalRowStyle reads itself. Other nodes are stepped over one
                        // Read at a time until the reader reaches a node named CellStyles.
                        while (reader.LocalName != "CellStyles")
                        {
                            if (reader.LocalName == "AdditionalRowStyle" &&
                                reader.NodeType == XmlNodeType.Element)
                            {
                                AdditionalRowStyle ars = new AdditionalRowStyle();
                                ars.ReadXml(reader);
                                _AdditionalStyles.Add(ars);
                            }
                            else
                            {
                                reader.Read();
                            }
                        }

                    }
                    reader.Read(); // Move to the end of the cellstyles element
                }

            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Moves the CollectionChanged handler from the old collection to the new one, so adding or
        /// removing a style raises AdditionalStyles. A null value leaves nothing hooked.
        /// </summary>
        public ObservableCollection<AdditionalRowStyle> AdditionalStyles
        {
            get { return _AdditionalStyles; }
            set
            {
                if (this._AdditionalStyles != null)
                {
                    this._AdditionalStyles.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_AdditionalStyles_CollectionChanged);
                }
                _AdditionalStyles = value;
                OnPropertyChanged("AdditionalStyles");
                if (this._AdditionalStyles != null)
                {
                    this._AdditionalStyles.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_AdditionalStyles_CollectionChanged);
                }
            }
        }

        void _AdditionalStyles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("AdditionalStyles");
        }

        public int RowPadding
        {
            get
            {
                return _RowPadding;
            }
            set
            {
                _RowPadding = value;
                OnPropertyChanged("RowPadding");
            }
        }

        public bool DuplicateOnAllPages
        {
            get
            {
                return this._duplicateOnAllPages;
            }
            set
            {
                this._duplicateOnAllPages = value;
                OnPropertyChanged("DuplicateOnAllPages");
            }
        }

        /// <summary>
        /// Runtime paging state; it is neither written to XML nor copied by Clone.
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return this._currentPage;
            }
            set
            {
                this._currentPage = value;
                OnPropertyChanged("CurrentPage");
            }
        }

        /// <summary>
        /// Row and column text supplied at runtime; it is not written to XML and not copied by
        /// Clone.
        /// </summary>
        public string[][] IntegrationData
        {
            get { return _IntegrationData; }
            set
            {
                _IntegrationData = value;
                OnPropertyChanged("IntegrationData");
            }
        }
        public int TableIntegrationID
        {
            get
            {
                return this._tableIntegrationID;
            }
            set
            {
                this._tableIntegrationID = value;
                OnPropertyChanged("TableIntegrationID");
            }
        }

        /// <summary>
        /// Copies the settings and deep-clones the border, colours, position, rotation, each style
        /// and each column. UniqueId is kept, so the copy has the same identity string.
        /// DefaultFont, CurrentPage and IntegrationData stay at their defaults in the copy.
        /// </summary>
        public Object Clone()
        {
            Table tbl = new Table();
            tbl.Border = (Borders)this.Border.Clone();
            tbl.Colors = (Colors)this.Colors.Clone();
            tbl.TableIntegrationID = this.TableIntegrationID;
            tbl.NickName = this.NickName;
            tbl.isColorUsed = this.isColorUsed;
            tbl.isPositionUsed = this.isPositionUsed;
            tbl.isRotationUsed = this.isRotationUsed;
            tbl.MaxHeaderHeight = this.MaxHeaderHeight;
            tbl.MaxItemsPerPage = this.MaxItemsPerPage;
            tbl.RowPadding = this.RowPadding;
            tbl.DuplicateOnAllPages = this.DuplicateOnAllPages;
            tbl.Position = (Position)this.Position.Clone();
            tbl.Rotation = (Rotations)this.Rotation.Clone();
            tbl.UniqueId = this.UniqueId;
            foreach (AdditionalRowStyle ars in this.AdditionalStyles)
            {
                tbl.AdditionalStyles.Add((AdditionalRowStyle)ars.Clone());
            }
            foreach (ColumnItem ci in this.Columns)
            {
                tbl.Columns.Add((ColumnItem)ci.Clone());
            }

            return tbl;
        }

        public int MaxItemsPerPage
        {
            get
            {
                return this._maxItemsPerPage;
            }
            set
            {
                this._maxItemsPerPage = value;
                OnPropertyChanged("MaxItemsPerPage");
            }
        }

        public int MaxHeaderHeight
        {
            get
            {
                return this._maxHeaderHeight;
            }
            set
            {
                this._maxHeaderHeight = value;
                OnPropertyChanged("MaxHeaderHeight");
            }
        }

        /// <summary>
        /// Moves the CollectionChanged handler to the new collection. Only columns added afterwards
        /// get the per-column PropertyChanged hook; columns already inside the assigned collection
        /// are not hooked.
        /// </summary>
        public ObservableCollection<ColumnItem> Columns
        {
            get
            {
                return this._columns;
            }
            set
            {
                if (this._columns != null)
                {
                    this._columns.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_columns_CollectionChanged);
                }
                this._columns = value;
                OnPropertyChanged("Columns");
                this._columns.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_columns_CollectionChanged);
            }
        }

        /// <summary>
        /// Hooks columns on Add and unhooks them on Remove, so each column's property changes reach
        /// Table_PropertyChanged. Other actions, such as Replace or Reset, change no hooks. Every
        /// call ends with a Columns notification.
        /// </summary>
        void _columns_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (e.OldItems != null)
                {
                    foreach (object item in e.OldItems)
                    {
                        if (item is ColumnItem)
                        {
                            ((ColumnItem)item).PropertyChanged -= new PropertyChangedEventHandler(Table_PropertyChanged);
                        }
                    }
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                if (e.NewItems != null)
                {
                    foreach (object item in e.NewItems)
                    {
                        if (item is ColumnItem)
                        {
                            ((ColumnItem)item).PropertyChanged += new PropertyChangedEventHandler(Table_PropertyChanged);
                        }
                    }
                }
            }
            OnPropertyChanged("Columns");
        }

        /// <summary>
        /// Reports any property change of any hooked column as a change of Columns, so listeners
        /// refresh the whole table.
        /// </summary>
        void Table_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Columns");
        }

        /// <summary>
        /// Removes every column whose ID equals id and returns the result of the last Remove, or
        /// false when none matched. ToList takes a snapshot first, because removing from the
        /// collection while the Where query is still enumerating it would throw. Columns is raised
        /// here and also by the collection handler.
        /// </summary>
        public bool RemoveColumn(string id)
        {
            bool ret = false;
            if (this.Columns.Count(k => k.ID == id) > 0)
            {
                foreach (ColumnItem c in this.Columns.Where(k => k.ID == id).ToList())
                {
                    ret = this.Columns.Remove(c);
                }

            }
            OnPropertyChanged("Columns");
            return ret;
        }

        public bool RemoveColumn(ColumnItem c)
        {

            bool ret = this.Columns.Remove(c);
            OnPropertyChanged("Columns");
            return ret;

        }

        /// <summary>
        /// Hooking and notification happen in the CollectionChanged handler, so this method needs
        /// nothing more.
        /// </summary>
        public void AddColumn(ColumnItem c)
        {
            this.Columns.Add(c);
        }

        /// <summary>
        /// Looks up a style in priority order: an exact row and column match, then a whole-row
        /// style stored with Column -1, else a new default that is not added to the list. With
        /// styles (row 2, column -1) and (row 2, column 3), asking for (2,3) returns the second,
        /// (2,1) the first and (4,0) a new one. Among duplicates, the earliest in the collection
        /// wins.
        /// </summary>
        public AdditionalRowStyle GetAddtionalStyle(int row, int col)
        {
            if (this.AdditionalStyles.Count(k => k.Column == col && k.Row == row) > 0)
            {
                return this.AdditionalStyles.Where(k => k.Column == col && k.Row == row).ToArray()[0];
            }
            else if (this.AdditionalStyles.Count(k => k.Column == -1 && k.Row == row) > 0)
            {
                return this.AdditionalStyles.Where(k => k.Column == -1 && k.Row == row).ToArray()[0];
            }
            return new AdditionalRowStyle();
        }
        #endregion
    }
    #endregion
    #region TemplateItemBase
    /// <summary>
    /// Supplies the PropertyChanged event and its raiser for ColumnItem, Padding and
    /// ColumnHeaderItem. Table attaches to this event on each ColumnItem.
    /// </summary>
    [Serializable]
    public class TableItemBase
    {
        // Must declare the event.
        public event PropertyChangedEventHandler PropertyChanged;

        // This method raises the PropertyChanged event
        // It's always a good idea to have a separate method (rather than just inlining it)
        protected void OnPropertyChanged(string propertyname)
        {

            // Copy event to avoid race conditions anything could happen after null-check, so copy the event to a local variable
            PropertyChangedEventHandler tmp = PropertyChanged;

            // Raise event if something is attached to it
            if (tmp != null)
            {
                tmp(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
    #endregion
}
