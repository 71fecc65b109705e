/*
 * Static helpers for protecting single settings values. A salt is cut out of a fixed source string
 * by start index and length, so only the index needs storing. Encrypt and Decrypt wrap Rijndael
 * text encryption and pass the salt as the first argument. An empty value is encrypted as the
 * Unused marker and decrypted back to an empty string. RandomString builds tokens from
 * four-character file-name pieces, each followed by one symbol.
 */
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Compression;
using PriraVik.Encryption;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;

namespace PriraVik.Client.Infrastructure.Settings
{
    public static class SettingsEncryptionHelper
    {
        private const string InjectionString = "<SALT_SOURCE_TEXT_PLACEHOLDER>";

        public const string Unused = "UU";

        public static string CreateNewSalt(int startIndex, int length)
        {
            // Spaces are removed after slicing, so the salt can be shorter than length. Substring
            // throws if startIndex plus length passes the end of the source.
            return InjectionString.Substring(startIndex, length).Replace(" ","").Trim();
        }

        public static int RandomIndex(int length)
        {
            // The upper bound of Next is exclusive, so idx never exceeds Length - length and the
            // slice always fits. Example: for a 40-character source and length 19, idx runs from 1
            // to 21, and 21 + 19 = 40. Index 0 is never chosen.
            int maxStartIndex = InjectionString.Length - length + 1;
            Random rnd = new Random();
            int idx = rnd.Next(1, maxStartIndex);
            return idx;   
        }

        public static string RandomString(int length)
        {
            // Appends five-character pieces until the value is long enough, then truncates.
            // Example: for length 12, three pieces give 15 characters, which are cut to 12.
            string value = "";
            while(value.Length < length) value += GetRandomShortString();
            if (value.Length > length) value = value.Substring(0, length);
            return value;
        }

        private static string GetRandomShortString()
        {
            string symbols = "{@#$%^&*(){};}/<>.|\\=+-`~^&*";

            // Because the upper bound is excluded, idx ranges from 0 to symbols.Length - 3.
            int idx = SecureNext(0, symbols.Length - 2);

            string str = System.IO.Path.GetRandomFileName();
            str = str.Replace(".", "");
            if (str.Length > 4) str = str.Substring(0, 4);
            str = str.ToUpper() + symbols[idx].ToString();
            return str.ToUpper();
        }

        private static int SecureNext(int minValue, int maxValue)
        {
            byte[] bytes = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(bytes);
            uint value = BitConverter.ToUInt32(bytes, 0);
            // Maps four random bytes into [minValue, maxValue) by remainder. maxValue must exceed
            // minValue, or the divisor is zero and the call throws.
            return minValue + (int)(value % (uint)(maxValue - minValue));
        }

        public static string Encode(string s)
        {
            return PriraVik.Client.Infrastructure.Security.EncryptionHelper.Base64Encode(s);
        }

        public static string Decode(string s)
        {
            return PriraVik.Client.Infrastructure.Security.EncryptionHelper.Base64Decode(s);
        }

        public static string Encrypt(string value , string salt)
        {
            // Empty or null input is replaced by the Unused marker, so empty values still produce
            // cipher text.
            if (string.IsNullOrEmpty(value))
            {
                EncryptionManager test = new EncryptionManager();
                return test.EncryptTextRijndael(salt, SettingsEncryptionHelper.Unused);
            }
            EncryptionManager test2 = new EncryptionManager();
            return test2.EncryptTextRijndael(salt, value);
        }

        public static string Decrypt(string value, string salt)
        {
            if (string.IsNullOrEmpty(value))
                return "";
            if (string.IsNullOrEmpty(salt))
                return "";

            EncryptionManager test = new EncryptionManager();
            string retVal = test.DecryptTextRijndael(salt, value);
            // The marker is matched case-insensitively and restored as an empty string. Other
            // results are trimmed, so any leading or trailing spaces in a stored value are lost.
            if (retVal.ToUpper() == Unused.ToUpper())
                return "";
            return retVal.Trim();
        }
    }
    
}
