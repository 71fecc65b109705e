/*
 * Builds the layout of a type 02 record line as sixteen EDI_Field columns in line order, then lets
 * callers set and read values by field name. The constructor gives each field its position, width
 * and padding rules and an empty starting value. The field's setter turns that empty value into
 * spaces or zeros of full width. The columns run without gaps from position 1 to 150, so
 * Helpers.MakeLine over RecordList gives a 150-character line as long as the list order is kept.
 * UpdateByFieldName and LookUpByFieldName both match on the exact PELVAVIOFieldName string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PELVAVIO.Shipping.EDI.Models;

namespace PELVAVIO.Shipping.EDI.Models
{
  /// <summary>
  /// Marked serializable together with its EDI_Field items, which carry the same attribute.
  /// </summary>
  [Serializable]
    public class Record_02
    {
        /// <summary>
        /// Exposes the live list. Replacing it also replaces what UpdateByFieldName and
        /// LookUpByFieldName work on, and MakeLine writes the fields in this list's order.
        /// </summary>
        public List<EDI_Field> RecordList
        {
            get { return _Record_02; }
            set { _Record_02 = value; }
        }

        /// <summary>
        /// Created per instance, so values set on one Record_02 do not affect another.
        /// </summary>
        private List<EDI_Field> _Record_02 = new List<EDI_Field>();

        public Record_02()
        {
            // This first instance is replaced in every pass and never added itself.
            EDI_Field field = new EDI_Field();
            // Each pass builds the column for index i and appends it, so a field's list index is
            // its FieldNumber minus one. The cases cover 0 to 15, matching the loop bound. A
            // larger bound without new cases would append the previous field object again.
            for (int i = 0; i < (16); i++)
            {
                switch (i)
                {
                    // The starting empty value becomes eight spaces through right padding.
                    case 0:
                        field = new EDI_Field
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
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
                    // Twenty characters, right-padded with spaces, covering positions 9 to 28.
                    case 1:
                        field = new EDI_Field
                        {
                            FieldComment = "Unique ID to identify the sending External Data Source aka Trading Partner ID. Please Ask your PELVAVIO contact or you have to use this, and what ID you have to use.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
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
                    // Left zero fill: account "12345" is stored as "000012345", and an unset
                    // account reads as nine zeros.
                    case 2:
                        field = new EDI_Field
                        {
                            FieldComment = "Sender PELVAVIO account number, please use leading zeroes",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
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
                    // NoteNumber is assigned after FieldValue in this initializer, so the starting
                    // empty value goes through ordinary right padding to 15 spaces. Later
                    // assignments take the note-number path, which pads to 15 with spaces whatever
                    // the padding settings are.
                    case 3:
                        field = new EDI_Field
                        {
                            FieldComment = "PELVAVIO Consignment Note Number, fill only first nine positions. Use leading zeroes, after from position 10 fill with spaces, please see example",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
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
                    // Three-digit package number with leading zeros: "1" becomes "001", and an
                    // empty value becomes "000".
                    case 4:
                        field = new EDI_Field
                        {
                            FieldComment = "Package Identifier: First package has identifier 001, second 002, third 003..., This repeats in linetype '04' and '05' for linking the article information to this package type. For every 02 record there must be one or more corresponding record(s) in Record 03 position 53 FieldNr 05 (only for NON-EU)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "PACK_ID_C",
                            Length = 03,
                            Start = 53,
                            Stop = 55,
                            FieldNumber = 05,
                            FieldValue = ""
                        };
                        break;

                    // Both article columns stay spaces in this record type. The same name ART_ID
                    // carries a zero-filled article number in Record_05.
                    case 5:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "6/7	Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "ART_ID",
                            Length = 4,
                            Start = 56,
                            Stop = 59,
                            FieldNumber = 06,
                            FieldValue = ""
                        };
                        break;
                    case 6:
                        field = new EDI_Field
                        {
                            FieldComment =
                                "6/7	Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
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
                    // The record identifier starts as two spaces here, unlike the preset "05" and
                    // "06" in the other record types. Its lookup name includes the ".Record
                    // Identifier" suffix, so callers must pass that full string to reach it.
                    case 7:
                        field = new EDI_Field
                        {
                            FieldComment = "Record ID like this is record type 02",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "REC_ID.Record Identifier",
                            Length = 2,
                            Start = 63,
                            Stop = 64,
                            FieldNumber = 08,
                            FieldValue = "",
                        };
                        break;
                    // First of the implied-decimal measures. Separators are removed and the digits
                    // are left-padded with zeros, so "1.25" becomes "0000125" across positions 65
                    // to 71.
                    case 8:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_VL",
                            Length = 7,
                            Start = 65,
                            Stop = 71,
                            FieldNumber = 09,
                            FieldValue = "",
                        };
                        break;
                    // Eight-character implied-decimal weight: "12.5" becomes "125" and then
                    // "00000125".
                    case 9:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_WT",
                            Length = 8,
                            Start = 72,
                            Stop = 79,
                            FieldNumber = 10,
                            FieldValue = "",
                        };
                        break;
                    // Length, height and width follow the same zero-filled implied-decimal rule
                    // and are six characters each: "30.00" becomes "3000" and then "003000".
                    case 10:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_LN",
                            Length = 6,
                            Start = 80,
                            Stop = 85,
                            FieldNumber = 11,
                            FieldValue = "",
                        };
                        break;
                    case 11:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_HT",
                            Length = 6,
                            Start = 86,
                            Stop = 91,
                            FieldNumber = 12,
                            FieldValue = "",
                        };
                        break;
                    case 12:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_WD",
                            Length = 6,
                            Start = 92,
                            Stop = 97,
                            FieldNumber = 13,
                            FieldValue = "",
                        };
                        break;
                    // Quantity is not zero-filled and keeps any separators. "3" is stored as "3"
                    // followed by four trailing spaces.
                    case 13:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_QT",
                            Length = 5,
                            Start = 98,
                            Stop = 102,
                            FieldNumber = 14,
                            FieldValue = "",
                        };
                        break;
                    // Marks text is upper-cased and cut to ten characters.
                    case 14:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CONDIM_MARKS",
                            Length = 10,
                            Start = 103,
                            Stop = 112,
                            FieldNumber = 15,
                            FieldValue = "",
                        };
                        break;
                    // Trailing filler from 113 to 150 that brings the line to its full 150
                    // characters.
                    case 15:
                        field = new EDI_Field
                        {
                            FieldComment = "",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record02,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "FILLER_38",
                            Length = 38,
                            Start = 113,
                            Stop = 150,
                            FieldNumber = 16,
                            FieldValue = "",
                        };
                        break;
                }
                // Appended after the switch, so each pass adds exactly one field.
                _Record_02.Add(field);
            }
        }

        /// <summary>
        /// Assigns the value to every field whose name matches exactly, not only the first. Other
        /// fields are assigned their own current value, which runs them through the setter again
        /// and keeps their width.
        /// </summary>
        [DebuggerStepThrough]
        public void UpdateByFieldName(string EDIFieldName, string value)
        {
            _Record_02.ForEach(x => x.FieldValue = (x.PELVAVIOFieldName == EDIFieldName) ? value : x.FieldValue);
        }

        /// <summary>
        /// Returns the first matching field's stored, already padded value and true. When no field
        /// has that name, indexing the empty result throws, and the catch turns that into an empty
        /// value and false.
        /// </summary>
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            bool retVal;
            try
            {
                value = _Record_02.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList()[0];
                retVal = true;
            }
            catch
            {
                value = "";
                retVal = false;
            }
            return retVal;
        }
    }
}
