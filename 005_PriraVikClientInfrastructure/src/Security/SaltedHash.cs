using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace PriraVik.Client.Infrastructure.Security
{
    /// <summary>
    /// The user password store's hash: SHA-256 of a random 16-byte salt and the UTF-8 password, both
    /// kept as Base64 text (44 and 24 characters, within the 50 the user table allows).
    /// </summary>
    public class SaltedHash
    {
        public void GetHashAndSaltString(SecureString password, out string hash, out string salt)
        {
            byte[] saltBytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(saltBytes);
            }
            salt = Convert.ToBase64String(saltBytes);
            hash = Hash(password, saltBytes);
        }

        public bool VerifyHashSecureString(SecureString password, string hash, string salt)
        {
            if (string.IsNullOrEmpty(hash) || string.IsNullOrEmpty(salt)) return false;
            return Hash(password, Convert.FromBase64String(salt)) == hash;
        }

        private static string Hash(SecureString password, byte[] salt)
        {
            byte[] text = Encoding.UTF8.GetBytes(Plain(password));
            byte[] data = new byte[salt.Length + text.Length];
            Buffer.BlockCopy(salt, 0, data, 0, salt.Length);
            Buffer.BlockCopy(text, 0, data, salt.Length, text.Length);
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(data));
            }
        }

        private static string Plain(SecureString password)
        {
            if (password == null) return "";
            IntPtr p = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                return Marshal.PtrToStringUni(p);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(p);
            }
        }
    }
}
