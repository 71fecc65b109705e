using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// The salted encryption the settings use (SettingsEncryptionHelper), on an instance, and
    /// Base64 of UTF-8 text.
    /// </summary>
    public class EncryptionHelper : IEncryptionHelper
    {
        public string Encode(string s)
        {
            return Base64Encode(s);
        }

        public string Decode(string s)
        {
            return Base64Decode(s);
        }

        public string CreateNewSalt(int startIndex, int length)
        {
            return SettingsEncryptionHelper.CreateNewSalt(startIndex, length);
        }

        public int RandomIndex(int length)
        {
            return SettingsEncryptionHelper.RandomIndex(length);
        }

        public string Encrypt(string value, string salt)
        {
            return SettingsEncryptionHelper.Encrypt(value, salt);
        }

        public string Decrypt(string value, string salt)
        {
            return SettingsEncryptionHelper.Decrypt(value, salt);
        }

        public static string Base64Encode(string plainText)
        {
            return Security.EncryptionHelper.Base64Encode(plainText);
        }

        public static string Base64Decode(string base64EncodedData)
        {
            return Security.EncryptionHelper.Base64Decode(base64EncodedData);
        }
    }
}
