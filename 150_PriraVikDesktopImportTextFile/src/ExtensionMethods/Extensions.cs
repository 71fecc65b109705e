/*
 * Re-encodes text from Windows code page 1252 into UTF-8, reading the whole input into memory and
 * returning a new in-memory reader or stream over the converted bytes.
 */
using System;
using System.Text;
using System.IO;

namespace ExtensionMethods
{
    public static class Extensions
    {
        public static StreamReader UTF8ConvertDataFromANSI(this StreamReader stream)
        {
            // This decodes with the reader's own encoding, so only text whose characters exist in
            // code page 1252 survives the round trip.
            string data = stream.ReadToEnd();
            Encoding ansi = Encoding.GetEncoding(1252);
            byte[] ansi_data = ansi.GetBytes(data);
            byte[] converted_results = Encoding.Convert(ansi, Encoding.UTF8, ansi_data);

            var file = new StreamReader(new MemoryStream(converted_results));
            return (file);
        }

        public static Stream ConvertANSIStreamToUTF8(this Stream stream)
        {
            var streamRead = new StreamReader(stream, Encoding.GetEncoding(1252));
            string data = streamRead.ReadToEnd();

            Encoding ansi = Encoding.GetEncoding(1252);
            byte[] ansi_data = ansi.GetBytes(data);
            byte[] converted_results = Encoding.Convert(ansi, Encoding.UTF8, ansi_data);

            // The returned stream starts at position zero, and the source is read to its end
            // without being disposed here.
            return new MemoryStream(converted_results);
        }
    }
}
