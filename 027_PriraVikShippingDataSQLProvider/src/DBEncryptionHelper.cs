/*
 * Builds salts from substrings of a fixed constant, and encrypts and decrypts values with Rijndael
 * through EncryptionManager; Base64 helpers are also provided. An empty value is stored as an
 * encrypted marker, which Decrypt turns back into an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Encryption;
namespace PriraVik.Shipping.Data.SQLProvider
{
    public static class DBEncryptionHelper
    {
        private const string InjectionString = "SALT_SOURCE_TEXT_PLACEHOLDER";
        public const string Unused = "UU";
        public static string CreateNewSalt(int startIndex , int length)
        {
            return (InjectionString.Substring(startIndex, length)).Replace(" ", "").Trim();
        }
        /// <summary>
        /// Count is the number of start positions that keep start plus length inside the constant.
        /// The result lies in 1 to Count-1 and is never 0. For a 20-character constant and length
        /// 5, Count is 16 and results run 1 to 15.
        /// </summary>
        public static int RandomIndex(int length)
        {
            int Count = InjectionString.Length - length + 1;
            if (Count <= 1)
                return 1;
            var bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
                rng.GetBytes(bytes);
            return 1 + (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(Count - 1));
        }
        public static string Encode(string s)
        {
            return EncryptionHelper.Base64Encode(s);
        }
        public static string Decode(string s)
        {
            return EncryptionHelper.Base64Decode(s);
        }
        public static string Encrypt(string value, string salt)
        {

            // Null or empty input is replaced by the Unused marker, so the encrypted result always
            // comes from a non-empty value.
            if (string.IsNullOrEmpty(value))
            {
                var manager = new EncryptionManager();
                return manager.EncryptTextRijndael(salt, Unused);
            }
            else
            {
                var manager = new EncryptionManager();
                return manager.EncryptTextRijndael(salt, value);
            }
        }
        public static string Decrypt(string value, string salt)
        {
            if (string.IsNullOrEmpty(value))
                return "";

            // An empty value or salt returns "" without calling the decryptor.
            if (string.IsNullOrEmpty(salt))
                return "";
            var manager = new EncryptionManager();
            string outval = manager.DecryptTextRijndael(salt, value);
            // The comparison ignores case, so the decrypted marker reads back as empty in any
            // casing.
            if (outval.ToUpper() == Unused.ToUpper())
                return "";

            return outval.Trim();
        }
           
    }
}
