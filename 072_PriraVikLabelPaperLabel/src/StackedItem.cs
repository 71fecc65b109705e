/*
 * Wraps one label element placed in a stack, with its horizontal alignment, padding and ID.
 * Assigning Item through the property switches off the child's own position and rotation use,
 * through a handler the constructor attaches to this object's PropertyChanged. WriteXml nests the
 * child's XML inside this element, and ReadXml rebuilds it through XMLSerializerReadChildObject.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class StackedItem : INotifyPropertyChanged, ICloneable, IXmlSerializable
    {
        private Padding _padding;
        private object _item;
        private HorizontalAlignment _alignment;
        private string _ID;

        public string UniqueID { get { return _ID; } set { _ID = value; OnPropertyChanged("UniqueID"); } }

        public HorizontalAlignment Alignment { get { return _alignment; } set { _alignment = value; OnPropertyChanged("Alignment"); } }
        public Padding Padding { get { return _padding; } set { _padding = value; OnPropertyChanged("Padding"); } }
        public object Item { get { return _item; } set { _item = value; OnPropertyChanged("Item"); } }

        /// <summary>
        /// Returns "NULL" when there is no item. Otherwise it uses the designerItems entry for the
        /// item's type if there is one. Failing that, it takes the class name after the last dot,
        /// uppercased with "ITEM" removed, so RichTextItem becomes "RICHTEXT".
        /// </summary>
        public String ContentType
        {
            get
            {
                if (Item == null)
                {
                    return "NULL";
                }
                else
                {
                    Type t = Item.GetType();
                    if (EnumDictionary.designerItems.ContainsKey(t))
                    {
                        return EnumDictionary.designerItems[t];
                    }
                    else
                    {
                        string s = Item.GetType().ToString();
                        int intStart = s.LastIndexOf(".");
                        return s.Substring(intStart + 1).ToUpper().Replace("ITEM", "");
                    }
                }
            }
        }

        public StackedItem()
        {
            this.Padding = new Padding();
            Item = null;
            UniqueID = UniqueIDs.CreateID("StackedItem");
            // The subscription comes after Item is set to null, so the handler runs only for later
            // assignments.
            this.PropertyChanged += new PropertyChangedEventHandler(StackedItem_PropertyChanged);
        }

        private void StackedItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Item" && Item != null && Item is BaseLabelItem)
            {
                ((BaseLabelItem)Item).isPositionUsed = false;
                ((BaseLabelItem)Item).isRotationUsed = false;
            }
        }

        public object Clone()
        {
            StackedItem s = new StackedItem();
            s.Alignment = this.Alignment;
            // Cloneable items are deep copied. Anything else is shared by reference between the
            // original and the copy.
            if (Item != null && typeof(ICloneable).IsAssignableFrom(Item.GetType()))
            {
                s.Item = ((ICloneable)Item).Clone();
            }
            else
            {
                s.Item = Item;
            }
            s.Padding = (Padding)this.Padding.Clone();
            // Overwrites the fresh ID made by the constructor, so the clone carries the same
            // UniqueID.
            s.UniqueID = this.UniqueID;
            return s;
        }

        public void WriteXml(XmlWriter writer)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("Padding", _padding.FormatString());
            writer.WriteAttributeString("ID", _ID);
            writer.WriteAttributeString("HorAlignment", _alignment.ToString());

            if (_item is IXmlSerializable)
            {
                ((IXmlSerializable)_item).WriteXml(writer);
            }
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == elementName)
            {
                // Fields are written directly, so the Item handler does not run for a child read
                // here, and its position and rotation flags stay as read. Padding is parsed into
                // the instance the constructor created.
                _padding.ParseString(reader["Padding"]);
                _ID = reader["ID"];
                Enum.TryParse<HorizontalAlignment>(reader["HorAlignment"], out _alignment);

                // For a non-empty element, Read moves to the first child node, which goes to the
                // child reader. An empty element leaves Item unchanged.
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    object item = XMLSerializerReadChildObject.Read(reader);
                    _item = item;
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
