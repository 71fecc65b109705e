/*
 * String helpers that cut text to a maximum length, turn any object into a string array, and
 * re-encode text through ASCII or code page 1251. Each conversion helper round-trips the text
 * through the target encoding. Characters that encoding cannot represent therefore come back
 * replaced rather than kept.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace PELVAVIO.Shipping.EDI.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Returns the first length characters when data is longer, so "ABCDEF".LimitTo(3) gives
        /// "ABC"; null or shorter input is returned as is, and a negative length makes Substring
        /// throw.
        /// </summary>
        public static string LimitTo(this string data, int length)
        {
            return data != null && data.Length > length ?
                data.Substring(0, length) :
                data;
        }

        /// <summary>
        /// Convert parameter to string array. Every object that is convertible to "IEnumerable" will be expanded into its elements.
        /// </summary>
        /// <param name="arg">one object or array of objects of any type</param>
        /// <returns>array of strings, one for each element of the object</returns>
        public static string[] ToStringArray(this object arg)
        {
            // A string is itself IEnumerable, so it is split into one-character strings ("AB"
            // gives ["A","B"]); a null element inside a collection makes x.ToString() throw.
            if (arg is IEnumerable c)
            {
                return c.Cast<object>().Select(x => x.ToString()).ToArray();
            }
            else if (arg is null)
            {
                return new string[] { };
            }

            return new string[] { arg.ToString() };
        }

        public static string ConvertToASCII(this string unicodeString)
        {
            Encoding ASCII = Encoding.ASCII;
            Encoding Unicode = Encoding.Unicode;
            byte[] unicodeBytes = Unicode.GetBytes(unicodeString);
            // Encoding.ASCII uses a replacement fallback, so each non-ASCII character becomes '?',
            // e.g. "é" turns into "?".
            byte[] asciiBytes = Encoding.Convert(Unicode, ASCII, unicodeBytes);
            char[] asciiChars = new char[ASCII.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            ASCII.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
            string asciiString = new string(asciiChars);
            return asciiString;
        }

        public static string ConvertToANSI1251(this string unicodeString)
        {
            Encoding ANSI = Encoding.GetEncoding(1251);
            Encoding Unicode = Encoding.Unicode;
            byte[] unicodeBytes = Unicode.GetBytes(unicodeString);
            // Same round trip through code page 1251; characters it cannot map are replaced by its
            // fallback character.
            byte[] asciiBytes = Encoding.Convert(Unicode, ANSI, unicodeBytes);
            char[] asciiChars = new char[ANSI.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            ANSI.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
            string asciiString = new string(asciiChars);
            return asciiString;
        }
    }
}
