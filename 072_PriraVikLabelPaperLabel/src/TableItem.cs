/*
 * Defines plain table data holders and a per-cell style override. TableRowData keeps every cell as
 * a string, and TableData groups rows under an integration ID. AdditionalRowStyle targets one row
 * and column. It pairs each style (alignment, background colour, border, font) with a flag saying
 * whether that style overrides. It raises change events on each set and serializes flags and
 * values as attributes, with border and font as child elements.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace PriraVik.Label.PaperLabel
{
    public class TableRowData
    {
        public List<string> Items { get; set; }

        public TableRowData()
        {
            this.Items = new List<string>();
        }

        /// <summary>
        /// Null becomes an empty string and other values are stored through ToString, so 5, null
        /// and "a" give "5", "" and "a". The list is recreated if it was set to null.
        /// </summary>
        public void Add(object o)
        {
            if (this.Items == null)
            {
                this.Items = new List<string>();
            }
            if (o == null)
            {
                Items.Add("");
            }
            else
            {
                Items.Add(o.ToString());
            }
        }

        /// <summary>
        /// Also restores a list that was set to null, so Clear leaves an empty list either way.
        /// </summary>
        public void Clear()
        {
            if (this.Items == null)
            {
                this.Items = new List<string>();
            }
            Items.Clear();
        }

        /// <summary>
        /// Adds each element in order through the single-object Add, with the same null handling.
        /// </summary>
        public void Add(object[] o)
        {
            foreach (object t in o)
            {
                Add(t);
            }
        }
    }

    public class TableData
    {
        public int IntegrationID { get; set; }
        public List<TableRowData> Data { get; set; }

        public TableData()
        {
            // -1 until a caller assigns an ID.
            IntegrationID = -1;
            Data = new List<TableRowData>();
        }
    }

    [Serializable]
    public class AdditionalRowStyle : TableItemBase, ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Both start at -1 in the constructor.
        /// </summary>
        private int _row;
        private int _column;

        private bool _AlignmentOverrideEnabled;
        private HorizontalAlignment _Alignment;
        private bool _ColorOverrideEnabled;
        private Colour _CellBackground;
        private bool _BorderOverrideEnabled;
        private Borders _border;
        private bool _FontOverrideEnabled;
        private Fontz _Font;
        private string _UniqueID;
        private bool _BlankCellEnabled;

        #region Style Formatting Options

        /// <summary>
        /// Writes attributes first, then the border element, then the font element; ReadXml depends
        /// on exactly this order. Booleans are written as "True" or "False", which bool.TryParse
        /// reads back.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(elementName);
            string rt = _row.ToString();
            string clm = _column.ToString();
            writer.WriteAttributeString("Row", rt);
            writer.WriteAttributeString("Column", clm);
            writer.WriteAttributeString("AlignmentOverrideEnabled", _AlignmentOverrideEnabled.ToString());
            writer.WriteAttributeString("Alignment", _Alignment.ToString());
            writer.WriteAttributeString("ColorOverrideEnabled", _ColorOverrideEnabled.ToString());
            writer.WriteAttributeString("Color", _CellBackground.FormatString());
            writer.WriteAttributeString("BorderOverrideEnabled", _BorderOverrideEnabled.ToString());
            writer.WriteAttributeString("FontOverrideEnabled", _FontOverrideEnabled.ToString());
            writer.WriteAttributeString("UniqueId", _UniqueID);
            writer.WriteAttributeString("BlankCellEnabled", _BlankCellEnabled.ToString());
            _border.WriteXml(writer);
            _Font.WriteXml(writer);
            
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == elementName)
            {
                string clm = reader["Column"];
                string rt = reader["Row"];
                string aoe = reader["AlignmentOverrideEnabled"];
                string ah = reader["Alignment"];
                string coe = reader["ColorOverrideEnabled"];
                string co = reader["Color"];
                string boe = reader["BorderOverrideEnabled"];
                string fe = reader["FontOverrideEnabled"];
                string uid = reader["UniqueId"];
                string beb = reader["BlankCellEnabled"];
                // A value that is missing or fails to parse leaves its field at the type default
                // (0, false, or the enum's zero value). Fields are set directly, so no change
                // events fire.
                int.TryParse(rt, out _row);
                int.TryParse(clm, out _column);
                bool.TryParse(aoe, out _AlignmentOverrideEnabled);
                Enum.TryParse<HorizontalAlignment>(ah, out _Alignment);
                bool.TryParse(coe, out _ColorOverrideEnabled);
                _CellBackground.ParseString(co);
                bool.TryParse(boe, out _BorderOverrideEnabled);
                bool.TryParse(fe, out _FontOverrideEnabled);
                _UniqueID = uid;
                bool.TryParse(beb, out _BlankCellEnabled);
                // Each Read steps one node: from the start tag to the border element, then to the
                // font element, then beyond it. This matches WriteXml's order. It relies on each
                // child's ReadXml leaving the reader where one more Read reaches the next element.
                reader.Read();
                _border.ReadXml(reader);
                reader.Read();
                _Font.ReadXml(reader);
                reader.Read();
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        #endregion

        public bool BlankCellEnabled { get { return _BlankCellEnabled; } set { _BlankCellEnabled = value; OnPropertyChanged("BlankCellEnabled"); } }

        public AdditionalRowStyle()
        {
            _row = -1;
            _column = -1;
            _Alignment = HorizontalAlignment.Left;
            _AlignmentOverrideEnabled = false;
            _ColorOverrideEnabled = false;
            // The background starts white, and the ID is a fresh "Style_" GUID.
            _CellBackground = ColorConverters.Convert(System.Windows.Media.Colors.White);
            _border = new Borders();
            _BorderOverrideEnabled = false;
            _FontOverrideEnabled = false;
            _Font = new Fontz();
            _UniqueID = "Style_" + Guid.NewGuid().ToString();
            BlankCellEnabled = false;
        }

        /// <summary>
        /// Border, background and font are cloned into new objects. UniqueID is not copied, so the
        /// copy keeps the new GUID from its constructor.
        /// </summary>
        public object Clone()
        {
            AdditionalRowStyle temp = new AdditionalRowStyle()
            {
                Alignment = this.Alignment,
                AlignmentOverrideEnabled = this.AlignmentOverrideEnabled,
                Border = (Borders)Border.Clone(),
                BorderOverrideEnabled = this.BorderOverrideEnabled,
                Row = this.Row,
                Column = this.Column,
                ColorOverrideEnabled = this.ColorOverrideEnabled,
                CellBackground = (Colour)this.CellBackground.Clone(),
                FontOverrideEnabled = this.FontOverrideEnabled,
                Font = (Fontz)this.Font.Clone(),
                BlankCellEnabled = this.BlankCellEnabled
            };
            return temp;
        }

        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; OnPropertyChanged("UniqueID"); } }

        public Fontz Font { get { return _Font; } set { _Font = value; OnPropertyChanged("Font"); } }
        public bool FontOverrideEnabled { get { return _FontOverrideEnabled; } set { _FontOverrideEnabled = value; OnPropertyChanged("FontOverrideEnabled"); } }

        public Borders Border { get { return _border; } set { _border = value; OnPropertyChanged("Border"); } }
        public bool BorderOverrideEnabled { get { return _BorderOverrideEnabled; } set { _BorderOverrideEnabled = value; OnPropertyChanged("BorderOverrideEnabled"); } }

        public bool AlignmentOverrideEnabled { get { return _AlignmentOverrideEnabled; } set { _AlignmentOverrideEnabled = value; OnPropertyChanged("AlignmentOverrideEnabled"); } }

        public Colour CellBackground { get { return _CellBackground; } set { _CellBackground = value; OnPropertyChanged("CellBackground"); } }
        public bool ColorOverrideEnabled { get { return _ColorOverrideEnabled; } set { _ColorOverrideEnabled = value; OnPropertyChanged("ColorOverrideEnabled"); } }

        public HorizontalAlignment Alignment { get { return _Alignment; } set { _Alignment = value; OnPropertyChanged("Alignment"); } }
        public int Column { get { return _column; } set { _column = value; OnPropertyChanged("Column"); } }
        public int Row { get { return _row; } set { _row = value; OnPropertyChanged("Row"); } }

    }
}
