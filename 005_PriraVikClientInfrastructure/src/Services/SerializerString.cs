using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Writes an object to XML text and reads it back, with the extra types its members need.
    /// </summary>
    public static class SerializerString
    {
        public static string Save(object item, Type[] extraTypes = null)
        {
            var serializer = new XmlSerializer(item.GetType(), extraTypes ?? new Type[0]);
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, item);
                return writer.ToString();
            }
        }

        public static object Load(string xml, Type type, Type[] extraTypes = null)
        {
            var serializer = new XmlSerializer(type, extraTypes ?? new Type[0]);
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
