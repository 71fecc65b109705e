/*
 * Holds one numbered field of an FSMS transaction: a field number, an optional recurrence number
 * and a string value. Typed getters convert the value on demand and fall back to zero or false
 * instead of throwing, writing the error to debug output. FormattedField converts the field to and
 * from the text form number[-recurrence],"value", which FSMSTransaction concatenates into whole
 * transactions.
 */
using System;
using System.Linq;
using System.Diagnostics;


namespace PriraVik.Desktop.Databases.Models
{
    public class FSMSField 
    {

        public int FieldNumber { get; set; }
        /// <summary>
        /// Zero means the field does not repeat; FullFieldName and FormattedField then leave the
        /// -recurrence suffix off.
        /// </summary>
        public int RecurranceNumber { get; set; }
        public string Value { get; set; }

        public string FieldDescription { get; set; }

        public double ValueDouble
        {
            get
            {
                double d;

                try
                {
                    d = Convert.ToDouble(this.Value);
                }
                catch (Exception ex)
                {
                    Debug.Print("FSMS Field - Value Double: "  + ex.Message);
                    d = 0.00;
                }

                return d;
            }

        }

        public decimal ValueDecimal
        {
            get
            {
                decimal m;

                try
                {
                    m = Convert.ToDecimal(this.Value);
                }
                catch (Exception ex)
                {
                    Debug.Print("FSMS Field - Value Decimal: "  + ex.Message);
                    m = 0.00M;
                }

                return m;
            }

        }

        /// <summary>
        /// Treats the stored text as a count of hundredths: "1234" gives 12.34 and "5" gives 0.05.
        /// </summary>
        public decimal ValueMoney
        {
            get
            {
                decimal m;

                try
                {
                    m = Convert.ToDecimal(this.Value) / 100.00M;
                }
                catch (Exception ex)
                {
                    Debug.Print("FSMS Field - Value Money: "  + ex.Message);
                    m = 0.00M;
                }

                return m;
            }

        }

        public int ValueInt
        {
            get
            {
                int i;

                try
                {
                    // Converted through Int32, so values outside the int range give 0.
                    i = Convert.ToInt32(this.Value);
                }
                catch (Exception ex)
                {
                    Debug.Print("FSMS Field - Value Int: "  + ex.Message);
                    i = 0;
                }

                return i;
            }

        }

        /// <summary>
        /// Case-insensitive: only "y", "yes" and "1" are true; null, blank and any other text are
        /// false.
        /// </summary>
        public bool ValueBool
        {
            get
            {
                bool b;

                if (this.Value == null) return false;

                try
                {
                    if (this.Value.ToLower() == "y" || this.Value.ToLower() == "1" || this.Value.ToLower() == "yes")
                    {
                        b = true;
                    }
                    else
                    {
                        b = false;
                    }
                }
                catch (Exception ex)
                {
                    Debug.Print("FSMS Field - Value Bool: "  + ex.Message);
                    b = false;
                }

                return b;
            }

        }


        public FSMSField()
        {
            FieldNumber = 0;
            RecurranceNumber = 0;
            Value = "";
        }

        /// <summary>
        /// Trims the value, unlike the three-argument constructor, which stores it as given; a null
        /// value makes Trim throw.
        /// </summary>
        public FSMSField(int fieldNumber, string value)
        {
            FieldNumber = fieldNumber;
            Value = value.Trim();
            RecurranceNumber = 0;
        }

        public FSMSField(int fieldNumber, int recurranceNo, string value)
        {
            FieldNumber = fieldNumber;
            RecurranceNumber = recurranceNo;
            Value = value;
        }

        public override string ToString()
        {
            string strOut = "FSMS Field: " + this.FieldNumber.ToString() + "\n";
            strOut += "Recurrence: " + this.RecurranceNumber.ToString() + "\n";
            strOut += "Value: " + this.Value + "\n";
            strOut += "Formated: " + this.FormattedField;

            return strOut;
        }

        /// <summary>
        /// Yields "12" for field 12 with no recurrence, and "12-3" when the recurrence is 3.
        /// </summary>
        public string FullFieldName
        {
            get
            {
                string s = "";

                s = FieldNumber.ToString();

                if (RecurranceNumber != 0)
                {
                    s += "-" + RecurranceNumber.ToString();
                }
                
                return s;
            }
        }

        /// <summary>
        /// Getter example: field 12, recurrence 3 and value abc give 12-3,"abc". No separator
        /// follows the closing quote, so fields can be appended one after another to form a
        /// transaction.
        /// </summary>
        public string FormattedField
        {
            get
            {
                string s = "";

                s = FieldNumber.ToString();

                if (RecurranceNumber != 0)
                {
                    s += "-" + RecurranceNumber.ToString();
                }

                s = s + ",";

                s = s + "\"" + Value + "\"";
                
                return s;
            }
            set
            {

                string strErr = "";

                try
                {
                      
                        // All three members are reset first, so text that fails partway leaves
                        // whatever was parsed before the failure and defaults for the rest; with
                        // no comma, IndexOf returns -1 and Substring throws at once.
                        Value = "";
                        RecurranceNumber = 0;
                        FieldNumber = 0;
                        int i = value.IndexOf(',');
                        string n = value.Substring(0, i);

                        if (n.Contains("-"))
                        {
                            string[] n2 = n.Split('-');
                            // Convert.ToInt16 limits both numbers to the short range; larger text
                            // throws and is caught below.
                            FieldNumber = Convert.ToInt16(n2[0]);
                            RecurranceNumber = Convert.ToInt16(n2[1]);
                        }
                        else
                        {
                            FieldNumber = Convert.ToInt16(n);
                        }


                        // Skips the comma and the opening quote, then drops the last character as
                        // the closing quote: for 12-3,"abc" i is 4, v is abc" and Value becomes
                        // abc.
                        string v = value.Substring(i + 2);

                        Value = v.Substring(0, v.Length - 1);
                }
                catch (Exception ex)
                {
                    // Errors only go to debug output; the setter never throws to its caller.
                    Debug.Print("FSMS Field - Formatted Field: "  + ex.Message);
                    strErr = ex.Message;
                }

                return;
            }
        }





    }
}
