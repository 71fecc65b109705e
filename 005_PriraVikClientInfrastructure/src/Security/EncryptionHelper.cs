using System;
using System.Text;

namespace PriraVik.Client.Infrastructure.Security
{
    /// <summary>
    /// Base64 of the UTF-8 text, as the settings and database helpers store it.
    /// </summary>
    public static class EncryptionHelper
    {
        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText ?? ""));
        }

        public static string Base64Decode(string base64EncodedData)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64EncodedData ?? ""));
        }
    }
}
