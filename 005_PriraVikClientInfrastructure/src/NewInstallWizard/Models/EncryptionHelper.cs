/*
 * Stores objects as encrypted XML files and reads them back. WriteObject serializes an item by its
 * runtime type, passes the XML through enc, writes the text and then hands the path to
 * FileIOSecurity.AdjustReadWriteFile. ReadObject<T> runs the file text through dec and
 * deserializes it as T. enc and dec share the companyName and beMySmiley constants, so a file is
 * laid out as a header from which dec recovers the payload key, the separator, then the encrypted
 * payload.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using base64 = PriraVik.Encryption;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public class EncryptionHelper
    {
        #region Fields

        /// <summary>
        /// Only used as start - 3, so CreateNewSalt in enc always receives 12 as its second
        /// argument.
        /// </summary>
        private const int start = 15;
        private const string companyName = "PriraVik Customer Technologies";
        /// <summary>
        /// Separator between header and payload; dec returns empty text for any input that lacks
        /// it.
        /// </summary>
        private const string beMySmiley = "^😅^";

        #endregion Fields

        #region Methods

        public static void WriteObject(string path, object item)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            var sb = new StringBuilder();
            using (var writer = new StringWriter(sb))
            {
                var serializer = new XmlSerializer(item.GetType());
                serializer.Serialize(writer, item);
            }
            string xml = enc(sb.ToString());

            File.WriteAllText(path, xml);
            FileIOSecurity.AdjustReadWriteFile(path);
        }

        /// <summary>
        /// Returns default(T), which is null for reference types, when the file is missing or any
        /// step throws, with the message going only to Debug output. An empty string from dec also
        /// ends here, because Deserialize throws on it.
        /// </summary>
        public static T ReadObject<T>(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    T theObject = default(T);
                    using (StringReader reader = new StringReader(dec(File.ReadAllText(path))))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        theObject = (T)serializer.Deserialize(reader);
                    }
                    return theObject;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            return default(T);
        }

        private static string enc(string gs)
        {
            var RIJNDAELHelper = new PriraVik.Client.Infrastructure.Services.EncryptionHelper();
            var num = RIJNDAELHelper.RandomIndex(20);
            var pwd = RIJNDAELHelper.CreateNewSalt(num, start - 3);
            string encoded = RIJNDAELHelper.Encrypt(gs, pwd);

            // The header is EncryptTextRijndael(companyName, pwd). dec passes companyName and this
            // header to DecryptTextRijndael to get back the key for Decrypt, so these two calls
            // must stay paired.
            encoded = new base64.EncryptionManager().EncryptTextRijndael(companyName, pwd) + beMySmiley + encoded;

            return encoded;
        }

        private static string dec(string g)
        {
            try
            {
                var EncryptionHelper = new base64.EncryptionManager();
                var RIJNDAELHelper = new PriraVik.Client.Infrastructure.Services.EncryptionHelper();
                if (g == null || !g.Contains(beMySmiley))
                {
                    return "";
                }
                string[] stringSeparators = new string[] { beMySmiley };
                string[] k = g.Split(stringSeparators, StringSplitOptions.None);
                if (k.Length < 2)
                {
                    return "";
                }
                // A header and separator with nothing after them is rejected here rather than
                // passed to Decrypt.
                if (k[1].Length == 0)
                {
                    return "";
                }

                var j = EncryptionHelper.DecryptTextRijndael(companyName, k[0]);

                var s = RIJNDAELHelper.Decrypt(k[1], j);

                return s;

            }
            catch (Exception)
            {
            }
            return "";
        }

        #endregion Methods
    }
}
