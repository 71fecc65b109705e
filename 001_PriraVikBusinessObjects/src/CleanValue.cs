/*
 * Strips strings down to the characters allowed in a number or a money amount, returning "" for
 * null input. The class has no access modifier, so only its own assembly can use it.
 */
namespace PriraVik.BusinessObjects
{
    class CleanValue
    {
        /// <summary>
        /// Keeps only the ASCII digits '0' to '9', in order, e.g. "(555) 123-4567" becomes
        /// "5551234567".
        /// </summary>
        public static string CleanNumber(string value)
        {
            if (value == null) return "";
            string s = "";
            foreach (char c in value)
            {
                switch (c)
                {
                    case '0': s += c; break;
                    case '1': s += c; break;
                    case '2': s += c; break;
                    case '3': s += c; break;
                    case '4': s += c; break;
                    case '5': s += c; break;
                    case '6': s += c; break;
                    case '7': s += c; break;
                    case '8': s += c; break;
                    case '9': s += c; break;
                }
            }
            return s;
        }

        /// <summary>
        /// Also keeps '.' and ',', so "$1,234.50" becomes "1,234.50". A minus sign is dropped, so
        /// "-12.5" becomes "12.5".
        /// </summary>
        public static string CleanMoney(string value)
        {
            if (value == null) return "";
            string s = "";
            foreach (char c in value)
            {
                switch (c)
                {
                    case '0': s += c; break;
                    case '1': s += c; break;
                    case '2': s += c; break;
                    case '3': s += c; break;
                    case '4': s += c; break;
                    case '5': s += c; break;
                    case '6': s += c; break;
                    case '7': s += c; break;
                    case '8': s += c; break;
                    case '9': s += c; break;
                    case '.': s += c; break;
                    case ',': s += c; break;
                }
            }
            return s;
        }
    }
}
