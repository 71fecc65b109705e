/*
 * Two extension methods that re-encode text as UTF-8. Each reads the whole input into a string,
 * encodes it with Windows code page 1252, converts those bytes to UTF-8 and returns them over a
 * new in-memory stream.
 */
using System.IO;
using System.Text;

namespace ExtensionMethods
{
    public static class Extensions
    {
        public static StreamReader UTF8ConvertDataFromANSI(this StreamReader stream)
        {
            // The text is decoded with the reader's own encoding. It is then forced through 1252,
            // so characters that code page cannot hold are replaced.
            string strData = stream.ReadToEnd();

            var ansi = Encoding.GetEncoding(1252);

            var ansiBytes = ansi.GetBytes(strData);
            var utf8Bytes = Encoding.Convert(ansi, Encoding.UTF8, ansiBytes);

            strData = Encoding.UTF8.GetString(utf8Bytes);

            StreamReader converted = new StreamReader(new MemoryStream(utf8Bytes));
            return converted;

        }

        public static Stream ConvertANSIStreamToUTF8(this Stream stream)
        {
            StreamReader ansiReader = new StreamReader(stream, Encoding.GetEncoding(1252));
            string strData = ansiReader.ReadToEnd();

            var ansi = Encoding.GetEncoding(1252);
            var ansiBytes = ansi.GetBytes(strData);
            var utf8Bytes = Encoding.Convert(ansi, Encoding.UTF8, ansiBytes);
            strData = Encoding.UTF8.GetString(utf8Bytes);

            return new MemoryStream(utf8Bytes);

        }
    }

}
