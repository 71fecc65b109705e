using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriraVik.Desktop.Import.TextFile.Models
{
    /// <summary>
    /// Utility class to help with the parsing of files
    /// </summary>
    public static class FileClean
    {
        /// <summary>
        /// This utility method will take a line of text and a qualifier
        /// and remove the qualifiers, replacing delimiters that occur inside
        /// qualified text with a space.
        /// </summary>
        public static string Clean(string line, string textQualifier, string delimiter)
        {
            List<string> cols = new List<string>();

            StringBuilder value = new StringBuilder();

            //Determines if a character is between two qualifiers
            Boolean inQuotes = false;

            try
            {


                //iterate through each character of the line
                foreach (char c in line.ToCharArray())
                {
                    string s = c.ToString();

                    // Each character is compared as a one-character string, so a longer qualifier
                    // or delimiter never matches. Qualifier characters are dropped and each one
                    // toggles inQuotes. With qualifier " and delimiter ",", the line "a,b",c
                    // becomes a b,c. An unmatched qualifier keeps the rest of the line quoted. A
                    // null line throws.
                    if (c.ToString() == textQualifier && !inQuotes)
                    {
                        inQuotes = true;
                    }
                    else if (c.ToString() == textQualifier && inQuotes)
                    {
                        inQuotes = false;
                    }
                    else if (c.ToString() == delimiter && inQuotes)
                    {
                        value.Append(" ");//replace delimiter with whitespace
                    }
                    else
                    {
                        value.Append(c);
                    }
                }

                return value.ToString();
            }
            catch (Exception x)
            {
                throw x;
            }
        } //End Clean
    } //End Class
}
