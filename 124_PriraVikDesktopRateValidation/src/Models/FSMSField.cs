/*
 * Models the fields of an FSMS transaction. Each FSMSField holds a field number, an optional
 * recurrence number and a string value, and its typed readers fall back to 0 or false instead of
 * throwing. FormattedField converts a field to and from its wire form: the number, "-recurrence"
 * when that is non-zero, a comma and the quoted value. FSMSTransaction concatenates these into
 * whole transactions. EnumFunctions turns enum values into the text stored in field 0, and
 * FSMSFieldDescription pairs a field ID with a text.
 */
using System;
using PriraVik.Desktop.RateValidation.Extensions;

namespace PriraVik.Desktop.RateValidation.Models
{
    public static class EnumFunctions
    {
        /// <summary>
        /// Returns the text of the member's first DescriptionAttribute, or the member name when it
        /// has none. A value that matches no single named member finds no member and also falls
        /// back to ToString.
        /// </summary>
        public static string GetDescription(Enum en)
        {
            System.Reflection.MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
                if (attrs != null && attrs.Length > 0)
                    return ((System.ComponentModel.DescriptionAttribute)attrs[0]).Description;
            }
            return en.ToString();
        }
    }
    public class FSMSField
    {
        public int FieldNumber { get; set; }
        public int RecurranceNumber { get; set; }
        public string Value { get; set; }

        public string FieldDescription { get; set; }

        /// <summary>
        /// Parses with the current culture. Any conversion failure gives 0, so a real 0 can't be
        /// told apart from text that isn't a number.
        /// </summary>
        public double ValueDouble
        {
            get
            {
                try
                {
                    return Convert.ToDouble(Value);
                }
                catch (Exception) { }
                return 0;
            }
        }
        public decimal ValueDecimal
        {
            get
            {
                try
                {
                    return Convert.ToDecimal(Value);
                }
                catch (Exception) { }
                return 0;
            }
        }
        /// <summary>
        /// Treats the value as an amount in hundredths, so "12345" reads as 123.45, and text that
        /// can't be parsed gives 0.
        /// </summary>
        public decimal ValueMoney
        {
            get
            {
                try
                {
                    return Convert.ToDecimal(Value) / 100;
                }
                catch (Exception) { }
                return 0;
            }
        }        
        /// <summary>
        /// Converted through Int32, so anything outside the int range overflows and returns 0.
        /// </summary>
        public int ValueInt
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Value);
                }
                catch (Exception) { }
                return 0;
            }
        }

        /// <summary>
        /// The comparison ignores case, so "Y", "1" and "YES" give true; null and every other text
        /// give false.
        /// </summary>
        public bool ValueBool
        {
            get
            {
                if (Value == null) return false;
                try
                {
                    if (Value.ToLower() == "y" || Value.ToLower() == "1" || Value.ToLower() == "yes")
                        return true;
                    else
                        return false;
                }
                catch (Exception) { }
                return false;
            }
        }
        public FSMSField()
        {
            FieldNumber = 0;
            RecurranceNumber = 0;
            Value = "";
        }
        /// <summary>
        /// The value is trimmed, so it must not be null. The three-argument constructor stores its
        /// value untrimmed.
        /// </summary>
        public FSMSField(int fieldNumber, string value)
        {
            this.FieldNumber = fieldNumber;
            this.Value = value.Trim();
            this.RecurranceNumber = 0;
        }
        public FSMSField(int fieldNumber, int recurranceNo, string value)
        {
            this.FieldNumber = fieldNumber;
            this.RecurranceNumber = recurranceNo;
            this.Value = value;
        }
        public override string ToString()
        {
            return "FSMS Field: " + FieldNumber.ToString() + "\n" +
                    "Recurrence: " + RecurranceNumber.ToString() + "\n" +
                    "Value: " + Value + "\n" +
                    "Formated: " + FormattedField;
        }
        /// <summary>
        /// Gives "12-3" for field 12 with recurrence 3, and just "12" when the recurrence is 0.
        /// This is the same prefix that FormattedField writes.
        /// </summary>
        public string FullFieldName
        {
            get
            {
                string v = "";
                v = FieldNumber.ToString();
                if (RecurranceNumber != 0)
                    v += "-" + RecurranceNumber.ToString();
                return v;
            }
        }
        public string FormattedField
        {
            get
            {
                string v = "";
                v = FieldNumber.ToString();
                if (RecurranceNumber != 0)
                    v += "-" + RecurranceNumber.ToString();
                v += ",";
                v += "\"" + Value + "\"";
                return v;
            }
            set
            {
                try
                {
                    // All three parts are reset first. A failure part way through leaves the
                    // zeros, or whatever was assigned before the failing step, and the exception
                    // is swallowed.
                    Value = "";
                    RecurranceNumber = 0;
                    FieldNumber = 0;
                    int index = value.IndexOf(',');
                    // Text without a comma gives index -1, so Substring throws and the field stays
                    // reset.
                    string sFieldNumbers = value.Substring(0, index);
                    if (sFieldNumbers.Contains("-"))
                    {
                        string[] sf = sFieldNumbers.Split('-');
                        // Convert.ToInt16 limits field and recurrence numbers to 32767. Larger
                        // text throws, and the catch swallows the exception.
                        FieldNumber = Convert.ToInt16(sf[0]);
                        RecurranceNumber = Convert.ToInt16(sf[1]);
                    }
                    else
                    {
                        FieldNumber = Convert.ToInt16(sFieldNumbers);
                    }
                    // Skips the comma and the opening quote, then drops the last character, the
                    // closing quote. For example, 12-3,"abc" gives field 12, recurrence 3 and
                    // value abc.
                    string data = value.Substring(index + 2);
                    Value = data.Substring(0, data.Length - 1);
                }
                catch (Exception ex)
                {
                    string m = ex.Message;
                }
            }
        }
    }
    public class FSMSFieldDescription
    {
        public int ID { get; set; }
        public string Description { get; set; }
        public FSMSFieldDescription()
        {
            ID = -1;
            Description = "";
        }
        public FSMSFieldDescription(int id, string desc)
        {
            ID = id;
            Description = desc;
        }
    }
}
