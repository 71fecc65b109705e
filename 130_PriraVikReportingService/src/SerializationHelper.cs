/*
 * Static helpers that turn objects into XML or JSON text and read XML back from files. Each public
 * method catches all exceptions, so failures show up only as an empty string, a null result or a
 * file that was not written, never as a thrown error.
 */
using PriraVik.Client.Infrastructure;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Xml.Serialization;


namespace PriraVik.Reporting.Service
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Serializes with XmlSerializer for the object's runtime type, writes the text over the
        /// file, then calls FileIOSecurity.AdjustReadWriteFile on it; a null object throws inside
        /// the try and nothing is written.
        /// </summary>
        public static void SerializeObjectToFile(object obj, string fileSpec)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                Type objType = obj.GetType();
                using (System.IO.StringWriter stringWriter = new System.IO.StringWriter(builder))
                {
                    XmlSerializer serializer = new XmlSerializer(objType);
                    serializer.Serialize(stringWriter, obj);
                }
                string innerAsString = builder.ToString();
                System.IO.File.WriteAllText(fileSpec, innerAsString);
				FileIOSecurity.AdjustReadWriteFile(fileSpec);
			}
			catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the XML text for the object's runtime type, or an empty string when obj is null
        /// or serialization fails.
        /// </summary>
        public static string SerializeObjectToString(object obj)
        {
            string s = "";

            try
            {
                StringBuilder builder = new StringBuilder();
                Type objType = obj.GetType();
                using (System.IO.StringWriter stringWriter = new System.IO.StringWriter(builder))
                {
                    XmlSerializer serializer = new XmlSerializer(objType);
                    serializer.Serialize(stringWriter, obj);
                }
                s = builder.ToString();              
            }
            catch (Exception)
            {
            }

            return s;
        }

        private static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Expects the file to hold Base64 text of UTF-8 XML: it decodes first, then deserializes
        /// as the given type. A missing file, bad Base64 or XML that does not match the type all
        /// return null.
        /// </summary>
        public static object DeserializeObject(string fileSpec, Type type)
        {
            object newObject;
            try
            {
                if (System.IO.File.Exists(fileSpec))
                {
                    string serializedData = System.IO.File.ReadAllText(fileSpec);
                    serializedData = Base64Decode(serializedData);
                    using (var stringReader = new System.IO.StringReader(serializedData))
                    {
                        XmlSerializer serializer = new XmlSerializer(type);
                        newObject = serializer.Deserialize(stringReader);
                        return newObject;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// A null payload gives an empty string rather than the JSON text null.
        /// </summary>
        public static string SerializeObjectJSON(object payload)
        {
            string payloadJSON = "";
            try
            {
                if (payload != null)
                    payloadJSON = JsonConvert.SerializeObject(payload);
            }
            catch (Exception)
            {
            }

            return payloadJSON;
        }
    }
}
