/*
 * String helpers for trimming text, turning any value into a string array and re-encoding text
 * down to ASCII or code page 1251; each is a standalone extension method with no shared state.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;

namespace Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Null or short input comes back unchanged; otherwise the first length characters are
        /// kept, so "abcdef".LimitTo(3) gives "abc".
        /// </summary>
        public static string LimitTo(this string data, int length)
        {
            if (data != null && data.Length > length)
            {
                return data.Substring(0, length);
            }
            else
                return data;
        }

        /// <summary>
        /// A string is itself IEnumerable, so "ab" yields ["a", "b"]; null falls past the cast and
        /// yields an empty array, and any other non-enumerable value yields one ToString() element.
        /// </summary>
        public static string[] ToStringArray(this object arg)
        {
            IEnumerable enumerable = arg as IEnumerable;
            if (enumerable != null)
                return (from x in enumerable.Cast<object>()
                        select x.ToString())
                        .ToArray();
            if (arg == null)
                return new string[] {};
            return new string[] {arg.ToString()};
        }

        /// <summary>
        /// Round-trips the text through ASCII bytes; non-ASCII characters are replaced by the ASCII
        /// encoding's fallback, so "é" comes back as "?".
        /// </summary>
        public static string ConvertToASCII(this string unicodeString)
        {
            var encodingFrom = Encoding.ASCII;
            var encodingTo = Encoding.Unicode;
            var unicodeBytes = encodingTo.GetBytes(unicodeString);
            var asciiBytes = Encoding.Convert(encodingTo, encodingFrom, unicodeBytes);
            var asciiChars = new Char[encodingFrom.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            encodingFrom.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
            var asciiString = new string(asciiChars);
            return asciiString;
        }

        /// <summary>
        /// Same round trip as ConvertToASCII but through code page 1251; characters that code page
        /// cannot map are replaced by its fallback.
        /// </summary>
        public static string ConvertToANSI1251(this string unicodeString)
        {
            var encodingFrom = Encoding.GetEncoding(1251);
            var encodingTo = Encoding.Unicode;
            var unicodeBytes = encodingTo.GetBytes(unicodeString);
            var asciiBytes = Encoding.Convert(encodingTo, encodingFrom, unicodeBytes);
            var asciiChars = new char[encodingFrom.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
            encodingFrom.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
            var asciiString = new string(asciiChars);
            return asciiString;
        }
    }
}
