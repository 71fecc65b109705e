/*
 * Describes the layout of a 200-character fixed-width control record, record 00, as an ordered
 * list of 28 EDI_Field entries, and lets callers set and read entry values by field name. The
 * constructor fills the list once, in field order. Each entry gets its start and stop columns,
 * length, padding flags and any preset value, and the positions run back to back from column 1 to
 * column 200. After construction, UpdateByFieldName writes a value into the entry whose
 * PELVAVIOFieldName matches, and LookUpByFieldName reads one back, reporting success through its
 * return value rather than by throwing. Both methods work on whatever list ControlRecordList holds
 * at the time, so replacing it through the setter changes what they see.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Marked Serializable so an instance, together with the private field list behind
    /// ControlRecordList, can go through runtime serialization.
    /// </summary>
    [Serializable]
    public class ControlRecord00
    {
        /// <summary>
        /// Exposes the backing list directly, so callers can add, remove or reorder entries, and
        /// the setter swaps the whole list. The two name-based methods search this list in order,
        /// so changes made through it show up in their results. Assigning null makes
        /// UpdateByFieldName throw, while LookUpByFieldName catches that failure and returns false.
        /// </summary>
        public List<EDI_Field> ControlRecordList
        {
            get { return _controlRecord_00; }
            set { _controlRecord_00 = value; }
        }
        /// <summary>
        /// Initialized at declaration, so the list already exists when the constructor body starts
        /// adding entries to it through the property.
        /// </summary>
        private List<EDI_Field> _controlRecord_00 = new List<EDI_Field>();
        /// <summary>
        /// Builds the list by walking field indexes 0 to 27 and taking the matching case, so list
        /// position i holds the field with FieldNumber i + 1. Each entry's Stop equals Start +
        /// Length - 1, and each Start is the previous Stop plus one. For example, TRANSMISSION
        /// starts at 9 with Length 20, so it stops at 28 and SENDER_ACC starts at 29. A changed
        /// length therefore has to shift every later Start and Stop.
        /// </summary>
        public ControlRecord00()
        {
            // Holds the entry built by the current case. It is reassigned on every iteration
            // before being added, so this first instance is replaced at index 0 and never reaches
            // the list.
            EDI_Field rc = new EDI_Field();

            // The bound of 28 must equal the number of cases below. An index without a case falls
            // to default, which leaves rc pointing at the previous entry, and that same object
            // would then be added a second time.
            for (int fno = 0; fno < 28; fno++)
            {
                switch (fno)
                {
                    // Columns 1 to 8, preset to an empty value. Entries 0 to 4 set FieldNumber as
                    // a literal while the later ones use fno + 1; both give the same numbering, 1
                    // to 28.
                    case 0:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.S,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = true,
                            PELVAVIOFieldName = "TO_USER",
                            Length = 8,
                            Start = 1,
                            Stop = 8,
                            FieldNumber = 1,
                            FieldValue = ""
                        };
                        break;
                    // Columns 9 to 28. TRANSMISSION and TO_USER before it both preset an empty
                    // FieldValue, unlike SENDER_ACC, which comes next.
                    case 1:
                        rc = new EDI_Field
                        {
                            FieldComment = "Trading Partner ID",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "TRANSMISSION",
                            Length = 20,
                            Start = 9,
                            Stop = 28,
                            FieldNumber = 2,
                            FieldValue = ""
                        };
                        break;
                    // The only entry with FillZero set to true, and one of four with Validated
                    // false, alongside CON_ID, PACK_ID_C and PATCH_NO. It sets no FieldValue, so
                    // it keeps whatever EDI_Field starts with until a caller fills it through
                    // UpdateByFieldName.
                    case 2:
                        rc = new EDI_Field
                        {
                            FieldComment = "Sender PELVAVIO account number (Use leading zeroes)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "SENDER_ACC",
                            Length = 9,
                            Start = 29,
                            Stop = 37,
                            FieldNumber = 3
                        };
                        break;
                    // CON_ID is the only entry that sets NoteNumber. The trailing comma after it
                    // is allowed in an object initializer and has no effect.
                    case 3:
                        rc = new EDI_Field
                        {
                            FieldComment = "PELVAVIO Airway Bill Number.",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_ID",
                            Length = 15,
                            Start = 38,
                            Stop = 52,
                            FieldNumber = 4,
                            FieldValue = "",
                            NoteNumber = true,
                        };
                        break;
                    // Fields 5 to 7, PACK_ID_C, ART_ID and ART_LINE_ID, cover columns 53 to 62 in
                    // widths of 3, 4 and 3, and all three start empty.
                    case 4:
                        rc = new EDI_Field
                        {
                            FieldComment = "fields 5/7 filled spaces by word doc. Access shows breakdown",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PACK_ID_C",
                            Length = 3,
                            Start = 53,
                            Stop = 55,
                            FieldNumber = 5,
                            FieldValue = ""
                        };
                        break;
                    // ART_ID sets Validated to true while PACK_ID_C before it sets false. The
                    // three fields otherwise share requirement O and empty values.
                    case 5:
                        rc = new EDI_Field
                        {
                            FieldComment = "fields 5/7 fill ed spaces by word doc. Access shows breakdown",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "ART_ID",
                            Length = 4,
                            Start = 56,
                            Stop = 59,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 6:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields 5 / 7 filled spaces by word doc.Access shows breakdown",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = true,
                            PELVAVIOFieldName = "ART_LINE_ID",
                            Length = 3,
                            Start = 60,
                            Stop = 62,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    // REC_ID carries the preset value "00" in columns 63 to 64. Its initializer
                    // lists FieldNumber between Start and Stop, and that order does not affect the
                    // resulting entry.
                    case 7:
                        rc = new EDI_Field
                        {
                            FieldComment = "NFF Record Identifier, This is record 00",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = true,
                            PELVAVIOFieldName = "REC_ID",
                            Length = 2,
                            Start = 63,
                            FieldNumber = fno + 1,
                            Stop = 64,
                            FieldValue = "00"
                        };
                        break;
                    // EDI_VERS_NO here and NFF_VERS_NO next come with preset four-character
                    // values, and each one fills its Length of 4 exactly.
                    case 8:
                        rc = new EDI_Field
                        {
                            FieldComment = "PELVAVIOVersion Number of the EDITIE processing at the External Data Source",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = true,
                            PELVAVIOFieldName = "EDI_VERS_NO",
                            FieldNumber = fno + 1,
                            Length = 4,
                            Start = 65,
                            Stop = 68,
                            FieldValue = "1.00"
                        };
                        break;
                    case 9:
                        rc = new EDI_Field
                        {
                            FieldComment = "Version number of the NFF message being used to send the data to it’s destination",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "NFF_VERS_NO",
                            FieldNumber = fno + 1,
                            Length = 4,
                            Start = 69,
                            Stop = 72,
                            FieldValue = "1072"
                        };
                        break;
                    // MSG_VERS_NO is preset to a six-character value that matches its Length of 6.
                    // A caller that needs a different value overwrites it by name.
                    case 10:
                        rc = new EDI_Field
                        {
                            FieldComment = "Version Number of the IFTMIN/IFTMFR message from the External Data Source",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "MSG_VERS_NO",
                            Length = 6,
                            Start = 73,
                            Stop = 78,
                            FieldNumber = fno + 1,
                            FieldValue = "090002"
                        };
                        break;
                    // Fields 12 to 16, CONVERS_TYPE through NO-CONS, span columns 79 to 113 and
                    // start empty. NO-CONS uses a hyphen, not an underscore, and lookups compare
                    // names exactly, so callers must pass it in that form.
                    case 11:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields 12-16 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "CONVERS_TYPE",
                            Length = 2,
                            Start = 79,
                            Stop = 80,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 12:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields 12-16 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "MAP_ID",
                            Length = 10,
                            Start = 81,
                            Stop = 90,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 13:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields 12-16 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "EDI_MSG_TYPE",
                            Length = 6,
                            Start = 91,
                            Stop = 96,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 14:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields 12-16 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "BATCH_NO",
                            Length = 15,
                            Start = 97,
                            Stop = 111,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 15:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields 12-16 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "NO-CONS",
                            Length = 2,
                            Start = 112,
                            Stop = 113,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    // ORIG_SYS takes 20 columns, 114 to 133, and starts empty.
                    case 16:
                        rc = new EDI_Field
                        {
                            FieldComment = "ISolutions, Left aligned, “PS” if label is printed with Express label. “ED” if addresslabel is printed.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "ORIG_SYS",
                            Length = 20,
                            Start = 114,
                            Stop = 133,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    // SYS_VERS is preset to a four-character value against a Length of 5, so as
                    // constructed the stored value is one character shorter than the field's
                    // width.
                    case 17:
                        rc = new EDI_Field
                        {
                            FieldComment = "01.00 – 99.99 SYS_Version",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SYS_VERS",
                            Length = 5,
                            Start = 134,
                            Stop = 138,
                            FieldNumber = fno + 1,
                            FieldValue = "4.03"
                        };
                        break;
                    // PATCH_NO is preset to two characters against a Length of 3, with PadType
                    // Left and Validated false. The value is stored as given, and nothing in this
                    // class widens it to three characters.
                    case 18:
                        rc = new EDI_Field
                        {
                            FieldComment = "001 - 999  Right aligned Patch Number",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "PATCH_NO",
                            Length = 3,
                            Start = 139,
                            Stop = 141,
                            FieldNumber = fno + 1,
                            FieldValue = "11"
                        };
                        break;
                    // Entries with FieldNumber 20 to 28, SYS_CODE through FILLER_33, fill columns
                    // 142 to 200 and all start empty. MT-MAWB-CD, like NO-CONS, uses hyphens in
                    // its name.
                    case 19:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SYS_CODE",
                            Length = 2,
                            Start = 142,
                            Stop = 143,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 20:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SECT_COM_ID",
                            Length = 2,
                            Start = 144,
                            Stop = 145,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 21:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SECT_LHC_ID",
                            Length = 3,
                            Start = 146,
                            Stop = 148,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 22:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SECT_SOR_NR",
                            Length = 5,
                            Start = 149,
                            Stop = 153,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 23:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SECT_SEM_ID",
                            Length = 1,
                            Start = 154,
                            Stop = 154,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 24:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SECT_BUL_DES",
                            Length = 5,
                            Start = 155,
                            Stop = 159,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 25:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SECT_DEPT",
                            Length = 8,
                            Start = 160,
                            Stop = 167,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    case 26:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "MT-MAWB-CD",
                            Length = 15,
                            Start = 168,
                            Stop = 182,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    // FILLER_33 runs from column 183 to the record's last column, 200, with Length
                    // 18, which closes the layout at a total width of 200.
                    case 27:
                        rc = new EDI_Field
                        {
                            FieldComment = "Fields F20-27 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record00,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "FILLER_33",
                            Length = 18,
                            Start = 183,
                            Stop = 200,
                            FieldNumber = fno + 1,
                            FieldValue = ""
                        };
                        break;
                    // Not reached while the loop bound is 28, because every index from 0 to 27 has
                    // its own case.
                    default:
                        break;
                }


                // Appends in loop order, which keeps list index and field order aligned.
                // ControlRecordList here resolves to the list created by the field initializer.
                ControlRecordList.Add(rc);
            }
        }

        /// <summary>
        /// The attribute makes the debugger step over this method instead of into it; it does not
        /// change runtime behavior.
        /// </summary>
        [DebuggerStepThrough]
        public void UpdateByFieldName(string EDIFieldName, string value)
        {
            // Visits every entry and writes back its own value, unless its name equals
            // EDIFieldName, in which case the entry takes the new value. The comparison is exact
            // and case-sensitive, so UpdateByFieldName("CON_ID", "X") changes the entry at columns
            // 38 to 52, while "con_id" changes nothing. An unknown name leaves the list untouched
            // and raises no error. The value is stored as given, without being checked against the
            // entry's Length. Because the constructed names are all distinct, at most one entry
            // changes unless callers have added duplicates.
            ControlRecordList.ForEach(x => x.FieldValue = x.PELVAVIOFieldName == EDIFieldName ? value : x.FieldValue);
        }

        /// <summary>
        /// Also stepped over by the debugger. Returns true and the stored value of the first entry,
        /// in list order, whose name exactly matches EDIFieldName; otherwise it returns false with
        /// value set to an empty string.
        /// </summary>
        [DebuggerStepThrough]
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            bool returnValue;
            try
            {
                // Collects the values of all matching entries and takes the first. When nothing
                // matches, the collected list is empty, and indexing it at 0 throws
                // ArgumentOutOfRangeException, which the catch below turns into a false result.
                // For a fresh instance, looking up "REC_ID" yields "00" and true. If the matched
                // entry's FieldValue is null, the method returns null with true.
                value = ControlRecordList.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList()[0];
                returnValue = true;
            }
            catch
            {
                // The catch takes every exception, including one from a null list or a null entry,
                // and still assigns the out parameter, as the language requires on every path that
                // returns normally.
                value = "";
                returnValue = false;
            }

            return returnValue;
        }
    }
}
