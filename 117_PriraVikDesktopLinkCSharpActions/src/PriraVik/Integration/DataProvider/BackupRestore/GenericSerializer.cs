using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    /// <summary>
    /// Serialization and deserialization helpers.
    /// </summary>
    public static class GenericSerializer 
    {
        #region Serialization
        /// <summary>
        /// Serialize any type of object.  Be sure all the types used are Serializable
        /// </summary>
        /// <param name="myObject">object to be serialized</param>
        /// <param name="fileName">file to export to</param>
        public static void Serialize(Object myObject, string fileName)
        {
            // An existing file is removed first so the output never keeps leftover content from a
            // longer earlier file.
            if (File.Exists(fileName)) File.Delete(fileName);
            using (var writer = new StreamWriter(fileName))
            {
                // The serializer is built from the runtime type, so a derived object is written
                // with all its own public members, and a null object throws before anything is
                // written.
                var ser = new XmlSerializer(myObject.GetType());
                ser.Serialize(writer, myObject);

                ser = null;
            }
        }
        /// <summary>
        /// Serialize any type of object.  Be sure all the types used are Serializable
        /// </summary>
        /// <param name="myObject">object to be serialized</param>
        /// <param name="fileName">file to export to</param>
        public static void SerializeAsBase64(Object myObject, string fileName)
        {
            // The old file is deleted before serializing, so if serialization throws, the previous
            // file is already gone.
            if (File.Exists(fileName)) File.Delete(fileName);

            var myBuilder = new StringBuilder();
            using (var writer = new StringWriter(myBuilder))
            {
                var ser = new XmlSerializer(myObject.GetType());
                ser.Serialize(writer, myObject);

                ser = null;
            }

            // text has been serialize into string builder

            byte[] bytes = Encoding.UTF8.GetBytes(myBuilder.ToString());
            // The XML is encoded as UTF-8 bytes and then as Base64, so DeserializeBase64 must
            // decode in the reverse order.
            string encoded = Convert.ToBase64String(bytes);
            File.WriteAllText(@fileName, encoded);
        }
        #endregion

        #region Deserialization
        /// <summary>
        /// Reads a file written by SerializeAsBase64: Base64 text, then UTF-8 bytes, then XML for
        /// type T. A missing file throws instead of returning default(T).
        /// </summary>
        public static T DeserializeBase64<T>(string fileName)
        {
            T myobj = default(T);
            if (File.Exists(fileName))
            {
                // Text that is not valid Base64 throws a FormatException here.
                byte[] bytes = Convert.FromBase64String(File.ReadAllText(@fileName));
                string unBased64xml = Encoding.UTF8.GetString(bytes);
                using (var writer = new StringReader(unBased64xml))
                {
                    var ser = new XmlSerializer(typeof(T));
                    myobj = (T)ser.Deserialize(writer);

                    ser = null;
                }
            }
            else
            {
                throw new Exception("File `" + fileName + "` does not exist or is locked.");
            }
            return myobj;
        }
        /// <summary>
        /// Reads an XML file written by Serialize. The requested T must match the type that was
        /// serialized, or Deserialize throws.
        /// </summary>
        public static T Deserialize<T>(string fileName)
        {
            T myobj = default(T);
            if (File.Exists(fileName))
            {
                using (var reader = new StreamReader(@fileName))
                {
                    var ser = new XmlSerializer(typeof(T));
                    myobj = (T)ser.Deserialize(reader);

                    ser = null;
                }
            }
            else
            {
                throw new Exception("File `" + fileName + "` does not exist or is locked.");
            }
            return myobj;
        }
        #endregion



    }
}
