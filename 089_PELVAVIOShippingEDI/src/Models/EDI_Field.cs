/*
 * Describes one fixed-width column of an EDI record line: its position, width, padding rules and
 * current text. The FieldValue setter does all the formatting, so each stored value is already
 * padded or cut to Length, and the record classes can join stored values straight into a line. The
 * setter reads Length, PadType, FillZero, IsImpliedDecimal and NoteNumber, so these must be set
 * before FieldValue. An object initializer applies its assignments in written order.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Text;
using PELVAVIO.Shipping.EDI.Models;

namespace PELVAVIO.Shipping.EDI.Models
{
    [Serializable]
    public class EDI_Field : IEDI_Field
    {
       
        private int _fieldNumber;
        private LineNumberType _lineNumberType;
        private bool _fillZero;
        private bool _isImpliedDecimal;
        Padding padding;
        private FieldRequirement _fieldRequirement;
        private string _fieldComment;
        private string _pelvavioFieldName;
        private int _length;
        private int _start;
        private int _stop;
        private bool _validated;
        private string _value;
        private bool _noteNumber;
        public int FieldNumber
        {
            get
            {
                return _fieldNumber;
            }
            set
            {
                _fieldNumber = value;
            }
        }
        public LineNumberType LineNumberType
        {
            get
            {
                return _lineNumberType;
            }
            set
            {
                _lineNumberType = value;
            }
        }
        public bool FillZero
        {
            get
            {
                return _fillZero;
            }
            set
            {
                _fillZero = value;
            }
        }
        public bool IsImpliedDecimal
        {
            get
            {
                return _isImpliedDecimal;
            }
            set
            {
                _isImpliedDecimal = value;
            }
        }
        public Padding PadType
        {
            get
            {
                return padding;
            }
            set
            {
                padding = value;
            }
        }
        public FieldRequirement FieldRequirement
        {
            get
            {
                return _fieldRequirement;
            }
            set
            {
                _fieldRequirement = value;

            }
        }

        public string FieldComment
        {
            get
            {
                return _fieldComment;
            }
            set
            {
                _fieldComment = value;
            }
        }
        public string PELVAVIOFieldName
        {
            get
            {
                return _pelvavioFieldName;
            }
            set
            {

                _pelvavioFieldName = value;

            }
        }

        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }

        /// <summary>
        /// Start and Stop are 1-based inclusive positions in the output line. This class does not
        /// check them against Length, and formatting does not use them.
        /// </summary>
        public int Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }

        public int Stop
        {
            get
            {
                return _stop;
            }
            set
            {
                _stop = value;
            }
        }

        public bool Validated
        {
            get
            {
                return _validated;
            }
            set
            {
                _validated = value;
            }
        }

        /// <summary>
        /// The setter normalises input first: null becomes empty, surrounding whitespace is trimmed
        /// and letters are upper-cased. The text is then padded and cut to exactly Length
        /// characters. Example: Length 7, Left, FillZero and implied decimal turn "12.50" into
        /// "1250" and then "0001250".
        /// </summary>
        public string FieldValue
        {
            get
            {
                return _value;
            }

            set
            {
                string s = (value ?? "").Trim().ToUpper();
                if (NoteNumber)
                {
                    // The note-number path ignores PadType and FillZero. Text is right-padded with
                    // spaces to 15 and then cut to Length, so with Length 15 "123456789" is stored
                    // as those nine digits followed by six spaces.
                    s = s.PadRight(15, ' ');
                    _value = s.Substring(0, Length);
                }
                else
                {
                    // Implied-decimal values lose their point, comma, apostrophe and Arabic
                    // decimal separators, so the decimals are carried by digit position; "1,5" and
                    // "1.5" both become "15".
                    if (IsImpliedDecimal)
                        s = s.Replace(".", "").Replace(",", "").Replace("'", "").Replace("٫", "");
                    if (PadType == Padding.Left && !FillZero)
                        s = s.PadLeft(Length, ' ');
                    else if (PadType == Padding.Left && FillZero)
                        s = s.PadLeft(Length, '0');
                    else if (PadType == Padding.Right && !FillZero)
                        s = s.PadRight(Length, ' ');
                    else if (PadType == Padding.Right && FillZero)
                        s = s.PadRight(Length, '0');
                    // Padding only lengthens, so this cut is what shortens over-long input. With
                    // right padding and Length 8, "ABCDEFGHIJ" is stored as "ABCDEFGH". Left
                    // padding keeps the left end as well, so an over-long value loses its trailing
                    // characters.
                    _value = s.Substring(0, (Length));
                }
            }
        }
        public bool NoteNumber
        {
            get { return _noteNumber; }
            set { _noteNumber = value; }
        }
        /// <summary>
        /// Writes every public property as "Name: value" on its own line, with "(null)" for null
        /// values; FieldValue appears with its padding.
        /// </summary>
        public override string ToString()
        {
            if (_PropertyInfos == null)
                _PropertyInfos = this.GetType().GetProperties();

            var sb = new StringBuilder();

            foreach (var info in _PropertyInfos)
            {
                var value = info.GetValue(this, null) ?? "(null)";
                sb.AppendLine(info.Name + ": " + value.ToString());
            }
            // The property cache is cleared after each call, so the next call reflects over the
            // type again.
            _PropertyInfos = null;
            return sb.ToString();
        }
        private PropertyInfo[] _PropertyInfos = null;
    }
}
