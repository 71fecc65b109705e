/*
 * Stores objects as encrypted XML files. WriteObject serializes with XmlSerializer, passes the
 * text through enc and writes it, and ReadObject reverses this through dec. enc encrypts the XML
 * with a freshly generated salt, then puts that salt in front of the result, itself encrypted
 * under a fixed passphrase and followed by a marker string. A file can therefore be read back with
 * nothing but that passphrase. Any failure on the read path ends in a default value rather than an
 * exception.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.IO;
using System.Security.Permissions;
using System.Xml.Serialization;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public class EncryptionHelper
    {
        const int start = 15;
        const string companyName = "ENCRYPTION_PASSPHRASE_PLACEHOLDER";
        /// <summary>
        /// Marker between the encrypted salt and the encrypted payload; dec returns empty when it
        /// is absent.
        /// </summary>
        const string beMySmiley = "^😅^";

        public static void WriteObject(string path, object item)
        {
            if (File.Exists(path))
                File.Delete(path);

            var output = new System.Text.StringBuilder();
            using (var writer = new StringWriter(output))
            {
                // The serializer uses the runtime type of item, so the file holds that type's
                // public read-write members.
                var xml = new XmlSerializer(item.GetType());

                xml.Serialize(writer, item);
            }

            var text = enc(output.ToString());
            File.WriteAllText(path, text);
            FileIOSecurity.AdjustReadWriteFile(path);
        }

        public static T ReadObject<T>(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    T item = default(T);

                    using (var reader = new StringReader(dec(File.ReadAllText(path))))
                    {
                        var xml = new XmlSerializer(typeof(T));
                        // dec returns an empty string on any failure, and deserializing an empty
                        // reader throws, so a corrupt file also ends in the catch and default(T).
                        item = (T)xml.Deserialize(reader);
                    }

                    return item;
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }

            return default(T);
        }

        private static string enc(string gs)
        {
            var eh = new PriraVik.Client.Infrastructure.Services.EncryptionHelper();
            var randomIndex = eh.RandomIndex(20);

            var join = eh.CreateNewSalt(randomIndex, 12);
            var encText = eh.Encrypt(gs, join);
            var encJoin = new PriraVik.Encryption.EncryptionManager();

            encText = encJoin.EncryptTextRijndael(companyName, join) + beMySmiley + encText;

            return encText;
        }

        private static string dec(string g)
        {
            try
            {
                var encJoin = new PriraVik.Encryption.EncryptionManager();
                var eh = new PriraVik.Client.Infrastructure.Services.EncryptionHelper();

                if (g == null || !g.Contains(beMySmiley))
                    return "";

                // Only the first two parts are used; text after a second marker is ignored.
                var split = g.Split(new string[] { beMySmiley }, StringSplitOptions.None);
                if (split.Length < 2)
                    return "";

                if (split[1].Length == 0)
                    return "";

                var encText = encJoin.DecryptTextRijndael(companyName, split[0]);

                return eh.Decrypt(split[1], encText);
            }
            catch (Exception ex)
            {
            }

            return "";
        }
    }
}
