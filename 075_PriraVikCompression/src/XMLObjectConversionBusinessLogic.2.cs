/*
 * Converts objects to and from XML strings with XmlSerializer; PackageBusinessLogic uses it to
 * write and read its lists of FileProperties.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Compression
{
    internal class XMLObjectConversionBusinessLogic
    {
        /// <summary>
        /// Serializes into a UTF-8 memory stream, copies the stream's bytes into an array, decodes
        /// them and trims surrounding whitespace; the caller writes the result to a file.
        /// </summary>
        internal string ToXMLGeneric<T>(T obj)
        {
            string xmlRetString = string.Empty;
            MemoryStream ms = null;
            TextWriter tw = null;

            try
            {
                ms = new MemoryStream();
                tw = new StreamWriter(ms, Encoding.UTF8);

                XmlSerializer x = new XmlSerializer(typeof(T));
                x.Serialize(tw, obj);
                int count = (int)ms.Length;
                byte[] arr = new byte[count];
                ms.Seek(0, SeekOrigin.Begin);

                ms.Read(arr, 0, count);

                UTF8Encoding utf = new UTF8Encoding();
                xmlRetString = utf.GetString(arr).Trim();
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
                if (tw != null)
                {
                    tw.Close();
                }
            }

            return xmlRetString;
        }
        /// <summary>
        /// Returns object, so the caller casts it. DTD processing is prohibited and no resolver is
        /// set, so the list text cannot pull in external entities or documents. Deserialization
        /// errors propagate after both readers are closed.
        /// </summary>
        internal object ToObjectGenericType(string xml, Type objectType)
        {
            object obj = null;
            StringReader strReader = null;
            XmlTextReader xmlReader = null;

            try
            {
                XmlSerializer deserializer = new XmlSerializer(objectType);
                strReader = new StringReader(xml);
                xmlReader = new XmlTextReader(strReader);
                xmlReader.DtdProcessing = DtdProcessing.Prohibit;
                xmlReader.XmlResolver = null;
                obj = deserializer.Deserialize(xmlReader);
            }
            finally
            {
                if (strReader != null)
                {
                    strReader.Close();
                }
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }

            return obj;
        }
    }
}
