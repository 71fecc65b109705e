using System.Text;

namespace PriraVik.Scale.BusinessObjects.Driver.USB
{
    /// <summary>
    /// Extension methods
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Converts an array of Bytes in UTF-8 to a string
        /// </summary>
        public static string ToUTF8String(this byte[] buffer)
        {
            // The buffer is cut at the first NUL, so fixed-size zero-padded descriptors give just
            // the text.
            var temp = Encoding.UTF8.GetString(buffer);
            var index = temp.IndexOf('\0');
            return index >= 0 ? temp.Remove(index) : temp;
        }

        /// <summary>
        /// Converts an array of Bytes in UTF-16 to a string
        /// </summary>
        public static string ToUTF16String(this byte[] buffer)
        {
            // Encoding.Unicode is UTF-16 little-endian; an odd trailing byte is decoded as a
            // replacement character.
            var temp = Encoding.Unicode.GetString(buffer);
            var index = temp.IndexOf('\0');
            return index >= 0 ? temp.Remove(index) : temp;
        }

    }
}
