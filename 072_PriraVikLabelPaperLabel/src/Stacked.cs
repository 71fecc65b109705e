/*
 * Groups StackedItem children under one container with an orientation and an optional fixed width,
 * on top of the base label item's data. Clone copies the children through their own Clone.
 * WriteXml emits a StackedItems wrapper after the base content, and ReadXml walks it back in that
 * same order, so the two must change together.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace PriraVik.Label.PaperLabel
{
    [Serializable]
    public class Stacked : BaseLabelItem, ICloneable, IXmlSerializable
    {
        private ObservableCollection<StackedItem> _items;
        private Orientation _orientation;

        /// <summary>
        /// No value means no fixed width. The DefinedWidth getter also reports a stored -1 as no
        /// value.
        /// </summary>
        private int? _definedWidth;


        public Fontz defaultFont { get; set; }

        public Stacked()
        {
            _items = new ObservableCollection<StackedItem>();
            _orientation = PriraVik.Label.PaperLabel.Orientation.Vertical;

            isColorUsed = false;
            isOpacityUsed = false;
        }

        /// <summary>
        /// Position, rotation and children are copied. Border and Colors are the same objects in
        /// the original and the copy, so a change to either shows in both.
        /// </summary>
        public object Clone()
        {
            Stacked item = new Stacked();
            item.Border = Border;
            item.Colors = Colors;
            item.isColorUsed = this.isColorUsed;
            item.isPositionUsed = this.isPositionUsed;
            item.isRotationUsed = this.isRotationUsed;
            item.isOpacityUsed = this.isOpacityUsed;
            item.Orientation = Orientation;
            item.Position = (Position)this.Position.Clone();
            item.Rotation = (Rotations)this.Rotation.Clone();
            item.UniqueId = UniqueId;
            item._definedWidth = _definedWidth;

            foreach (StackedItem child in Items)
            {
                item.Items.Add((StackedItem)child.Clone());
            }
            return item;
        }

        public void WriteXml(XmlWriter writer)
        {
            string elementName = NameSpaceName.CleanName(this.GetType());
            writer.WriteStartElement(elementName);
            writer.WriteAttributeString("Orientation", _orientation.ToString());
            // A missing width is written as the literal "NULL", which ReadXml maps back to no
            // value.
            if (_definedWidth.HasValue)
            {
                writer.WriteAttributeString("DefinedWidth", _definedWidth.Value.ToString());
            }
            else
            {
                writer.WriteAttributeString("DefinedWidth", "NULL");
            }
            base.WriteXml(writer);

            writer.WriteStartElement("StackedItems");
            foreach (var item in _items)
            {
                if (item is IXmlSerializable)
                {
                    ((IXmlSerializable)item).WriteXml(writer);
                }
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        public void ReadXml(XmlReader reader)
        {
            String elementName = NameSpaceName.CleanName(this.GetType());
            if (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == elementName)
            {
                // A missing or unknown orientation sets _orientation to the enum's zero value, not
                // to Vertical.
                Enum.TryParse<Orientation>(reader["Orientation"], out _orientation);


                String width = reader["DefinedWidth"];
                if (width == null || width == "NULL")
                {
                    _definedWidth = null;
                }
                else
                {
                    // A width other than "NULL" that fails to parse becomes 0, not no value.
                    int tmp = 0;
                    int.TryParse(width, out tmp);
                    _definedWidth = tmp;
                }

                base.ReadXml(reader);
                // Children are read only if base.ReadXml leaves the reader on the StackedItems
                // element. The first Read steps inside it. An immediate end tag of StackedItems or
                // Stacked means there are no children.
                if (reader.LocalName == "StackedItems")
                {
                    reader.Read();
                    if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "StackedItems")
                    {
                        return;
                    }
                    if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "Stacked")
                    {
                        return;
                    }
                    // Walks nodes until the StackedItems end tag. Each StackedItem start tag is
                    // handed to XMLSerializerReadChildObject.Read, and only results that are
                    // StackedItem are kept. All other nodes are passed over by Read.
                    while (reader.LocalName != "StackedItems")
                    {
                        if (reader.LocalName == "StackedItem" && reader.NodeType == XmlNodeType.Element)
                        {
                            object item = XMLSerializerReadChildObject.Read(reader);
                            if (item != null && item is StackedItem)
                            {
                                _items.Add((StackedItem)item);
                            }
                        }
                        reader.Read();
                    }
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public Orientation Orientation { get { return _orientation; } set { _orientation = value; OnPropertyChanged("Orientation"); } }
        /// <summary>
        /// The getter maps -1 to no width, while the setter stores whatever is passed, including
        /// -1.
        /// </summary>
        public int? DefinedWidth
        {
            get
            {
                if (_definedWidth == -1)
                {
                    return null;
                }
                return _definedWidth;
            }
            set
            {
                _definedWidth = value;
                OnPropertyChanged("DefinedWidth");
            }
        }

        public ObservableCollection<StackedItem> Items { get { return _items; } set { _items = value; OnPropertyChanged("Items"); } }
        

    }
}
