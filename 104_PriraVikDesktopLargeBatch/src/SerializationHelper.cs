/*
 * Converts any object to an XML string with XmlSerializer, returning an empty string when that
 * fails.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Desktop.LargeBatch
{
    public static class SerializationHelper
    {
        /// <summary>
        /// The serializer is built for the runtime type, not the declared one. Any exception,
        /// including from a null argument or a type XmlSerializer cannot handle, is swallowed and
        /// yields "". Because StringWriter reports UTF-16, the XML declaration names utf-16.
        /// </summary>
        public static string SerializeObject(object obj)
        {
            string result = "";
            try
            {
                StringBuilder sb = new StringBuilder();

                System.Type type = obj.GetType();
                using (System.IO.StringWriter stringWriter = new System.IO.StringWriter(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    serializer.Serialize(stringWriter, obj);
                }
                result = sb.ToString();
            }
            catch (Exception)
            {
            }
            return result;
        }

        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
    }
}
