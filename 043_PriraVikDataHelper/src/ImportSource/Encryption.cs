/*
 * Encrypts and decrypts byte arrays with TripleDES, and handles strings by pairing UTF-8 with
 * Base64. The key and IV sit in fields, and every call creates a fresh encryptor or decryptor from
 * their current values, so setting Key or iV affects later calls. Text from Encrypt(string) gives
 * back the original through Decrypt(string) only with the same key and IV. Null or empty strings
 * map to empty strings, and empty byte arrays map to empty arrays.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// Symmetric encryption and decryption of bytes and strings.
    /// </summary>
    public class Encryption
    {
        // Key used for encryption and decryption
        private byte[] keyValue;
        //Intialization vector
        private byte[] iVValue;
        /// <summary>
        /// Key needed for decryption
        /// </summary>
        public byte[] Key
        {
            get { return keyValue; }
            set { keyValue = value; }
        }
        /// <summary>
        /// Initialization vector was needed by the decryption services
        /// </summary>
        public byte[] iV
        {
            get { return iVValue; }
            set { iVValue = value; }
        }

        //TripleDESCryptoServiceProvide provides the encryption and decryption services
        private TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
        //UTF8Encoding acts as a wrapper object that allows us to take a text(string) 
        //into an array of bytes.
        private UTF8Encoding utf8 = new UTF8Encoding();

        /// <summary>
        /// Initializes the class with the required options
        /// </summary>
        public Encryption(byte[] key, byte[] iV)
        {
            // The arrays are stored as given, with no copy or length check. TripleDES needs a 16-
            // or 24-byte key and an 8-byte IV. A wrong length surfaces as an exception when
            // CreateEncryptor or CreateDecryptor is first called.
            keyValue = key;
            iVValue = iV;
        }

        /// <summary>
        /// Initializes the class with the default key and iv
        /// </summary>
        public Encryption()
        {
            // The key is built from the UTF-8 bytes of a fixed literal, and the IV is a fixed
            // 8-byte array. Every instance made with this constructor can therefore decrypt what
            // any other one encrypted.
            keyValue = utf8.GetBytes("PLACEHOLDER_KEY_24_BYTES");
            iVValue = new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 };
        }

        /// <summary>
        /// Decrypts an encrypted array of bytes and returns the decrypted bytes
        /// </summary>
        public byte[] Decrypt(byte[] bytes)
        {
            // Input that is not a whole number of 8-byte blocks makes FlushFinalBlock in Transform
            // throw.
            return Transform(bytes, des.CreateDecryptor(keyValue, iVValue));
        }

        /// <summary>
        /// Encrypts incoming array of bytes with the key given and sends it back
        /// </summary>
        public byte[] Encrypt(byte[] bytes)
        {
            // With the default PKCS7 padding, output is rounded up to the next multiple of 8. For
            // example, 5 bytes give 8 and 8 bytes give 16.
            return Transform(bytes, des.CreateEncryptor(keyValue, iVValue));
        }

        /// <summary>
        /// Decrypts a base 64 string (key has to be known)
        /// </summary>
        public string Decrypt(string text)
        {
            // Null and empty input short-circuit to an empty string, matching what Encrypt returns
            // for them.
            if ( text == null || text == "" )
            {
                return "";
            }
            // Convert the base 64 string into an array of bytes.
            byte[] bytes = Convert.FromBase64String(text);
            // Call the Transform function now to decrypt this content
            byte[] decyptedTextBytes = Transform(bytes, des.CreateDecryptor(keyValue, iVValue));
            //Translate the decrypted text bytes back to a string          
            return utf8.GetString(decyptedTextBytes);
        }

        /// <summary>
        /// Encrypts a string into a base 64 string (key has to be known)
        /// </summary>
        public string Encrypt(string text)
        {
            if ( text == "" || text == null )
            {
                return ""; 
            }
            // For example, "abc" is 3 UTF-8 bytes, encrypts to 8 bytes and becomes a 12-character
            // Base64 string.
            byte[] textBytes = utf8.GetBytes(text);

            // Call Transform (encrypt bytes)
            byte[] encryptedTextBytes = Transform(textBytes,
              des.CreateEncryptor(keyValue, iVValue));

            // After encrypting any content, we need to convert this content so that ASCII and binary data is not lost
            // in the text string that contains encrypted content. Using "Convert.ToBase64String" we convert the encrypted
            //  content into a safe piece of text to include in the encrypted string. 
            return Convert.ToBase64String(encryptedTextBytes);
        }

        /// <summary>
        /// Encoding an array of bytes to an array of bytes for encryption or decryption
        /// </summary>
        private byte[] Transform(byte[] input,
           ICryptoTransform cryptoTransform)
        {
            // Empty input returns an empty array without running the transform, so no padding
            // block is produced. A null input throws on Length.
            if ( input.Length > 0 )
            {
                MemoryStream memStream = new MemoryStream();
                //Initializing the crypto stream with the stream to which it should write.
                CryptoStream cryptoStream = new CryptoStream(memStream
                , cryptoTransform
                , CryptoStreamMode.Write);
                //Pass in the array to write into it.
                cryptoStream.Write(input, 0, input.Length);
                // Needed to pad and write the last block. Without it, the final block would never
                // reach memStream.
                cryptoStream.FlushFinalBlock();

                //The position of the memory stream is at its end after writing,
                //so make it zero to read the entire array
                memStream.Position = 0;
                //Now create a byte array to store the transacted info.
                byte[] result = new byte[memStream.Length];

                //Read 100% of the memory stream to the byte array
                memStream.Read(result, 0, result.Length);

                //Close memory stream
                memStream.Close();
                //Close Cryopto Stream
                cryptoStream.Close();
                return result;
            }
            else
            {
                return new byte[0];
            }
        }

    }
}
