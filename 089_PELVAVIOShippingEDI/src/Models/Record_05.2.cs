/*
 * Builds the layout of a type 05 record line: ten EDI_Field columns that run without gaps from
 * position 1 to 180, which callers set and read by field name. Unlike Record_02, several columns
 * start with preset values: package "001", article "0001" and record identifier "05". The update
 * and lookup methods sit before the constructor but work the same way as in Record_02, matching on
 * the exact PELVAVIOFieldName. Helpers.MakeLine over RecordList yields the 180-character line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PELVAVIO.Shipping.EDI.Models;

namespace PELVAVIO.Shipping.EDI.Models
{
    [Serializable]
    public class Record_05
    {
        /// <summary>
        /// Live list in line order. MakeLine joins it as it stands, so reordering fields moves text
        /// into the wrong positions.
        /// </summary>
        public List<EDI_Field> RecordList
        {
            get { return _Record_05; }
            set { _Record_05 = value; }
        }

        /// <summary>
        /// Every field with a matching name gets the new value. The rest are reassigned their
        /// current value, which reformats them to the same width.
        /// </summary>
        [DebuggerStepThrough]
        public void UpdateByFieldName(string EDIFieldName, string value)
        {
            _Record_05.ForEach(x => x.FieldValue = (x.PELVAVIOFieldName == EDIFieldName) ? value : x.FieldValue);
        }

        /// <summary>
        /// Gives the first matching field's padded value and true. A name with no match makes the
        /// [0] index throw, and the catch returns an empty value and false.
        /// </summary>
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            bool retVal;
            try
            {
                value = _Record_05.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList()[0];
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
        /// Created per instance, so each Record_05 holds its own fields and values.
        /// </summary>
        private List<EDI_Field> _Record_05 = new List<EDI_Field>();

        public Record_05()
        {
            EDI_Field field = new EDI_Field();
            // Ten passes for the ten cases; index i holds the field whose FieldNumber is i + 1.
            for (int i = 0; i < (10); i++)
            {
                switch (i)
                {
                    case 0:
                        field = new EDI_Field
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record05,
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
                            LineNumberType = LineNumberType.Record05,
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
                    // The same zero-filled nine-character account column as in Record_02: "12345"
                    // becomes "000012345".
                    case 2:
                        field = new EDI_Field
                        {
                            FieldComment = "Sender PELVAVIO account number, please use leading zeroes",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record05,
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
                    // NoteNumber follows FieldValue in the initializer, so the starting empty
                    // value is right-padded to 15 spaces by the ordinary path. Later values take
                    // the note-number path.
                    case 3:
                        field = new EDI_Field
                        {
                            FieldComment = "PELVAVIO Consignment Note Number, fill only first nine positions . Use leading zeroes, after from position 10 fill with spaces, please see example",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record05,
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
                    // The preset "001" passes through the left zero fill unchanged. A caller
                    // setting "2" gets "002". This links to the PACK_ID_C column of the other
                    // record types.
                    case 4:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Package Identifier: First package has identifier 001, second 002, third 003...,  This repeates in linetype '04' and '05' for the article information. This is the package ID related to 02 record field 5 and record 04 field 05",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record05,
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

                    // Four-digit article sequence starting at "0001". Here ART_ID is zero-filled,
                    // whereas Record_02 and Record_06 leave it as spaces; setting "12" stores
                    // "0012".
                    case 5:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Article Identifier, Article (group) sequence number, used to match article content  records to article description records format 9999,  this is an incremental numeric sequence number, article  line 1 = 0001, second article line = 0002 etc etc etc This is the package ID related to 04 record field 6",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record05,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "ART_ID",
                            Length = 4,
                            Start = 56,
                            Stop = 59,
                            FieldNumber = 06,
                            FieldValue = "0001",
                        };
                        break;
                    // Stays three spaces at positions 60 to 62.
                    case 6:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record05,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "ART_LINE_ID",
                            Length = 3,
                            Start = 60,
                            Stop = 62,
                            FieldNumber = 07,
                            FieldValue = "",
                        };
                        break;
                    // The record identifier is preset to "05" and marked Validated. Its lookup
                    // name is the full string with the "- c2" suffix, which differs from the
                    // identifier names in Record_02 and Record_06.
                    case 7:
                        field = new EDI_Field
                        {
                            FieldComment = "Record ID like this is record type 05",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record05,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "REC_ID.Record Identifier- c2",
                            Length = 2,
                            Start = 63,
                            Stop = 64,
                            FieldNumber = 08,
                            FieldValue = "05",
                        };
                        break;
                    // The widest column, 78 characters at positions 65 to 142. Descriptions are
                    // upper-cased, and anything longer than 78 characters is cut.
                    case 8:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Article Description, mandatory for NON-EU and Customs controlled shipments.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record05,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "ARTDES_DS",
                            Length = 78,
                            Start = 65,
                            Stop = 142,
                            FieldNumber = 09,
                            FieldValue = "",
                        };
                        break;
                    // Filler from 143 to 180 ends the line at 180 characters.
                    case 9:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record05,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "FILLER",
                            Length = 38,
                            Start = 143,
                            Stop = 180,
                            FieldNumber = 10,
                            FieldValue = "",
                        };
                        break;
                }
                // Appended after the switch; each pass adds one new field.
                _Record_05.Add(field);
            }
        }
    }
}
