/*
 * Writes an object to a file as XML, either plain or as Base64 of its UTF-8 XML text, and reads
 * either form back as a requested type. Writers delete any existing file first, and readers throw
 * when the file is absent.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    public static class GenericSerializer
    {
        /// <summary>
        /// The serializer uses the object's runtime type, so reading it back needs Deserialize with
        /// that same type.
        /// </summary>
        public static void Serialize(object myObject, string fileName)
        {
            if (File.Exists(fileName))
                File.Delete(fileName);

            using (StreamWriter sw = new StreamWriter(fileName))
            {

                XmlSerializer serializer = new XmlSerializer(myObject.GetType());
                serializer.Serialize(sw, myObject);

            }
        }

        /// <summary>
        /// Uses the same encoding as the backup files, so DeserializeBase64 of BackupRestoreItem
        /// can read files written by Backup.
        /// </summary>
        public static void SerializeAsBase64(object myObject, string fileName)
        {
            if (File.Exists(fileName))
                File.Delete(fileName);

            var stringBuilder = new StringBuilder();
            using (var sw = new StringWriter(stringBuilder))
            {
                var ser = new XmlSerializer(myObject.GetType());
                ser.Serialize(sw, myObject);
            }
            var base64Json = Convert.ToBase64String(Encoding.UTF8.GetBytes(stringBuilder.ToString()));
            File.WriteAllText(fileName, base64Json);

        }

        /// <summary>
        /// Undoes SerializeAsBase64 by decoding Base64, then UTF-8, then XML; bad content throws
        /// from the decoding or deserializing step.
        /// </summary>
        public static T DeserializeBase64<T>(string fileName)
        {
            T item = default(T);
            if (File.Exists(fileName))
            {
                var base64 = File.ReadAllText(fileName);
                var jsonBytes = Convert.FromBase64String(base64);
                var json = Encoding.UTF8.GetString(jsonBytes);

                using (var sr = new StringReader(json))
                {
                    var ser = new XmlSerializer(typeof(T));
                    item = (T)ser.Deserialize(sr);
                }
            }
            else
            {
                // Thrown as a plain Exception, so callers must catch the general type.
                throw new Exception("File `" + fileName + "` does not exist or is locked.");
            }

            return item;
        }

        /// <summary>
        /// Reads the plain XML written by Serialize; a Base64 file fails here because its content
        /// is not XML.
        /// </summary>
        public static T Deserialize<T>(string fileName)
        {
            T item = default(T);
            if (File.Exists(fileName))
            {
                using (StreamReader sw = new StreamReader(fileName))
                {

                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    item = (T)serializer.Deserialize(sw);

                }
            }
            else
            {
                throw new Exception("File `" + fileName + "` does not exist or is locked.");
            }


            return item;
        }
    }
}
