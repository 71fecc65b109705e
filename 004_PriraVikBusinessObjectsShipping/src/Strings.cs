/*
 * Provides static string helpers for quoting, for validating fields and for truncating text. The
 * two validators append error lines to the caller's message through a ref parameter and also
 * return it. That lets several checks build up one report.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Utilities methods for string operations.
    /// </summary>
    [System.Serializable]
    public static class Strings
    {
        #region AddDoubleQuotes()
        /// <summary>
        /// Works as an extension method. A null Value gives just two quote marks, because
        /// concatenation treats null as empty.
        /// </summary>
        public static string AddDoubleQuotes(this string Value)
        {
            return ("\"" + Value + "\"");
        }
        #endregion

        #region ValidateString()
        /// <summary>
        /// Trims the input and treats null as empty, then adds at most one line. Example: with
        /// MinLength 1, "  " trims to length 0 and adds " is required." after strField. With
        /// MinLength 3, "ab" adds the minimum-length line instead.
        /// </summary>
        public static string ValidateString(ref string strMessage, string sValidate = "", int MinLength = 0, int MaxLength = 9999, string strField = "")
        {
            if (sValidate != null)
                sValidate = sValidate.Trim();
            else
                sValidate = "";

            if (sValidate.Length < MinLength)
            {
                if (sValidate.Length == 0)
                    strMessage += strField + " is required.\n";
                else
                    strMessage += strField + " is less than the minimum required number of characters.\n";
            }
            else if (sValidate.Length > MaxLength)
            {
                // This text can appear only when MaxLength is below 6, the length of "Select".
                if (sValidate.ToUpper() == "SELECT")
                    strMessage += strField + " must be selected.\n";
                else
                    strMessage += strField + " is greater than the maximum allowed number of characters.\n";
            }

            return strMessage;
        }
        #endregion

        #region ValidateNumber()
        /// <summary>
        /// Trim runs outside the try, so a null sValidate throws instead of adding a message.
        /// Parsing uses the current culture. Empty or unparsable text adds the invalid-number line.
        /// A value equal to dblNumber also fails, for example "0" checked against 0.
        /// </summary>
        public static string ValidateNumber(string sValidate, double dblNumber, ref string strMessage, string strField)
        {
            sValidate = sValidate.Trim();

            try
            {
                double tempValue = System.Convert.ToDouble(sValidate);

                if (tempValue <= dblNumber)
                    strMessage += strField + " must be greater than " + dblNumber.ToString() + ".\n";
            }
            catch (System.Exception)
            {
                strMessage += strField + " is an invalid number.\n";
            }

            return strMessage;
        }

        #endregion

        #region CheckLength()

        /// <summary>
        /// Keeps only the first length characters of s. A null s throws.
        /// </summary>
        public static string CheckLength(string s, int length)
        {
            if ((s.Length > length))
            {
                s = s.Substring(0, length);
            }

            return s;
        }

        #endregion
    }
}
