using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PriraVik.Encryption
{
    /// <summary>
    /// Encrypts and decrypts text with Rijndael (AES). The key and IV are derived from the pass
    /// phrase the caller gives (a salt or a company name), so the same phrase decrypts what it
    /// encrypted. The cipher text is Base64.
    /// </summary>
    public class EncryptionManager
    {
        private const int Iterations = 1000;

        public string EncryptTextRijndael(string passPhrase, string text)
        {
            using (var rijndael = Create(passPhrase))
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, rijndael.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                    crypto.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public string DecryptTextRijndael(string passPhrase, string cipherText)
        {
            using (var rijndael = Create(passPhrase))
            using (var input = new MemoryStream(Convert.FromBase64String(cipherText ?? "")))
            using (var crypto = new CryptoStream(input, rijndael.CreateDecryptor(), CryptoStreamMode.Read))
            using (var reader = new StreamReader(crypto, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static RijndaelManaged Create(string passPhrase)
        {
            byte[] phrase = Encoding.UTF8.GetBytes(passPhrase ?? "");
            byte[] salt;
            using (var sha = SHA256.Create())
            {
                salt = sha.ComputeHash(phrase);
            }
            using (var derive = new Rfc2898DeriveBytes(phrase, salt, Iterations))
            {
                var rijndael = new RijndaelManaged { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
                rijndael.Key = derive.GetBytes(32);
                rijndael.IV = derive.GetBytes(16);
                return rijndael;
            }
        }
    }
}
