/*
 * Converts objects to and from XML text with XmlSerializer. PackageBusinessLogic uses it to store
 * file and directory property lists as XML parts of an archive and to read them back after
 * extraction.
 */
namespace PriraVik.Compression
{
    using System;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using System.IO;




    /// <summary>
    /// Provides functionality to convert an object into an xml string and back.
    /// </summary>
    internal class XMLObjectConversionBusinessLogic
    {
        /// <summary>
        /// Serializes into a UTF-8 memory stream, then reads every byte from the start and decodes
        /// it as one string with surrounding whitespace trimmed. Both the stream and the writer are
        /// closed even when serialization throws.
        /// </summary>
        internal string ToXMLGeneric<T>(T obj)
        {
            string data = string.Empty;
            MemoryStream s = null;
            TextWriter tw = null;

            try
            {
                s = new MemoryStream();
                tw = new StreamWriter(s, Encoding.UTF8);

                XmlSerializer xs = new XmlSerializer(typeof(T));
                xs.Serialize(tw, obj);

                // Now convert byte array back to a clean string (StringStructure) for XML
                int nBytes = (int)s.Length;
                byte[] byteDataArray = new byte[nBytes];
                s.Seek(0, SeekOrigin.Begin);
                s.Read(byteDataArray, 0, nBytes);
                UTF8Encoding utf = new UTF8Encoding();
                data = utf.GetString(byteDataArray).Trim();
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
                if (tw != null)
                {
                    tw.Close();
                }
            }
            return data;
        }

        /// <summary>
        /// Deserializes through an XmlTextReader with DTD processing prohibited, so a document
        /// carrying a DTD is rejected with an exception. The caller casts the returned object to
        /// the expected type.
        /// </summary>
        internal object ToObjectGenericType(string xml, Type objectType)
        {
            object xmlObj = null;
            StringReader sr = null;
            XmlTextReader txtr = null;

            try
            {
                XmlSerializer s = new XmlSerializer(objectType);
                sr = new StringReader(xml);
                txtr = new XmlTextReader(sr);
                txtr.DtdProcessing = DtdProcessing.Prohibit;

                xmlObj = (object)s.Deserialize(txtr);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
                if (txtr != null)
                {
                    txtr.Close();
                }
            }
            return xmlObj;
        }
    }
}
