/*
 * Builds, parses and edits FSMS transactions. A transaction is text made of a field-0 entry naming
 * the type, numbered fields each written as number,"value", and a closing 99,"" entry.
 * FSMSTransaction keeps a parsed form: Parse splits the text into FSMSField objects and sets
 * TransacationType, and the FSMSTransacation getter rebuilds the text from the type and from
 * Fields in list order. TransactionFunctions works on raw strings instead, reading, replacing,
 * adding or removing one field by searching for its quoted prefix. It also has helpers for
 * download flags, reply errors and number scaling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PriraVik.Desktop.RateValidation.Extensions;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class FSMSTransaction
    {
        public TransacationTypes TransacationType { get; set; }
        public List<string> Messages { get; set; }
        public bool Error { get; set; }
        public string ModuleName { get; set; }
        // for batches, we need to know which transactions go with our batch
        public string BatchGUID { get; set; }

        public FSMSTransaction()
        {
            Error = false;
            Messages = new List<string>();
            ModuleName = "";
            TransacationType = TransacationTypes.Unknown;
            Fields = new List<FSMSField>();
        }

        /// <summary>
        /// Fields must exist before Parse fills it. Parse runs before Messages and ModuleName are
        /// set, and any format exception it throws escapes the constructor.
        /// </summary>
        public FSMSTransaction(string strTransacation)
        {
            Fields = new List<FSMSField>();
            TransacationType = TransacationTypes.Unknown;
            Parse(strTransacation);
            Error = false;
            Messages = new List<string>();
            ModuleName = "";
        }
        public List<FSMSField> Fields { get; set; }

        public override string ToString()
        {
            string v;
            v = "FSMS Tranascation: " + TransacationType.ToString() + "\n";
            v += "Fields:";
            foreach (FSMSField f in Fields)
            {
                v += f.ToString() + "\n";
            }
            v += "Transacation: " + FSMSTransacation;
            return v;
        }
        private string TransacationEnding
        {
            get
            {
                // This is a verbatim string with doubled quotes, so its text is 99,"" .
                string endingTransaction = @"99,""""";
                return endingTransaction;
            }
        }
        /// <summary>
        /// Gives 0, followed by the quoted description of the enum value equal to TransacationType.
        /// </summary>
        private string TransacationStart
        {
            get
            {
                string v = "0,";
                foreach (TransacationTypes t in Enum.GetValues(typeof(TransacationTypes)))
                {
                    if (t == TransacationType)
                    {
                        v += "\"" + EnumFunctions.GetDescription(t) + "\"";
                    }
                }
                return v;
            }
        }
        /// <summary>
        /// With type description T and fields 1=abc and 2-1=x, the getter yields
        /// 0,"T"1,"abc"2-1,"x"99,"" with no separators between entries.
        /// </summary>
        public string FSMSTransacation
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(TransacationStart);
                foreach (FSMSField f in Fields)
                {
                    sb.Append(f.FormattedField);
                }
                sb.Append(TransacationEnding);
                return sb.ToString();
            }
            set
            {
                Parse(value);
            }
        }

        /// <summary>
        /// Clears the type and Fields first, so assigning FSMSTransacation replaces the old content
        /// rather than merging with it.
        /// </summary>
        private void Parse(string s)
        {
            TransacationType = TransacationTypes.Unknown;

            Fields.Clear();

            s = s.Trim();
            // Null text fails at Trim, and empty text makes Substring throw
            // ArgumentOutOfRangeException, so neither reaches this message.
            if (s.Substring(0, 1) != "0")
            {
                throw new Exception("The transaction format is invalid.  A proper transaction starts with 0.");
            }
            // Marks each comma-quote pair so that splitting on the remaining quotes leaves one
            // number^|^value piece per entry. For example, 0,"T"1,"abc"99,"" becomes the pieces
            // 0^|^T, 1^|^abc, 99^|^ and an empty piece.
            s = s.Replace(",\"", "^|^");
            string[] sarr = s.Split('"');
            foreach (string fld in sarr)
            {
                // A piece that fails is skipped silently, so the remaining pieces still parse.
                try
                {
                    string[] sArr2 = fld.Split(new string[] { "^|^" }, StringSplitOptions.None);

                    FSMSField f = new FSMSField();
                    if (sArr2.Length > 1)
                    {
                        f.Value = sArr2[1];
                    }
                    if (sArr2.Length > 0)
                    {
                        string[] fldno = sArr2[0].Split('-');
                        if (fldno.Length > 0)
                        {
                            f.FieldNumber = GetFieldNumber(fldno[0]);
                        }
                        if (fldno.Length > 1)
                        {
                            f.RecurranceNumber = GetFieldNumber(fldno[1]);
                        }
                    }
                    // Field-0 pieces carry the type. Their value is compared with every enum
                    // description, the last match wins, and these pieces are never added to
                    // Fields.
                    if (f.FieldNumber == 0)
                    {
                        foreach (TransacationTypes t in Enum.GetValues(typeof(TransacationTypes)))
                        {
                            if (EnumFunctions.GetDescription(t) == f.Value)
                            {
                                TransacationType = t;
                            }
                        }
                    }
                    else
                    {
                        // The closing 99 entry is left out, so rebuilding through FSMSTransacation
                        // writes exactly one ending.
                        if (f.FieldNumber >= 0 && f.FieldNumber != 99)
                        {
                            Fields.Add(f);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// int.TryParse writes 0 to its out argument on failure. The -42 start value is therefore
        /// overwritten, and text that isn't a number, such as the empty trailing piece, becomes
        /// field 0.
        /// </summary>
        private int GetFieldNumber(string s)
        {
            int fldNo = -42;
            int.TryParse(s, out fldNo);
            return fldNo;
        }
        /// <summary>
        /// Single throws when no field or more than one field matches. The exception is swallowed
        /// and a new empty FSMSField, not in Fields, is returned, so callers get Value "" rather
        /// than null.
        /// </summary>
        public FSMSField getField(int Number, int Recurrance)
        {
            FSMSField f = new FSMSField();
            try
            {
                f = Fields.Single(x => x.FieldNumber == Number && x.RecurranceNumber == Recurrance);

                if (f == null)
                    return new FSMSField();
            }
            catch (Exception)
            {
            }
            return f;
        }
        /// <summary>
        /// Replaces a field by removing the match and appending a new one, so an edited field moves
        /// to the end of Fields and of the rebuilt text. SingleOrDefault throws on duplicates; the
        /// catch swallows that and Fields stays unchanged.
        /// </summary>
        public void ModifyField(int Number, int Recurrance, string value)
        {
            try
            {
                FSMSField f = new FSMSField();
                f = Fields.SingleOrDefault(x => x.FieldNumber == Number && x.RecurranceNumber == Recurrance);
                if (f == null)
                {
                    FSMSField f2 = new FSMSField(Number, Recurrance, value);
                    Fields.Add(f2);
                }
                else
                {
                    Fields.Remove(f);
                    FSMSField f3 = new FSMSField(Number, Recurrance, value);
                    Fields.Add(f3);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Targets only recurrence 0. When the field is missing, getField returns an instance not
        /// in the list, so Remove does nothing.
        /// </summary>
        public void DeleteField(int Number)
        {
            try
            {
                FSMSField f = getField(Number, 0);
                Fields.Remove(f);
            }
            catch (Exception)
            {
            }
        }
    }
    public static class TransactionFunctions
    {
        /// <summary>
        /// Builds a 29-character Y/N string in which position i is Y when a DownloadType with
        /// integer value i is in the list. For example, values 0 and 2 give YNY followed by 26 N.
        /// Values of 29 or more are ignored.
        /// </summary>
        public static string GetDownloadFlag(List<DownloadType> types)
        {
            string downloadOptions = "";
            const int maxPosition = 29;
            // NONE anywhere in the list selects a fixed 29-character pattern, and the other
            // entries are ignored.
            if (types.Exists(k => k == DownloadType.NONE))
            {
                downloadOptions = "YNNNYNNNNNNNYNNYYYNNYYNNYYNNN";
            }
            else
            {
                for (int i = 0; i < maxPosition; i++)
                {
                    if (types.Exists(k => (int)k == i))
                    {
                        downloadOptions += "Y";
                    }
                    else
                    {
                        downloadOptions += "N";
                    }
                }
            }
            return downloadOptions;
        }

        /// <summary>
        /// Collects field 3 and then 3-1 up to 3-9, stopping at the first empty one. With 3=A and
        /// 3-1=B the result is " | A | B". Field 3 is always added, so a reply without it yields "
        /// | ".
        /// </summary>
        public static string GetReplyErrors(string reply)
        {
            string error = "";
            for (int i = 0; i < 10; i++)
            {
                if (i == 0)
                {
                    error = " | " + GetField(reply, "3");
                }
                else
                {
                    string er = GetField(reply, "3-" + i.ToString());
                    if (er == string.Empty)
                        return error;
                    error += " | " + er;
                }
            }
            return error;
        }
        /// <summary>
        /// Returns the text between the field's opening and the next quote. In 0,"T"12,"abc"99,""
        /// field 12 gives abc. A missing field and an empty value both give "".
        /// </summary>
        public static string GetField(string strTrans, string strField)
        {
            try
            {
                string strBegin;

                if (strField == "0")
                {
                    strBegin = strField + ",\"";
                }
                else
                {
                    // The leading quote anchors the search at the end of the previous value, so
                    // asking for field 2 can't match the tail of 12. Field 0 starts the text with
                    // no quote before it, so it is matched without one.
                    strBegin = "\"" + strField + ",\"";
                }
                int iStart = strTrans.IndexOf(strBegin);

                if (iStart == -1)
                    return "";

                iStart = iStart + strBegin.Length;

                // Without a closing quote, IndexOf returns -1 and the length turns negative.
                // Substring then throws, and the catch returns "".
                int iLength = strTrans.IndexOf("\"", iStart) - iStart;

                return strTrans.Substring(iStart, iLength);
            }
            catch (Exception)
            {
                return "";
            }
        }
        public static string FieldModification(string strTrans, string strField, string strNewValue = "")
        {
            //this one removes the field from transaction if strNewValue is not provided.
            //if field is to be modified, supply new value in strNewValue

            string strOldField = GetField(strTrans, strField);
            // The quote put before the text lets field 0, which starts it, match like the others.
            string strQuoted = "\"" + strTrans;
            try
            {
                if (strNewValue == "")
                {
                    // Removing field 12 from 0,"T"12,"abc"99,"" replaces "12,"abc" with a single
                    // quote; dropping the added leading quote then leaves 0,"T"99,"". Replace acts
                    // on every identical occurrence.
                    return strQuoted.Replace("\"" + strField + ",\"" + strOldField + "\"", "\"").Substring(1);
                }
                if (strQuoted.IndexOf("\"" + strField + ",\"") == -1)
                {
                    // A field that isn't present is inserted just before the closing entry, so
                    // adding 5=x gives 0,"T"5,"x"99,"". Text that lacks the closing entry comes
                    // back unchanged.
                    return strTrans.Replace(@"""99,""""", "\"" + strField + ",\"" + strNewValue + "\"" + @"99,""""");
                }
                else
                {
                    return strQuoted.Replace("\"" + strField + ",\"" + strOldField + "\"", "\"" + strField + ",\"" + strNewValue + "\"").Substring(1);
                }
            }
            catch (Exception)
            {
                return strTrans;
            }
        }
        /// <summary>
        /// Decodes the bytes as UTF-8. When RemoveNUll is set, every NUL character is dropped and
        /// the ends are trimmed.
        /// </summary>
        public static string ConvertTransacationFromBytes(byte[] input, bool RemoveNUll)
        {
            //don't forget!!!!  Byte array is NULL Terminated!!!
            string s = "";
            s = System.Text.Encoding.UTF8.GetString(input);
            if (RemoveNUll)
            {
                s = s.Replace("\0", "").Trim();
            }
            return s;
        }
        public static string AddDoubleQuotes(this string Value)
        {
            return "\"" + Value + "\"";
        }
        /// <summary>
        /// Scales by 10 to the power Places and rounds with Convert.ToInt64, which rounds to the
        /// nearest integer (ties to even) rather than truncating. For example, "12.34" with 2
        /// places gives "1234". Parsing uses the current culture, and text that isn't a number
        /// throws.
        /// </summary>
        public static string AddImpliedDecimalPlaces(this string Value, int Places)
        {
            const int value_power = 10;
            string temp = Convert.ToInt64(Convert.ToDouble(Value) * Math.Pow(value_power, Places)).ToString();
            return temp;
        }
    }
}
