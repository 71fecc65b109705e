/*
 * Encrypts and decrypts data with Triple DES, using one key and IV held on the instance. Every
 * public overload builds a new encryptor or decryptor from the current keyValue and iVValue and
 * passes it to Transform. Transform streams the bytes through a CryptoStream into memory. The
 * string overloads add UTF-8 encoding and Base64 text on top of that. The key and IV are read at
 * each call, so changing Key or iV between an Encrypt and a Decrypt makes the later call fail or
 * return different bytes.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace PriraVik.DataHelper
{
    public class Encryption
    {
        /// <summary>
        /// Serves only as a factory: the key and IV are passed to each CreateEncryptor or
        /// CreateDecryptor call, so the provider's own generated key is never used.
        /// </summary>
        private TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
        private UTF8Encoding utf8 = new UTF8Encoding();

        private byte[] keyValue;
        /// <summary>
        /// Value must be 24 characters long
        /// </summary>
        public byte[] Key
        {
            get { return keyValue; }
            set { keyValue = value; }
        }

        private byte[] iVValue;
        /// <summary>
        /// Value must be 8 characters long
        /// </summary>
        public byte[] iV
        {
            get { return iVValue; }
            set { iVValue = value; }
        }

        //keep both the key and IV secret
        public Encryption(byte[] key, byte[] iV)
        {
            keyValue = key;
            iVValue = iV;
        }
        public Encryption()
        {
            // Placeholder key and IV; supply the real values through Key and iV.
            keyValue = new byte[] {
                0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
                0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
                0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18
            };
            iVValue = new byte[] {
                0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08
            };
        }

        public byte[] Decrypt(byte[] bytes)
        {
            return Transform(bytes, des.CreateDecryptor(keyValue, iVValue));
        }

        public byte[] Encrypt(byte[] bytes)
        {
            return Transform(bytes, des.CreateEncryptor(keyValue, iVValue));
        }

        /// <summary>
        /// Only text produced by Encrypt(string) can be decoded. Null and empty both come back as
        /// empty, and input that is not Base64 throws FormatException before the cipher runs.
        /// </summary>
        public string Decrypt(string text)
        {
            if (text == null || text == "")
            {
                return "";
            }
            else
            {
                //get byte array from base64 string
                byte[] bytes = Convert.FromBase64String(text);
                //transform bytes
                byte[] decryptedBytes = Transform(bytes, des.CreateDecryptor(keyValue, iVValue));
                //get unicode string from byte array
                return utf8.GetString(decryptedBytes);

            }



        }

        public string Encrypt(string text)
        {
            if (text == "" || text == null)
            {
                return "";
            }

            //get utf8 byte array from string
            byte[] bytes = utf8.GetBytes(text);

            //transform bytes and return as base64 string
            return Convert.ToBase64String(Transform(bytes, des.CreateEncryptor(keyValue, iVValue)));
        }

        /// <summary>
        /// Empty input returns an empty array without running the cipher. Encrypting an empty array
        /// therefore gives an empty array, not one padding block.
        /// </summary>
        private byte[] Transform(byte[] input, ICryptoTransform cryptoTransform)
        {
            //create memory stream and apply 
            if (input.Length == 0)
            {
                return new byte[] { };
            }
            MemoryStream memStream = new MemoryStream();
            CryptoStream cryptoStream = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Write);
            cryptoStream.Write(input, 0, input.Length);
            // Writes the final padded block. With the default PKCS7 padding, 5 input bytes encrypt
            // to 8 and 13 encrypt to 16; on decryption the padding is removed again here.
            cryptoStream.FlushFinalBlock();

            //get results
            memStream.Position = 0;
            byte[] output = new byte[memStream.Length];
            memStream.Read(output, 0, output.Length);

            memStream.Close();
            cryptoStream.Close();

            return output;
        }
    }
}
