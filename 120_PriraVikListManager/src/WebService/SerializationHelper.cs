/*
 * Turns objects into XML text with XmlSerializer for transaction logging, returning an empty
 * string instead of throwing whenever serialization fails.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.ListManager.WebService
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Serializes by the runtime type rather than the declared object type, so derived
        /// properties are included. A null argument or a type XmlSerializer cannot handle ends in
        /// the catch and yields "".
        /// </summary>
        public static string SerializeObject(object obj)
        {
            string retString = "";
            try
            {
                StringBuilder sb = new StringBuilder();
                Type objtype = obj.GetType();
                using (StringWriter textWriter = new StringWriter(sb))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(objtype);
                    xmlSerializer.Serialize(textWriter, obj);

                }
                retString = sb.ToString();
            }
            catch (Exception ex)
            {

            }
            return retString;
        }
        /// <summary>
        /// Returns the UTF-8 bytes of the text encoded as Base64.
        /// </summary>
        static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
    }
}
