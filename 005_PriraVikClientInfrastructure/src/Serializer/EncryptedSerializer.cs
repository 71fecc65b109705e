/*
 * XML-serializes an object of type T to a file and reads it back, with optional encryption keyed
 * on the machine name. Save serializes into a memory stream, turns the bytes into a UTF-8 string
 * and writes it either encrypted or as plain text. Load reads the whole file, decrypts it if asked
 * and deserializes it. The overloads without a flag always encrypt, so a file must be loaded with
 * the same flag it was saved with, and an encrypted file loads only on a machine with the same
 * name.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

using PriraVik.Encryption;

namespace PriraVik.Client.Infrastructure.Serializer
{
    public static class EncryptedSerializer<T> where T : class
    {
        public static void Save(T serializableObject, string path)
        {
            EncryptedSerializer<T>.Save(serializableObject, path, true);
        }

        public static void Save(T serializableObject, string path, bool Encrypt)
        {
            MemoryStream memoryStream = new MemoryStream();	
            Type serializableType = typeof(T);
            byte[] objectData;
            string objectAsString;

            // Disposing the writer flushes its buffer into memoryStream before ToArray reads it;
            // ToArray still works after the stream is closed.
            using (TextWriter textWriter = new StreamWriter(memoryStream))
            {
                XmlSerializer Serializer = new XmlSerializer(serializableType);
                Serializer.Serialize(textWriter, serializableObject);
            }

            objectData = memoryStream.ToArray();
            // StreamWriter's default encoding is UTF-8, so decoding with UTF-8 gives back the XML
            // text.
            objectAsString = Encoding.UTF8.GetString(objectData);

            // StreamWriter(path) creates the file or overwrites an existing one.
            using (TextWriter textWriter = new StreamWriter(path))
            {
                if (Encrypt)
                {
                    EncryptionManager encryptionManager = new EncryptionManager();
                    string encryptedString = encryptionManager.EncryptTextRijndael(Environment.MachineName, objectAsString);

                    textWriter.Write(encryptedString);
                }
                else
                {
                    textWriter.Write(objectAsString);
                }
            }
        }

        public static T Load(string path)
        {
            return EncryptedSerializer<T>.Load(path, true);
        }

        public static T Load(string path, bool Encrypt)
        {
            T ObjectToLoad;
            ObjectToLoad = default(T);

            Type serializationType = typeof(T);
            string objectAsString;

            using (TextReader textReader = new StreamReader(path))
            {
                objectAsString = textReader.ReadToEnd();

                if (Encrypt)
                {
                    EncryptionManager encryptionManager = new EncryptionManager();
                    // Decryption runs outside the try, so its exceptions propagate unwrapped; only
                    // deserialization errors get the explanatory messages below.
                    objectAsString = encryptionManager.DecryptTextRijndael(Environment.MachineName, objectAsString);
                }

                try
                {
                    using (StringReader stringReader = new StringReader(objectAsString))
                    {
                        XmlSerializer Serializer = new XmlSerializer(serializationType);
                        // The as cast yields null, not an exception, if the deserialized object is
                        // not a T.
                        ObjectToLoad = Serializer.Deserialize(stringReader) as T;
                    }
                }
                catch (Exception ex)
                {
                    if (Encrypt)
                    {
                        string message = "Error decrypting Toolbox setting file `" + path + "`.  This can occur when the file has been copied from " +
                                         "another machine, the machine name has changed or the file has been modified outside of Toolbox.  " +
                                         "Please correct the file error." + Environment.NewLine;

                        message += ex.Message;

                        throw new Exception(message, ex);
                    }
                    else
                    {
                        throw new Exception("Error loading file `" + path + "` exception: " + ex.Message, ex);
                    }
                }
            }

            return ObjectToLoad;
        }
    }
}
