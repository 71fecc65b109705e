/*
 * Builds one fixed-width address record as an ordered list of 44 EDI_Field descriptors that
 * together cover character positions 1 to 550. The typed constructor fills the list once, setting
 * each field's offsets, width, padding flags and requirement. It pre-sets only the record id and
 * the address-type code. Callers then write values with UpdateByFieldName and read them back with
 * LookUpByFieldName. Both methods scan the same private list, which RecordList also exposes and
 * lets callers replace. The parameterless constructor leaves that list empty, so lookups fail
 * until fields are added or a list is assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Serializable covers the private list, so EDI_Field must also be serializable for binary
    /// serialization of a record to succeed.
    /// </summary>
    [Serializable()]

    public class Record_03
    {
        #region Private Properties
        /// <summary>
        /// Backing list shared by RecordList, UpdateByFieldName and LookUpByFieldName. After the
        /// typed constructor it holds 44 entries in FieldNumber order.
        /// </summary>
        private List<EDI_Field> _Record_03 = new List<EDI_Field>();
        #endregion

        #region Public Properties
        /// <summary>
        /// The getter returns the live list, so a caller who adds or removes entries changes what
        /// the update and lookup methods see.
        /// </summary>
        public List<EDI_Field> RecordList
        { 
            get
            {
                return _Record_03;
            }
            // Assigning a list replaces every descriptor at once, and nothing checks its count or
            // order. If null is assigned, UpdateByFieldName throws a NullReferenceException, while
            // LookUpByFieldName catches the exception and returns false.
            set
            {
                _Record_03 = value;
            }
        }
        #endregion

        /// <summary>
        /// Leaves the field list empty. Until fields are added or RecordList is set,
        /// LookUpByFieldName returns false and UpdateByFieldName changes nothing.
        /// </summary>
        public Record_03()
        { }

        /// <summary>
        /// Each pass of the loop picks exactly one descriptor by index and appends it, so the list
        /// order follows the case order. Every descriptor carries LineNumberType.Record03,
        /// Validated false and IsImpliedDecimal false.
        /// </summary>
        public Record_03(Record03Type record03Type)
        { 
            // This first instance is never added. Cases 0 to 43 cover every x the loop reaches, so
            // each pass overwrites it. It exists only so that the variable is definitely assigned
            // before the Add call, since the switch has no default branch.
            EDI_Field EDIfield = new EDI_Field();
            // The bound has to equal the number of cases. If it were raised without new cases, the
            // extra passes would match no case and would add the case 43 object again, as the same
            // reference.
            for (int x = 0; x < 44; x++)
            {
                // Start and Stop are 1-based and inclusive, and Length equals Stop minus Start
                // plus 1. For example, 1 to 8 gives 8. Each Start is the previous Stop plus 1, so
                // the fields leave no gaps and do not overlap.
                switch (x)
                {
                    #region Fields
                    case 0:
                        // Most fields use right padding without zero fill and start with an empty
                        // value. This field is the 8-wide slot at positions 1 to 8.
                        EDIfield = new EDI_Field() { FieldComment = "Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "TO_USER", Length = 8, Start = 1, Stop = 8, FieldNumber = 1, FieldValue = "" };
                        break;
                    case 1:
                        EDIfield = new EDI_Field() { FieldComment = "Unique ID to identify the sending External Data Source aka Trading Partner ID. Please Ask your PELVAVIO contact or you have to use this, and what ID you have to use.", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "TRANSMISSION", Length = 20, Start = 9, Stop = 28, FieldNumber = 2, FieldValue = "" };
                        break;
                    case 2:
                        // This is one of two fields flagged for left padding with zero fill; the
                        // other is CPN_ACC_ID. In this 9-wide slot, a 5-digit account needs four
                        // leading zeroes to fill the width.
                        EDIfield = new EDI_Field() { FieldComment = "Sender PELVAVIO account number, please use leading zeroes", FieldRequirement = FieldRequirement.M, FillZero = true, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Left, Validated = false, PELVAVIOFieldName = "SENDER_ACC", Length = 9, Start = 29, Stop = 37, FieldNumber = 3, FieldValue = "" };
                        break;
                    case 3:
                        // This is the only descriptor with NoteNumber set. It is 15 wide at
                        // positions 38 to 52, and its padding flags are Right with no zero fill.
                        EDIfield = new EDI_Field() { FieldComment = "PELVAVIO Consignment Note Number, fill only first nine positions Use leading zeroes, after from position 10 fill with spaces, please see example", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CON_ID", Length = 15, Start = 38, Stop = 52, FieldNumber = 4, FieldValue = "",NoteNumber = true };
                        break;
                    case 4:
                        EDIfield = new EDI_Field() { FieldComment = "5 - 7 Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "PACK_ID_C", Length = 3, Start = 53, Stop = 55, FieldNumber = 5, FieldValue = "" };
                        break;
                    case 5:
                        EDIfield = new EDI_Field() { FieldComment = "5 - 7 Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "ART_ID", Length = 4, Start = 56, Stop = 59, FieldNumber = 6, FieldValue = "" };
                        break;
                    case 6:
                        EDIfield = new EDI_Field() { FieldComment = "5 - 7 Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "ART_LINE_ID", Length = 3, Start = 60, Stop = 62, FieldNumber = 7, FieldValue = "" };
                        break;
                    case 7:
                        // REC_ID starts as "03". It and CPN_ID are the only fields the constructor
                        // gives a non-empty value.
                        EDIfield = new EDI_Field() { FieldComment = "Record Id This record can occur minimal 2 times '03S and 03R' or maximal four times '03S, 03R, 03D, 03C' Default 03", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "REC_ID", Length = 2, Start = 63, Stop = 64, FieldNumber = 8, FieldValue = "03" };
                        break;
                    case 8:
                        // The value is the name of the enum member passed in, so what lands here
                        // depends on Record03Type's member names. The slot is 2 wide, and nothing
                        // here checks that the name fits.
                        EDIfield = new EDI_Field() { FieldComment = "Address type identifier : “S”ender  OR “R”eceiver  OR “C”ollection  OR “D”elivery", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_ID", Length = 2, Start = 65, Stop = 66, FieldNumber = 9, FieldValue = record03Type.ToString() };
                        break;
                    case 9:
                        // This optional 20-wide slot at positions 67 to 86 carries the VAT id. It
                        // is marked O, so any address-type rule for it is not enforced by this
                        // descriptor.
                        EDIfield = new EDI_Field() { FieldComment = "Vat registration number. Required when the address type = 03S for sender and when shipment transport costs are payable by the receiver and not the sender of the shipment, in both use cases sender vat is required.              ", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_VAT_ID", Length = 20, Start = 67, Stop = 86, FieldNumber = 10, FieldValue = "" };
                        break;
                    case 10:
                        EDIfield = new EDI_Field() { FieldComment = "Address Line 1, Name of Street and number", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_ADDR1", Length = 30, Start = 87, Stop = 116, FieldNumber = 11, FieldValue = "" };
                        break;
                    case 11:
                        EDIfield = new EDI_Field() { FieldComment = "Address Line 2", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_ADDR2", Length = 30, Start = 117, Stop = 146, FieldNumber = 12, FieldValue = "" };
                        break;
                    case 12:
                        EDIfield = new EDI_Field() { FieldComment = "Address Line 3", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_ADDR3", Length = 30, Start = 147, Stop = 176, FieldNumber = 13, FieldValue = "" };
                        break;
                    case 13:
                        EDIfield = new EDI_Field() { FieldComment = "Postcode (there are exceptions for some countries) ", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_PCODE_CD", Length = 9, Start = 177, Stop = 185, FieldNumber = 14, FieldValue = "" };
                        break;
                    case 14:
                        // Fields 15 and 16 split one phone number into a 7-wide prefix and a
                        // 9-wide number, 16 positions in total. Fields 20/21, 24/25 and 41/42 use
                        // the same 7 plus 9 split.
                        EDIfield = new EDI_Field() { FieldComment = "Telephone (Prefix):  In one of the 03 address lines a contact phone number must be supplied.", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TEL_1_ID", Length = 7, Start = 186, Stop = 192, FieldNumber = 15, FieldValue = "" };
                        break;
                    case 15:
                        EDIfield = new EDI_Field() { FieldComment = "Telephone Number: In one of the 03 address lines a contact phone number must be supplied.", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TEL_2_ID", Length = 9, Start = 193, Stop = 201, FieldNumber = 16, FieldValue = "" };
                        break;
                    case 16:
                        // This is the second zero-filled, left-padded field. A 3-digit account
                        // becomes six zeroes followed by the digits in its 9 positions, 202 to
                        // 210.
                        EDIfield = new EDI_Field() { FieldComment = "Account Number M - for Sender, M - for Receiver if receiver pays, O - For Pickup, O - For Delivery, use leading zeroes", FieldRequirement = FieldRequirement.O, FillZero = true, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Left, Validated = false, PELVAVIOFieldName = "CPN_ACC_ID", Length = 9, Start = 202, Stop = 210, FieldNumber = 17, FieldValue = "" };
                        break;
                    case 17:
                        // CPN_NM and EMAIL_ADDR are the widest data fields, at 50 positions each.
                        // Only the final filler, at 43, comes close to that width.
                        EDIfield = new EDI_Field() { FieldComment = "Company Name", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_NM", Length = 50, Start = 211, Stop = 260, FieldNumber = 18, FieldValue = "" };
                        break;
                    case 18:
                        // CPN_COU_ID is 3 wide at positions 261 to 263, so a two-letter code
                        // leaves one position for right padding.
                        EDIfield = new EDI_Field() { FieldComment = "ISO country code two digits", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_COU_ID", Length = 3, Start = 261, Stop = 263, FieldNumber = 19, FieldValue = "" };
                        break;
                    case 19:
                        EDIfield = new EDI_Field() { FieldComment = "20/21	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_CPF_TEL1", Length = 7, Start = 264, Stop = 270, FieldNumber = 20, FieldValue = "" };
                        break;
                    case 20:
                        EDIfield = new EDI_Field() { FieldComment = "20/21	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_CPF_TEL2", Length = 9, Start = 271, Stop = 279, FieldNumber = 21, FieldValue = "" };
                        break;
                    case 21:
                        EDIfield = new EDI_Field() { FieldComment = "City Name", FieldRequirement = FieldRequirement.M, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_CITY_NM", Length = 30, Start = 280, Stop = 309, FieldNumber = 22, FieldValue = "" };
                        break;
                    case 22:
                        EDIfield = new EDI_Field() { FieldComment = "Contact Person Name: M - for Sender, O - for all other address types.", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_CPF_LAST", Length = 22, Start = 310, Stop = 331, FieldNumber = 23, FieldValue = "" };
                        break;
                    case 23:
                        EDIfield = new EDI_Field() { FieldComment = "Telefax Prefix Number", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_FAX_1", Length = 7, Start = 332, Stop = 338, FieldNumber = 24, FieldValue = "" };
                        break;
                    case 24:
                        EDIfield = new EDI_Field() { FieldComment = "Telefax Number", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_FAX_2", Length = 9, Start = 339, Stop = 347, FieldNumber = 25, FieldValue = "" };
                        break;
                    case 25:
                        EDIfield = new EDI_Field() { FieldComment = "Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TELEX_1", Length = 9, Start = 348, Stop = 356, FieldNumber = 26, FieldValue = "" };
                        break;
                    case 26:
                        EDIfield = new EDI_Field() { FieldComment = "Province / State Name:  M -   in some Countries", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_PRV_NM", Length = 30, Start = 357, Stop = 386, FieldNumber = 27, FieldValue = "" };
                        break;
                    case 27:
                        // This optional 3-wide country slot at positions 387 to 389 is separate
                        // from CPN_COU_ID. The two names are distinct keys for update and lookup.
                        EDIfield = new EDI_Field() { FieldComment = "Country Code (ISO country shortcode)", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_CUST_COU", Length = 3, Start = 387, Stop = 389, FieldNumber = 28, FieldValue = "" };
                        break;
                    case 28:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TITLE_NM", Length = 4, Start = 390, Stop = 393, FieldNumber = 29, FieldValue = "" };
                        break;
                    case 29:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_INIT_NM", Length = 4, Start = 394, Stop = 397, FieldNumber = 30, FieldValue = "" };
                        break;
                    case 30:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TOW_ID", Length = 5, Start = 398, Stop = 402, FieldNumber = 31, FieldValue = "" };
                        break;
                    case 31:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_ACG_ID", Length = 3, Start = 403, Stop = 405, FieldNumber = 32, FieldValue = "" };
                        break;
                    case 32:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_NAD_COU", Length = 3, Start = 406, Stop = 408, FieldNumber = 33, FieldValue = "" };
                        break;
                    case 33:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_NAD_ID", Length = 12, Start = 409, Stop = 420, FieldNumber = 34, FieldValue = "" };
                        break;
                    case 34:
                        // The two single-position fields, 421 and 422, are the only places where
                        // Start equals Stop.
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_COUNTRY", Length = 1, Start = 421, Stop = 421, FieldNumber = 35, FieldValue = "" };
                        break;
                    case 35:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TOWN_USE", Length = 1, Start = 422, Stop = 422, FieldNumber = 36, FieldValue = "" };
                        break;
                    case 36:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TOW_ID_P", Length = 5, Start = 423, Stop = 427, FieldNumber = 37, FieldValue = "" };
                        break;
                    case 37:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CPN_TOWN_SUF", Length = 4, Start = 428, Stop = 431, FieldNumber = 38, FieldValue = "" };
                        break;
                    case 38:
                        EDIfield = new EDI_Field() { FieldComment = "29/39	Fill with spaces, PELVAVIO internal or future use", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CON_FINANCE", Length = 8, Start = 432, Stop = 439, FieldNumber = 39, FieldValue = "" };
                        break;
                    case 39:
                        // This 50-wide slot at positions 440 to 489 is marked C, like the phone
                        // fields.
                        EDIfield = new EDI_Field() { FieldComment = "e-Mail address, can be used for ASN, please consult PELVAVIO.", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "EMAIL_ADDR", Length = 50, Start = 440, Stop = 489, FieldNumber = 40, FieldValue = "" };
                        break;
                    case 40:
                        EDIfield = new EDI_Field() { FieldComment = "41 / 43    Mobile telephone number", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CON_SMS1", Length = 7, Start = 490, Stop = 496, FieldNumber = 41, FieldValue = "" };
                        break;
                    case 41:
                        EDIfield = new EDI_Field() { FieldComment = "41/43	Mobile telephone number", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "CON_SMS2", Length = 9, Start = 497, Stop = 505, FieldNumber = 42, FieldValue = "" };
                        break;
                    case 42:
                        // The key is LANGUAGE_CD, which is what UpdateByFieldName and
                        // LookUpByFieldName match on. It is 2 wide at positions 506 to 507.
                        EDIfield = new EDI_Field() { FieldComment = "41/43	Mobile telephone number", FieldRequirement = FieldRequirement.C, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "LANGUAGE_CD", Length = 2, Start = 506, Stop = 507, FieldNumber = 43, FieldValue = "" };
                        break;
                    case 43:
                        // The final filler runs from 508 to 550, so the last Stop, 550, fixes the
                        // full width of the record.
                        EDIfield = new EDI_Field() { FieldComment = "FILLER", FieldRequirement = FieldRequirement.O, FillZero = false, LineNumberType = LineNumberType.Record03, IsImpliedDecimal = false, PadType = Padding.Right, Validated = false, PELVAVIOFieldName = "FILLER_43", Length = 43, Start = 508, Stop = 550, FieldNumber = 44, FieldValue = "" };
                        break;
                        #endregion
                }
                // The loop appends in order, so after this constructor the list index of each
                // field equals its FieldNumber minus 1.
                RecordList.Add(EDIfield);
            }
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method instead of into it.
        /// </summary>
        [DebuggerStepThrough]
        public void UpdateByFieldName(string EDIFieldName, string value)
        {
            // Every entry is reassigned: matching ones take the new value, and the rest are
            // written back with their own value. If several fields share a name, all of them
            // change. An unknown name changes nothing and raises no error. The value's length is
            // not checked against the field's Length here.
            _Record_03.ForEach(x => x.FieldValue = x.PELVAVIOFieldName == EDIFieldName ? value : x.FieldValue);
        }

        /// <summary>
        /// Returns the FieldValue of the first field whose name matches. It returns true even when
        /// that value is an empty string, so true means the field exists, not that it has been
        /// filled.
        /// </summary>
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            try
            {
                // If no field matches, the filtered list is empty and index 0 throws
                // ArgumentOutOfRangeException. That exception falls to the catch, which is how a
                // missing name turns into a false result.
                value = _Record_03.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList<string>()[0];
                return true;
            }
            catch
            {
                // An out parameter must be assigned on every path, so the failure branch sets an
                // empty string before it returns false.
                value = "";
                return false;
            }
        }
    }
}
