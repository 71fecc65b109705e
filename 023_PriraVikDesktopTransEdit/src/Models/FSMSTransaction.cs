// An FSMS transaction as TransEdit sends it to the FSMS server and
// reads its reply: 0,"<type>" then the fields N[-R],"value" and the ending 99,"".
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PriraVik.Desktop.TransEdit.Models
{
    public class FSMSTransaction
    {
        private static readonly Regex FieldPattern = new Regex("(\\d+)(?:-(\\d+))?,\"([^\"]*)\"");

        public FSMSTransaction()
        {
            TransactionType = "";
            Fields = new List<FSMSField>();
        }

        public FSMSTransaction(string transaction)
            : this()
        {
            Parse(transaction);
        }

        /// <summary>
        /// The value of field 0, e.g. "020" for a ship request.
        /// </summary>
        public string TransactionType { get; set; }

        /// <summary>
        /// The fields between field 0 and the ending field 99, in their order.
        /// </summary>
        public List<FSMSField> Fields { get; set; }

        public string FormattedTransaction
        {
            get
            {
                StringBuilder s = new StringBuilder();
                s.Append("0,\"" + TransactionType + "\"");
                foreach (FSMSField f in Fields)
                {
                    s.Append(f.FormattedField);
                }
                s.Append("99,\"\"");
                return s.ToString();
            }
        }

        /// <summary>
        /// Sets the field with this number (and recurrence), adding it when it is not there.
        /// </summary>
        public void SetField(string fieldNumber, string recurrance, string value)
        {
            FSMSField f = Fields.FirstOrDefault(k => k.FieldNumber == fieldNumber && k.RecurranceNumber == recurrance);
            if (f == null)
            {
                f = new FSMSField { FieldNumber = fieldNumber, RecurranceNumber = recurrance };
                Fields.Add(f);
            }
            f.Value = value;
        }

        /// <summary>
        /// Removes every field with this number, whatever its recurrence.
        /// </summary>
        public void DeleteField(string fieldNumber)
        {
            Fields.RemoveAll(k => k.FieldNumber == fieldNumber);
        }

        private void Parse(string transaction)
        {
            foreach (Match m in FieldPattern.Matches(transaction ?? ""))
            {
                string number = m.Groups[1].Value;
                if (number == "0")
                {
                    TransactionType = m.Groups[3].Value;
                }
                else if (number != "99")
                {
                    Fields.Add(new FSMSField { FieldNumber = number, RecurranceNumber = m.Groups[2].Value, Value = m.Groups[3].Value });
                }
            }
        }
    }
}
