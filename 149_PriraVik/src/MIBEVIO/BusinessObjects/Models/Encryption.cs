/*
 * Encrypts and decrypts bytes or text with Triple DES using a key and IV held on the instance,
 * either supplied by the caller or fixed in the default constructor. Text is read as UTF-8 and
 * carried as Base64, and all four public methods meet in Transform, which streams the input
 * through the chosen encryptor or decryptor.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class Encryption
    {
        byte[] keyValue;
        byte[] iVValue;

        public byte[] Key
        {
            get { return keyValue; }
            set { keyValue = value; }
        }

        public byte[] iV
        {
            get { return iVValue; }
            set { iVValue = value; }
        }

        /// <summary>
        /// One provider serves every call, but each call builds a fresh transform from the current
        /// key and IV, so a change through Key or iV applies to the next call.
        /// </summary>
        TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
        UTF8Encoding utf8 = new UTF8Encoding();

        public Encryption(byte[] key, byte[] iV)
        {
            keyValue = key;
            iVValue = iV;
        }

        public Encryption()
        {
            keyValue = new byte[]  {  0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
            // The IV is 8 bytes long, matching the Triple DES block size.
            iVValue = new byte[8]  {  8, 7, 6, 5, 4, 3, 2, 1 };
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
        /// Text must be Base64 or FromBase64String throws; an empty string gives an empty array,
        /// which Transform returns as is, so the result is empty.
        /// </summary>
        public string Decrypt(string text)
        {
            byte[] input = Convert.FromBase64String(text);
            byte[] bytes = Transform(input, des.CreateDecryptor(keyValue, iVValue));
            return utf8.GetString(bytes);
        }

        public string Encrypt(string text)
        {
            byte[] input = utf8.GetBytes(text);
            byte[] bytes = Transform(input, des.CreateEncryptor(keyValue, iVValue));
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Non-empty input goes through a CryptoStream into memory and the whole output is copied
        /// out; empty input returns an empty array without running the cipher.
        /// </summary>
        private byte[] Transform(byte[] input, ICryptoTransform cryptoTransform)
        {
            // create the necessary streams
            if (input.Length > 0)
            {
                System.IO.MemoryStream memStream = new System.IO.MemoryStream();
                CryptoStream cryptStream = new CryptoStream(memStream, cryptoTransform, CryptoStreamMode.Write);
                // transform the bytes as requested
                cryptStream.Write(input, 0, input.Length);
                // Writes the last, padded block; without it the tail of the output would be
                // missing.
                cryptStream.FlushFinalBlock();
                // Read the memory stream and convert it back into byte array
                memStream.Position = 0;
                byte[] result = new byte[memStream.Length];
                memStream.Read(result, 0, result.Length);

                memStream.Close();
                cryptStream.Close();
                return result;
            }
            else {
                return new byte[0];
            }
        }
    }
}
