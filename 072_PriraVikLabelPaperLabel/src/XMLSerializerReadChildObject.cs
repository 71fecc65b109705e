// Used by the ReadXml of PaperLabel, Stacked, StackedItem and ColumnItem:
// reads the item element the reader stands on into a new object of the type
// whose CleanName is the element's name.
using System;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabel
{
    public static class XMLSerializerReadChildObject
    {
        /// <summary>
        /// Returns null, and reads nothing, when the reader is not on an element or the element
        /// names no IXmlSerializable type of this assembly. The item's ReadXml leaves the reader on
        /// its last node, as the callers expect before their next Read.
        /// </summary>
        public static object Read(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
                return null;

            Type t = typeof(XMLSerializerReadChildObject).Assembly.GetType(NameSpaceName.Name + reader.LocalName);
            if (t == null || !typeof(IXmlSerializable).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                return null;

            IXmlSerializable item = (IXmlSerializable)Activator.CreateInstance(t);
            item.ReadXml(reader);
            return item;
        }
    }
}
