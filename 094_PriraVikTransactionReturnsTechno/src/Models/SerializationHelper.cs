/*
 * Turns an object into XML text with XmlSerializer and catches any failure, returning an empty
 * string instead, so callers get either complete XML or nothing. A private helper gives the Base64
 * form of a string's UTF-8 bytes.
 */
#region using directives
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
#endregion

//Namespace
namespace PriraVik.Transaction.ReturnsTechnology.Models
{
    /// <summary>
    /// Summary description for SerializationHelper.
    /// </summary>
    public static class SerializationHelper
    {
        #region Serializes an Object
        /// <summary>
        /// This method serializes an object
        /// </summary>
        /// <param name="obj">The object to serialize</param>
        /// <returns>A XML string representing the object</returns>
        public static string SerializeObject(object obj)
        {
            string xml = "";
            try
            {
                StringBuilder strSend = new StringBuilder();
                // The runtime type is used, so the concrete class is serialized; a null obj throws
                // here and the method returns an empty string.
                Type objectType = obj.GetType();
                using (StringWriter strWriter = new StringWriter(strSend))
                {
                    XmlSerializer serializer = new XmlSerializer(objectType);
                    serializer.Serialize(strWriter, obj);
                }
                // Read after the writer's using block, so all output is already in the builder.
                xml = strSend.ToString();
            }
            catch
            {

            }
            return xml;
        }
        #endregion

        private static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
    }
}
