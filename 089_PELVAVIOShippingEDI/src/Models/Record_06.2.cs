/*
 * Builds the layout of a type 06 record line: eleven EDI_Field columns running without gaps from
 * position 1 to 120, which callers set and read by exact field name. The constructor presets
 * package "001", piece sequence "00001" and record identifier "06". The remaining columns start as
 * spaces or zeros of full width. Helpers.MakeLine over RecordList produces the 120-character line,
 * provided the list order is kept.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PELVAVIO.Shipping.EDI.Models;

namespace PELVAVIO.Shipping.EDI.Models
{
    [Serializable]
    public class Record_06
    {
        /// <summary>
        /// Live list in line order. Replacing or reordering it changes both the name lookups and
        /// the column positions MakeLine writes.
        /// </summary>
        public List<EDI_Field> RecordList
        {
            get { return _Record_06; }
            set { _Record_06 = value; }
        }

        /// <summary>
        /// Assigns the value to all fields with that exact name. Non-matching fields are given
        /// their own value again, which reruns the setter and keeps their width.
        /// </summary>
        [DebuggerStepThrough]
        public void UpdateByFieldName(string EDIFieldName, string value)
        {
            _Record_06.ForEach(x => x.FieldValue = (x.PELVAVIOFieldName == EDIFieldName) ? value : x.FieldValue);
        }

        /// <summary>
        /// Returns the first match's stored, padded value with true. With no match, the [0] index
        /// throws and the catch yields an empty value and false.
        /// </summary>
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            bool retVal;
            try
            {
                value = _Record_06.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList()[0];
                retVal = true;
            }
            catch
            {
                value = "";
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Created per instance, so each Record_06 keeps separate field objects.
        /// </summary>
        private List<EDI_Field> _Record_06 = new List<EDI_Field>();

        public Record_06()
        {
            EDI_Field field = new EDI_Field();
            // Eleven passes for cases 0 to 10; the field at index i has FieldNumber i + 1.
            for (int i = 0; i < (11); i++)
            {
                switch (i)
                {
                    case 0:
                        field = new EDI_Field
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "TO_USER",
                            Length = 8,
                            Start = 01,
                            Stop = 08,
                            FieldNumber = 01,
                            FieldValue = "",
                        };
                        break;
                    case 1:
                        field = new EDI_Field
                        {
                            FieldComment = "Unique ID to identify the sending External Data Source aka Trading Partner ID. Please Ask your PELVAVIO contact or you have to use this, and what ID you have to use.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "TRANSMISSION",
                            Length = 20,
                            Start = 09,
                            Stop = 28,
                            FieldNumber = 02,
                            FieldValue = "",
                        };
                        break;
                    // Zero-filled nine-character account column, as in the other record types.
                    case 2:
                        field = new EDI_Field
                        {
                            FieldComment = "Sender PELVAVIO account number, please use leading zeroes",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "SENDER_ACC",
                            Length = 09,
                            Start = 29,
                            Stop = 37,
                            FieldNumber = 03,
                            FieldValue = "",
                        };
                        break;
                    // NoteNumber follows FieldValue here too, so the starting empty value becomes
                    // 15 spaces through right padding. Later values are right-padded to 15 by the
                    // note-number path.
                    case 3:
                        field = new EDI_Field
                        {
                            FieldComment = "PELVAVIO Consignment Note Number, fill only first nine positions  Use leading zeroes, after from position 10 fill with spaces, please see example",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_ID",
                            Length = 15,
                            Start = 38,
                            Stop = 52,
                            FieldNumber = 04,
                            FieldValue = "",
                            NoteNumber = true
                        };
                        break;
                    // Preset package number "001"; a caller setting "3" stores "003".
                    case 4:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Package Identifier: First package has identifier 001, second 002, third 003..., This repeats in linetype '04' and '05' for the article information. This is the package ID related to 02 record field 5 and record 04 field 05 and record 05 field 05",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "PACK_ID_C",
                            Length = 03,
                            Start = 53,
                            Stop = 55,
                            FieldNumber = 05,
                            FieldValue = "001",
                        };
                        break;

                    // Both article columns, positions 56 to 62, stay spaces in this record type.
                    case 5:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "ART_ID",
                            Length = 4,
                            Start = 56,
                            Stop = 59,
                            FieldNumber = 06,
                            FieldValue = "",
                        };
                        break;
                    case 6:
                        field = new EDI_Field
                        {
                            FieldComment =
                             "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "ART_LINE_ID",
                            Length = 3,
                            Start = 60,
                            Stop = 62,
                            FieldNumber = 07,
                            FieldValue = ""
                        };
                        break;
                    // Preset "06" and marked Validated. The name here is plain "REC_ID", unlike
                    // the suffixed identifier names in Record_02 and Record_05, so no single name
                    // reaches the identifier in all three record types.
                    case 7:
                        field = new EDI_Field
                        {
                            FieldComment = "Record Id like this is record type 06",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "REC_ID",
                            Length = 2,
                            Start = 63,
                            Stop = 64,
                            FieldNumber = 08,
                            FieldValue = "06",
                        };
                        break;
                    // Five-digit zero-filled piece sequence, preset to "00001"; setting "12"
                    // stores "00012".
                    case 8:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Piece sequence number (this is the same sequence as in field 5) This is the package ID related to 02 record field 5 and record 04 field 05 and record 05 field 05",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "PCE_CUST_SEQ",
                            Length = 5,
                            Start = 65,
                            Stop = 69,
                            FieldNumber = 09,
                            FieldValue = "00001",
                        };
                        break;
                    // The piece reference is upper-cased, right-padded with spaces to 24
                    // characters, and cut if longer, so lower-case letters in a reference do not
                    // survive.
                    case 9:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Piece reference, this is the piece tracking identifier, or unique package reference.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PCE_REF_ID",
                            Length = 24,
                            Start = 70,
                            Stop = 93,
                            FieldNumber = 10,
                            FieldValue = "",
                        };
                        break;
                    // A 27-character filler from 94 to 120 ends the line.
                    case 10:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record06,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "FILLER_27",
                            Length = 27,
                            Start = 94,
                            Stop = 120,
                            FieldNumber = 11,
                            FieldValue = "",
                        };
                        break;
                }
                // Added after the switch, so each pass contributes one field.
                _Record_06.Add(field);
            }
        }
    }
}
