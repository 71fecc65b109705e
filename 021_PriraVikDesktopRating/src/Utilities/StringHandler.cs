/*
 * Turns a PascalCase name into words by putting a space before each capital, so "InsidePickup"
 * becomes "Inside Pickup". "SmartPost" and "COD" are returned unchanged.
 */
namespace PriraVik.Desktop.Rating.Utilities
{
    public static class StringHandler
    {
        public static string InsertSpaces(string source)
        {
            if (source == "SmartPost" || source == "COD")
                return source;

            string temp = string.Empty;
            // Null, empty or whitespace-only input returns the empty string.
            if (!string.IsNullOrWhiteSpace(source))
            {
                foreach (char c in source)
                {
                    if (char.IsUpper(c))
                    {
                        // Trimming before the space prevents double spaces. For "Inside Pickup",
                        // the existing space is trimmed off before "P", so the result keeps one
                        // space; the leading space added before the first capital is trimmed off
                        // at the end.
                        temp = temp.Trim();
                        temp += " ";
                    }
                    temp += c;
                }
                temp = temp.Trim();
            }
            return temp;
        }
    }
}
