using System;
using System.Windows;

namespace PELVAVIO.Shipping.BusinessObjects
{
	/// <summary>
	/// A place for functions and data that did not have a good place.
	/// </summary>
    [Serializable]
	static public class Strings {

		#region Functions
        /// <summary>
        /// Adds double quotes to a string.
        /// </summary>
        public static string AddDoubleQuotes(this string Value)
        {
            return "\"" + Value + "\"";
        }

        /// <summary>
        /// Validates a string.  If the string is empty/nothing a message is added to the returned
        /// message paramater.
        /// </summary>
        /// <param name="strMessage">message to add to if there is a validation failure</param>
        /// <param name="sValidate">string to validate</param>
        /// <param name="MinLength">Minimum allowed length</param>
        /// <param name="MaxLength">Maximum allowed length</param>
        /// <param name="strField">Name of field</param>
        /// <returns>updated message to return</returns>
        public static string ValidateString(ref string strMessage, string sValidate = "", int MinLength = 0, int MaxLength = 9999, string strField = "")
        {
            // Null is treated as empty, and surrounding whitespace does not count toward the
            // length.
            if (sValidate != null)
            {
                sValidate = sValidate.Trim();
            }
            else
            {
                sValidate = "";
            }

            // An empty value reports "required" only when MinLength is above 0. With the default
            // MinLength of 0 an empty value passes.
            if (sValidate.Length < MinLength)
            {
                if (sValidate.Length == 0)
                {
                    strMessage = strMessage + strField + " is required." + System.Environment.NewLine;
                }
                else
                {
                    strMessage = strMessage + strField + " is less than the minimum required number of characters." + System.Environment.NewLine;
                }
            }
            else if (sValidate.Length > MaxLength)
            {
                // The "must be selected" message appears only when the value is "SELECT" in any
                // case and longer than MaxLength, so this needs MaxLength below 6.
                if (sValidate.ToUpper() == @"SELECT")
                {
                    strMessage = strMessage + strField + " must be selected." + System.Environment.NewLine;
                }
                else
                {
                    strMessage = strMessage + strField + " is greater than the maximum allowed number of characters." + System.Environment.NewLine;
                }
            }

            return strMessage;
        }

        /// <summary>
        /// Checks that a string is a valid positive number.
        /// </summary>
        /// <param name="sValidate">Number to validate</param>
        /// <param name="dblNumber">Minimum allowed value</param>
        /// <param name="strMessage">Error message to add to if validation fails.</param>
        /// <param name="strField">Name of field being validated.</param>
        /// <returns>strMessage with errors appended.</returns>
        public static string ValidateNumber(string sValidate, double dblNumber, ref string strMessage, string strField)
        {
            // A null sValidate throws here, outside the try, so the caller gets the exception
            // instead of a message.
            sValidate = sValidate.Trim();
            
            try
            {
                // The value must be strictly greater than dblNumber, so with dblNumber 0 the value
                // "0" fails. Parsing follows the current culture.
                double dblValue = Convert.ToDouble(sValidate);

                if (dblValue <= dblNumber)
                {
                    strMessage = strMessage + strField + " must be greater than " + dblNumber.ToString() + "." + System.Environment.NewLine;
                }
            }
            catch (Exception)
            {
                strMessage = strMessage + strField + " is an invalid number." + System.Environment.NewLine;
            }
            return strMessage;
        }


        /// <summary>
        /// test for the length. if the supplied string is longer, then just return the truncated string.
        /// </summary>
        /// <param name="s">string to check</param>
        /// <param name="length">max length</param>
        /// <returns>if s is longer than length, then return the string with length characters</returns>
        public static string CheckLength(string s, int length)
        {
            // Null becomes "", and a string at or under the length is returned unchanged. For
            // example ("ABCDEF", 4) gives "ABCD".
            if (s == null)
            {
                return "";
            }
            else
            {
                if (s.Length > length)
                {
                    s = s.Substring(0, length);
                }
                return s;
            }
        }
        #endregion
    }
}
