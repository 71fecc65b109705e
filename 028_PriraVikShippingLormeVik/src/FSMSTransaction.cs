// The FSMS transaction and field of the FSMS engine, as 092 and 124 hold them in their own namespaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace PriraVik.Shipping.LormeVik
{
    /// <summary>
    /// A numbered-field transaction: a type in field 0, then fields written as
    /// number[-recurrence],"value", then 99,"" to end it.
    /// </summary>
    public class FSMSTransaction
    {
        public TransacationTypes TransacationType { get; set; }

        public List<string> Messages { get; set; }

        public bool Error { get; set; }

        public string ModuleName { get; set; }

        public string BatchGUID { get; set; }

        public List<FSMSField> Fields { get; set; }

        public override string ToString()
        {
            string strTran = "FSMS Tranascation: " + this.TransacationType.ToString() + "\n";

            strTran +="Fields:";

            foreach (FSMSField f in this.Fields)
            {
                strTran += f.ToString() + "\n";
            }

            strTran += "Transacation: " + this.FSMSTransacation;

            return strTran;
        }

        public FSMSTransaction()
        {
            Error = false;
            Messages = new List<string>();
            this.ModuleName = "";
            this.TransacationType = TransacationTypes.Unknown;
            this.Fields = new List<FSMSField>();
        }

        /// <summary>
        /// Parse throws on text that does not start with "0", so construction fails for such input.
        /// </summary>
        public FSMSTransaction(string strTransacation)
        {
            Fields = new List<FSMSField>();
            TransacationType = TransacationTypes.Unknown;

            Parse(strTransacation);

            Error = false;
            Messages = new List<string>();
            this.ModuleName = "";

        }

        private string TransacationEnding
        {
            get
            {
                return "99,\"\"";
            }
        }

        private string TransacationStart
        {
            get
            {
                string strStart = "0,";

                // If the type has no matching enum member, the start is "0," with no quoted value.
                foreach (TransacationTypes tType in Enum.GetValues(typeof(TransacationTypes)))
                {
                    if (tType == this.TransacationType)
                    {
                        strStart = strStart + "\"" + EnumFunctions.GetDescription(tType) + "\"";
                    }
                }
                return strStart;
            }
        }

        public string FSMSTransacation
        {
            get
            {

                StringBuilder strB = new StringBuilder();

                strB.Append(TransacationStart);

                foreach (FSMSField f in Fields)
                {
                    strB.Append(f.FormattedField);
                }

                strB.Append(TransacationEnding);

                return strB.ToString();
            }
            set
            {
                Parse(value);
            }
        }

        /// <summary>
        /// Parse clears the type and fields first, so it replaces the previous contents rather than
        /// merging into them.
        /// </summary>
        private void Parse(string s)
        {

            this.TransacationType = TransacationTypes.Unknown;
            this.Fields.Clear();

            {

                s = s.Trim();

                if (s.Substring(0, 1) != "0")
                {
                    Exception e = new Exception("The transaction format is invalid.  A proper transaction starts with 0.");
                    throw e;

                }
                else
                {
                    // Example: 0,"050"1,"x"99,"" becomes 0^|^050"1^|^x"99^|^"". Splitting on the
                    // quote gives the pieces "0^|^050", "1^|^x" and "99^|^".
                    s = s.Replace(",\"", "^|^");
                    string[] pieces = s.Split('"');

                    foreach (string p in pieces)
                    {
                        try
                        {

                            string[] pd = p.Split(new string[] { "^|^" }, StringSplitOptions.None);

                            FSMSField newField = new FSMSField();

                            if (pd.Length > 1) newField.Value = pd[1];

                            if (pd.Length > 0)
                            {
                                // "12-3" gives field 12 with recurrence 3. A number with no dash
                                // keeps recurrence 0.
                                string[] fParts = pd[0].Split('-');

                                if (fParts.Length > 0) newField.FieldNumber = GetFieldNumber(fParts[0]);
                                if (fParts.Length > 1) newField.RecurranceNumber = GetFieldNumber(fParts[1]);
                            }

                            // Field 0 sets the transaction type by matching the enum descriptions.
                            // Field 99 is the terminator and is not stored.
                            if (newField.FieldNumber == 0)
                            {
                                foreach (TransacationTypes tType in Enum.GetValues(typeof(TransacationTypes)))
                                {
                                    if (EnumFunctions.GetDescription(tType) == newField.Value) TransacationType = tType;
                                }


                            }
                            else if (newField.FieldNumber >= 0 && newField.FieldNumber != 99)
                            {
                                Fields.Add(newField);
                            }



                        }
                        catch (Exception fexe)
                        {
                            Debug.Print("FSMS Transaction - Parse Fields: " + fexe.Message);
                        }
                    }

                }

            }
        }


        private int GetFieldNumber(string s)
        {
            int fNum = -42;

            // When TryParse fails it sets fNum to 0, so unparsable text yields 0, not -42.
            if (int.TryParse(s, out fNum))
            {
                return fNum;
            }
            else
            {
                Debug.Print("FSMS Transaction - GetFieldNumber: Invalid Field Numebr");
                return fNum;
            }
        }

        /// <summary>
        /// Single() throws when there is no match or when there are duplicates. The catch then
        /// returns a new empty field (number 0, value "").
        /// </summary>
        public FSMSField getField(int Number, int Recurrance)
        {
            FSMSField f = new FSMSField();

            try
            {

                f = (from fx in Fields
                     where fx.FieldNumber == Number
                     && fx.RecurranceNumber == Recurrance
                     select fx).Single();


                if (f == null)
                {
                    return new FSMSField();
                }
            }

            catch(Exception ex)
            {
                Debug.Print("FSMS Transaction - getField: " + ex.Message);
            }

            return f;
        }

        public void ModifyField(int Number, int Recurrance, string value)
        {
            try
            {
                FSMSField f = new FSMSField();

                f = (from fx in Fields
                     where fx.FieldNumber == Number
                     && fx.RecurranceNumber == Recurrance
                     select fx).SingleOrDefault();

                if (f == null)
                {
                    FSMSField newF = new FSMSField(Number, Recurrance, value);
                    Fields.Add(newF);
                }
                else
                {
                    Fields.Remove(f);
                    FSMSField newF = new FSMSField(Number, Recurrance, value);
                    Fields.Add(newF);
                }
            }
            catch (Exception ex)
            {
                Debug.Print("FSMS Transaction - ModifyField: " + ex.Message);
            }

        }

        /// <summary>
        /// Only recurrence 0 is looked up. When the field is not found, removing the empty
        /// placeholder leaves Fields unchanged.
        /// </summary>
        public void DeleteField(int Number)
        {
            try
            {
                FSMSField f = getField(Number, 0);
                Fields.Remove(f);
            }
            catch (Exception ex)
            {
                Debug.Print("FSMS Transaction - DeleteField: " + ex.Message);
            }
        }
    }
}
