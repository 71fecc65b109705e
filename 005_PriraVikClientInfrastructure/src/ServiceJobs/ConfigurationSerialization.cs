/*
 * Converts an object of type T to and from XML text with XmlSerializer, leaving out the UTF-16 XML
 * declaration when writing and putting it back before reading. Deserialize first runs the input
 * through the same CleanStart trim that Serialize uses, so text with or without the declaration
 * reads back the same way.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Client.Infrastructure.ServiceJobs
{
    public static class ConfigurationSerialization<T>
    {
        public static string Serialize(T item)
        {
            StringBuilder s = new StringBuilder();
            using (StringWriter writer = new StringWriter(s))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(writer, item);
            }
            // StringWriter reports UTF-16, so the declaration the serializer writes is exactly the
            // one CleanStart removes.
            return CleanStart(s.ToString());
        }

        private static string CleanStart(string s)
        {
            s = s.Replace(@"<?xml version=""1.0"" encoding=""utf-16""?>", "");
            // Drops leading line breaks one at a time, and Trim also strips any other surrounding
            // whitespace on each pass.
            while (s.StartsWith("\r") || s.StartsWith("\n"))
                s = s.Substring(1).Trim();
            return s;
        }

        public static T Deserialize(string s)
        {

            // T needs a public parameterless constructor. This instance is returned when parsing
            // throws, after the message has been written to the console.
            T t = Activator.CreateInstance<T>();
            try
            {
                s = CleanStart(s);
                s = s = @"<?xml version=""1.0"" encoding=""utf-16""?>" + System.Environment.NewLine + s;
                using (StringReader reader = new StringReader(s))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    t = (T)serializer.Deserialize(reader);
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return t;
        }
    }
}
