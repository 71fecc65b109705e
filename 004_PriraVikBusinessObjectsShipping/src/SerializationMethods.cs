/*
 * Writes objects to text files as XML that is UTF-8 encoded and then Base64-encoded, and reads
 * such files back. SerializeShipmentAndReply and SerializeObject build the XML in memory with
 * XmlSerializer, pass it through Base64Encode and call FileIOSecurity.AdjustReadWriteFile on each
 * written path. DeserializeObject reverses this with Base64Decode, so it reads only files in this
 * same format. Every public method catches all exceptions, so a failure shows up only as a file
 * not written or a null result.
 */
#region = ADDITIONAL USING STATEMENTS =
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
#endregion = ADDITIONAL USING STATEMENTS =

namespace PriraVik.BusinessObjects.Shipping
{
    public static class SerializationMethods
    {
        /// <summary>
        /// Serializes the shipment and its reply next to each other in the label printer's save folder.
        /// </summary>
        /// <param name="shipment"></param>
        /// <param name="reply"></param>
        public static void SerializeShipmentAndReply(Shipment shipment, ShipmentReply reply)
        {
            string fileSpec = "";
            try
            {
                fileSpec = shipment.PrinterSettings.LabelPrinter.FSMSSaveFilePath;
                // The tracking number becomes a file name prefix with no separator before the
                // suffix. A save path of Labels and tracking number 123 gives
                // Labels\123shipment.XML and Labels\123reply.XML.
                fileSpec += $"\\{reply.TrackingNumber}";
                StringBuilder shipmentBuilder = new StringBuilder();
                using (StringWriter sw = new StringWriter(shipmentBuilder)) {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Shipment));
                    xmlSerializer.Serialize(sw, shipment);
                }
                // The stored text is Base64 of the XML's UTF-8 bytes rather than readable XML,
                // which is what DeserializeObject expects.
                String encodedBytes = Base64Encode(shipmentBuilder.ToString());
                File.WriteAllText(fileSpec + "shipment.XML", encodedBytes);
                // If any earlier step throws, the catch skips everything after it, so the shipment
                // file can exist without the reply file.
                FileIOSecurity.AdjustReadWriteFile(fileSpec + "shipment.XML");

                StringBuilder replyBuilder = new StringBuilder();
                using (StringWriter sw = new StringWriter(replyBuilder)) {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(ShipmentReply));
                    xmlSerializer.Serialize(sw, reply);
                }
                encodedBytes = Base64Encode(replyBuilder.ToString());
                File.WriteAllText(fileSpec + "reply.XML", encodedBytes);
                FileIOSecurity.AdjustReadWriteFile(fileSpec + "reply.XML");
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Serializes an object to the specified filespec using XML.  
        /// Must have write access to the location. 
        /// </summary>
        /// <param name="obj">The object to serializer.</param>
        /// <param name="fileSpec">The location to save the serialized data.</param>
        /// <returns></returns>
        public static void SerializeObject(object obj, string fileSpec)
        {
            try {
                StringBuilder builder = new StringBuilder();
                // The serializer is built from the runtime type, so a subclass is written with its
                // own members. A null obj throws here, the exception is swallowed and nothing is
                // written.
                Type objType = obj.GetType();
                using (StringWriter sw = new StringWriter(builder)) {
                    XmlSerializer xmlSerializer = new XmlSerializer(objType);
                    xmlSerializer.Serialize(sw, obj);
                }
                String encodedBytes = Base64Encode(builder.ToString());
                File.WriteAllText(fileSpec, encodedBytes);
                FileIOSecurity.AdjustReadWriteFile(fileSpec);
            }
            catch (Exception) {
            }
        }
        #region = Encoding/Decoding Strings (Helpers) =
        /// <summary>
        /// Example: "ab" becomes the bytes 0x61 0x62 and then the text "YWI=".
        /// </summary>
        private static String Base64Encode(String plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        private static String Base64Decode(String base64EncodedData)
        {
            // Text that is not valid Base64 throws FormatException, which DeserializeObject's
            // catch turns into a null result.
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
        #endregion =Encoding/Decoding Strings (Helpers) =


        /// <summary>
        /// Deserializes an object from the specified filespec using the type given
        /// </summary>
        /// <param name="fileSpec">The location from which to read the serialized data.</param>
        /// <returns></returns>
        public static object DeserializeObject(string fileSpec, Type type)
        {
            try {
                // A missing file returns null without throwing, the same result as a read, decode
                // or XML failure.
                if (File.Exists(fileSpec)) {
                    string xmlCode = File.ReadAllText(fileSpec);
                    xmlCode = Base64Decode(xmlCode);
                    using (StringReader sr = new StringReader(xmlCode)) {
                        // The type must match the one the file was written with, or Deserialize
                        // throws and null is returned.
                        XmlSerializer xmlSerializer = new XmlSerializer(type);
                        object obj = xmlSerializer.Deserialize(sr);
                        return obj;
                    }
                }
            }
            catch { }
            return null;
        }
    }
}
