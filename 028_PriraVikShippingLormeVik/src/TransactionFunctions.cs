/*
 * Reads and edits FSMS transaction text, in which each field is a number, a comma and a quoted
 * value, such as 0,"020"1,"ABC"99,"" with field 99 closing it. GetField finds a field by its
 * number, and FieldModification builds on GetField to remove, add or replace a field. The other
 * helpers decode bytes and format values.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace PriraVik.Shipping.LormeVik
{
    public static class TransactionFunctions
    {
        /// <summary>
        /// Takes a field string including quotes and the second quote and returns
        /// the transaction field without quotes
        /// </summary>
        /// <param name="strTrans"></param>
        /// <param name="strField"></param>
        /// <returns></returns>
        public static string GetField(string strTrans, string strField)
        {
            try
            {
                string strFullField;

                // Field 0 is matched without a leading quote. Every other number is matched after
                // the closing quote of the field before it, so "1," does not match inside "11,".
                if (strField == "0")
                {
                    strFullField = strField + ",\"";
                }
                else
                {
                    strFullField = "\"" + strField + ",\"";
                }


                int intStartIndex = strTrans.IndexOf(strFullField);

                if (intStartIndex == -1)
                {
                    return "";
                }

                intStartIndex = intStartIndex + strFullField.Length;

                // In 0,"020"1,"ABC"99,"" field 1 starts after "1," and ends at the next quote,
                // giving ABC. A missing closing quote makes Substring throw, and the catch turns
                // that into an empty string, the same result as an absent field.
                int intEndIndex = strTrans.IndexOf("\"", intStartIndex);

                int intDiffIndex = intEndIndex - intStartIndex;

                return strTrans.Substring(intStartIndex, intDiffIndex);
            }
            catch (Exception e)
            {
                Debug.Print(@"FSMTransFunctions - Get Field: " + e.Message);
                return "";
            }
        }




        /// <summary>
        /// Takes a field and a new value and reports a transaction with the updated value. 
        /// The value is maintained if a new value is not supplied. 
        /// To remove a field send the string without the double quotes. 
        /// </summary>
        /// <param name="strTrans"></param>
        /// <param name="strField"></param>
        /// <param name="strNewValue"></param>
        /// <returns></returns>
        public static string FieldModification(string strTrans, string strField, string strNewValue = "")
        {
            // strOldValue is empty when the field is absent, so strOldField then matches only a
            // field that already has an empty value.
            string strOldValue = GetField(strTrans, strField);

            try
            {
                string strPrefix = strField == "0" ? "" : "\"";
                string strOldField = strField + ",\"" + strOldValue + "\"";
                int intOldIndex = strTrans.IndexOf(strPrefix + strOldField);
                if (intOldIndex != -1)
                {
                    // The index is moved past the leading quote so that removal keeps the previous
                    // field's closing quote.
                    intOldIndex += strPrefix.Length;
                }

                if (strNewValue == "")
                {
                    // An empty new value removes the whole field text, such as 1,"ABC". A field
                    // that is not found leaves the text unchanged.
                    return intOldIndex == -1 ? strTrans : strTrans.Remove(intOldIndex, strOldField.Length);
                }
                else
                {
                    if (strTrans.IndexOf("\"" + strField + ",\"") == -1)
                    {
                        // An absent field is inserted before the closing 99 field: 0,"020"99,""
                        // with field 1 and value X becomes 0,"020"1,"X"99,"".
                        return strTrans.Replace("\"99,\"\"", "\"" + strField + ",\"" + strNewValue + "\"99,\"\"");
                    }
                    else
                    {
                        // An existing field keeps its position; its old number-and-value text is
                        // removed and the new one is inserted at the same index.
                        return intOldIndex == -1 ? strTrans : strTrans.Remove(intOldIndex, strOldField.Length).Insert(intOldIndex, strField + ",\"" + strNewValue + "\"");
                    }

                }
            }
            catch (Exception e)
            {
                Debug.Print(@"FSMTransFunctions - Field Modify: " + e.Message);
                return strTrans;
            }

        }

        public static string ConvertTransacationFromBytes(byte[] input, bool RemoveNUll)
        {
            string ReturnValue = "";


            ReturnValue = Encoding.UTF8.GetString(input);

            if (RemoveNUll)
            {
                // Removes every NUL character, then trims leading and trailing whitespace.
                ReturnValue = ReturnValue.Replace("\0", "").Trim();
            }



            return ReturnValue;
        }

        public static string AddDoubleQuotes(this string Value)
        {
            return ("\"" + Value + "\"");
        }

        public static string AddImpliedDecimalPlaces(this string Value, int Places)
        {
            // Scales by 10 to the power Places and drops the decimal point: "12.34" with 2 places
            // gives 1234. The value is parsed with the current culture, and Convert.ToInt64 rounds
            // to the nearest whole number.
            return (Convert.ToInt64(Convert.ToDouble(Value) * Math.Pow(10, Places))).ToString();
        }
    }


}
