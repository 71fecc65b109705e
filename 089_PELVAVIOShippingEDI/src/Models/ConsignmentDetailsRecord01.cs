/*
 * Builds and holds the layout of one fixed-width consignment record of type 01 as an ordered list
 * of 116 EDI_Field entries, each carrying its start and stop position, length, padding flags,
 * requirement code and a preset value. The constructor fills the list in ascending start order, so
 * list index i holds field number i + 1 and the fields cover positions 1 through 950 with no gaps
 * or overlaps. Callers then fill values by field name through UpdateByFieldName and read them back
 * through LookUpByFieldName. Both methods match on PELVAVIOFieldName against the same list that
 * ConsignmentDetailsList exposes. Nothing in this class pads, checks or writes the record text;
 * the flags are only stored on each field.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Marked serializable, so serializing an instance also takes in the list field and each
    /// EDI_Field object inside it.
    /// </summary>
    [System.Serializable]
    public class ConsignmentDetailsRecord01
    {

        /// <summary>
        /// Backing list for the whole record, created empty here and then filled with the 116
        /// layout entries by the constructor. Both lookup methods work on this same list, so any
        /// change made through the property is seen by them.
        /// </summary>
        List<EDI_Field> _consignmentDetailsRecord_01 = new List<EDI_Field>();
        /// <summary>
        /// The getter hands out the live list, not a copy, so a caller who adds, removes or
        /// reorders entries changes this record's layout directly. The setter swaps in a whole new
        /// list, and that list then replaces the 116 entries built by the constructor.
        /// </summary>
        public List<EDI_Field> ConsignmentDetailsList
        {
            // Returns the same list object on every call, so edits made through one reference show
            // up through every other one.
            get { return _consignmentDetailsRecord_01; }
            // No null check is made here. After a null is assigned, UpdateByFieldName throws on
            // the ForEach call, and LookUpByFieldName catches the failure and returns false with
            // an empty string.
            set { _consignmentDetailsRecord_01 = value; }
        }

        /// <summary>
        /// Sets the value of every field whose PELVAVIOFieldName equals the given name, using an
        /// ordinal, case-sensitive string comparison. If no field matches, nothing changes and the
        /// caller gets no signal, because the method returns nothing. The name must match exactly,
        /// so for example "con_id" does not reach the CON_ID field.
        /// </summary>
        public void UpdateByFieldName(string EDIFieldName, string value)
        {
            // ForEach visits every entry. A non-matching entry is given back its own FieldValue,
            // so it is left unchanged. If two entries share a name, both get the new value.
            // CUY_ID_COD is used twice in this layout (field numbers 75 and 90), so one update
            // writes both of those fields.
            ConsignmentDetailsList.ForEach(x => x.FieldValue = x.PELVAVIOFieldName == EDIFieldName ? value : x.FieldValue);
        }

        /// <summary>
        /// Stepping in the debugger goes over this method rather than into it. A miss inside it
        /// ends in a caught exception as part of its normal flow.
        /// </summary>
        [DebuggerStepThrough]
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            // The try block covers every way the lookup can fail, including no match and a null
            // list. Every failure ends up as the same false result.
            try
            {
                // Where filters the entries by name, Select takes their values, and ToList turns
                // them into a list. Taking [0] of that list throws ArgumentOutOfRangeException
                // when nothing matched, and the catch below turns that into a false result. A
                // matching field whose FieldValue is null still returns true, with a null value.
                value = ConsignmentDetailsList.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList()[0];
                // The method only reaches this line when at least one field matched.
                return true;
            }
            catch
            {
                // The out parameter must be assigned on every path, so the failure path sets it to
                // an empty string before returning.
                value = "";
                return false;
            }

        }

        /// <summary>
        /// Builds the full 116-field layout in order. Each FieldNumber equals the loop index plus
        /// one. Cases 0 to 42 compute it as i + 1, and cases 43 to 115 write the same number out as
        /// a literal. Each field's Length also equals Stop − Start + 1.
        /// </summary>
        public ConsignmentDetailsRecord01()
        {
            // This first instance is never added to the list, because every index from 0 to 115
            // has a case that replaces it before the Add call.
            EDI_Field field = new EDI_Field();
            // The upper bound 116 matches the number of cases, 0 through 115. If the bound ran
            // past the last case, the variable field would keep its previous value, and Add would
            // insert that same object into the list a second time.
            for (int i = 0; i < 116; i++)
            {
                // Each case builds one complete EDI_Field. LineNumberType is Record01 in every
                // case. The other flags vary from field to field, so read each case as a whole
                // rather than copying its neighbour.
                switch (i)
                {
                    // TO_USER takes 8 positions (1 to 8, 8 − 1 + 1 = 8). It starts empty, is
                    // right-padded without zero fill, and is one of the fields created with
                    // Validated set to true.
                    case 0: // 1 - 8. Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "TO_USER",
                            Length = 8,
                            Start = 1,
                            Stop = 8,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // TRANSMISSION takes 20 positions (9 to 28). It has requirement O and starts
                    // empty, so the record carries nothing here until a caller sets the name
                    // TRANSMISSION.
                    case 1: //9 - 28. Trading Partner ID
                        field = new EDI_Field()
                        {
                            FieldComment = "Trading Partner ID",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "TRANSMISSION",
                            Length = 20,
                            Start = 9,
                            Stop = 28,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // SENDER_ACC is 9 positions (29 to 37) and is created with FillZero true and
                    // PadType Left. That is the pairing this layout gives to its leading-zero
                    // numeric fields. For example, account 12345 is written in the layout's format
                    // as "000012345".
                    case 2: //29 - 37. Sender PELVAVIO account number, please use leading zeroes
                        field = new EDI_Field()
                        {
                            FieldComment = "Sender PELVAVIO account number, please use leading zeroes",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "SENDER_ACC",
                            Length = 9,
                            Start = 29,
                            Stop = 37,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // CON_ID is 15 positions (38 to 52) and is the only field in this record
                    // created with NoteNumber set to true. It uses right padding with no zero
                    // fill, which matches the layout of nine digits followed by six spaces (9 + 6
                    // = 15).
                    case 3: // 38 - 52. PELVAVIO Consignment Note Number, fill only first nine positions Use leading zeroes, after from position 10 fill with spaces. EX: "000000717      "
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Consignment Note Number, fill only first nine positions Use leading zeroes, after from position 10 fill with spaces. EX: \"000000717      \"",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_ID",
                            Length = 15,
                            Start = 38,
                            Stop = 52,
                            FieldNumber = (i + 1),
                            FieldValue = "",
                            NoteNumber = true
                        };
                        break;
                    // PACK_ID_C covers positions 53 to 55, giving 3 positions. It is created empty
                    // and with Validated set to true.
                    case 4: //53 - 55. Fields 5-7 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 5-7 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "PACK_ID_C",
                            Length = 3,
                            Start = 53,
                            Stop = 55,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // ART_ID covers positions 56 to 59, giving 4 positions. It is right-padded,
                    // empty, and has Validated set to true, like the fields on either side of it.
                    case 5: //56 - 59. Fields 5-7 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 5-7 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "ART_ID",
                            Length = 4,
                            Start = 56,
                            Stop = 59,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // ART_LINE_ID covers positions 60 to 62, giving 3 positions. It has the same
                    // flags as the two fields before it.
                    case 6: //60 - 62. Fields 5-7 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 5-7 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "ART_LINE_ID",
                            Length = 3,
                            Start = 60,
                            Stop = 62,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // REC_ID is the only field whose preset marks the record type. It has 2
                    // positions (63 to 64) and the preset "01", and it has Validated set to true.
                    // Changing this preset changes the record identifier that the layout carries.
                    case 7: // 63 - 64. Record Id like this is record 01
                        field = new EDI_Field()
                        {
                            FieldComment = "Record Id like this is record 01",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "REC_ID",
                            Length = 2,
                            Start = 63,
                            Stop = 64,
                            FieldNumber = (i + 1),
                            FieldValue = "01"
                        };
                        break;
                    // CON_COM_ID takes 2 positions (65 to 66) and starts empty. It is created with
                    // IsImpliedDecimal true but with FillZero false and PadType Right.
                    case 8: //65 - 66. Company ID
                        field = new EDI_Field()
                        {
                            FieldComment = "Company ID",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_COM_ID",
                            Length = 2,
                            Start = 65,
                            Stop = 66,
                            FieldNumber = (i + 1),
                            FieldValue = "",
                        };
                        break;
                    // OPSA_TGRS_WT is 8 positions (67 to 74) with FillZero, PadType Left and
                    // IsImpliedDecimal. As in the layout's own example, 12.3 kg becomes 00012300,
                    // so three decimals are implied. Its preset "WW" is not digits, and nothing in
                    // this class replaces it; a caller sets the real weight through
                    // UpdateByFieldName with the name OPSA_TGRS_WT.
                    case 9: //67 - 74. Total shipment weight, Do not use a decimal separator, leading zeroes 00012300  =  12.300Kg. Should match the SUM of all records for this Consignment in Record 02 position 72(record 02 FieldNr 10)
                        field = new EDI_Field()
                        {
                            FieldComment = "Total shipment weight, Do not use a decimal separator, leading zeroes 00012300  =  12.300Kg. Should match the SUM of all records for this Consignment in Record 02 position 72(record 02 FieldNr 10)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "OPSA_TGRS_WT",
                            Length = 8,
                            Start = 67,
                            Stop = 74,
                            FieldNumber = (i + 1),
                            FieldValue = "WW", // Must Initilaized with WW
                        };
                        break;
                    // OA_TOT_VL is 7 positions (75 to 81), left-padded with zero fill and an
                    // implied decimal, so 0.056 is written as 0000056. It starts empty. OC_TOT_VL,
                    // at index 28, holds the same quantity in 6 positions, and each has to be set
                    // separately.
                    case 10: //75 - 81. Total shipment volume. Mandatory for Non-Docs, for documents please fill with zeroes, No decimal separator, Leading zeroes. 0000056 = 0.056M3
                        field = new EDI_Field()
                        {
                            FieldComment = "Total shipment volume. Mandatory for Non-Docs, for documents please fill with zeroes, No decimal separator, Leading zeroes. 0000056 = 0.056M3",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "OA_TOT_VL",
                            Length = 7,
                            Start = 75,
                            Stop = 81,
                            FieldNumber = (i + 1),
                            FieldValue = "",
                        };
                        break;
                    // TOT_PIECE_QT is 5 positions (82 to 86), zero-filled and left-padded, with no
                    // implied decimal. For example, 12 pieces is written as 00012. Nothing in this
                    // class enforces the 1-to-99 range or the match with the record 02 totals.
                    case 11: // 82 - 86. Total amount of pieces within this consignment, Leading zeroes. max  00099 - Min 00001. Should match the SUM of all records for this Consignment in Record 02 position 98(record 02 FieldNr 14)
                        field = new EDI_Field()
                        {
                            FieldComment = "Total amount of pieces within this consignment, Leading zeroes. max  00099 - Min 00001. Should match the SUM of all records for this Consignment in Record 02 position 98(record 02 FieldNr 14)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "TOT_PIECE_QT",
                            Length = 5,
                            Start = 82,
                            Stop = 86,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // DIV_ID takes 3 positions (87 to 89). It is a right-padded code with no zero
                    // fill and starts empty.
                    case 12: // 87 - 89. //PELVAVIO Service division code, please consult your PELVAVIO contact for a list of available codes.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service division code, please consult your PELVAVIO contact for a list of available codes.",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DIV_ID",
                            Length = 3,
                            Start = 87,
                            Stop = 89,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // PRD_ID_CONTR takes 4 positions (90 to 93) and is field number 14. CUST_SERV1
                    // at index 43 refers back to this field number but holds only 3 positions, and
                    // nothing here copies one field into the other.
                    case 13: //90 - 93. PELVAVIO Service division code, please consult your PELVAVIO contact for a list of available codes.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service division code, please consult your PELVAVIO contact for a list of available codes.",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PRD_ID_CONTR",
                            Length = 4,
                            Start = 90,
                            Stop = 93,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // INS_AM is 13 positions (94 to 106), zero-filled, left-padded and with an
                    // implied decimal. Its preset is "0" rather than empty, so an uninsured record
                    // already holds the zero value its layout asks for. For example, 1.20 is
                    // written as 0000000000120, with two implied decimals.
                    case 14: //94 - 106. When the service option “insured” is used, then fill the insurance value of the consignment, Else,  fill with zeroes. Insurance value must be equal or less than the total consignment value. Please do not use a decimal separator. 0000000000120 = 1.20
                        field = new EDI_Field()
                        {
                            FieldComment = "When the service option “insured” is used, then fill the insurance value of the consignment, Else,  fill with zeroes. Insurance value must be equal or less than the total consignment value. Please do not use a decimal separator. 0000000000120 = 1.20",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "INS_AM",
                            Length = 13,
                            Start = 94,
                            Stop = 106,
                            FieldNumber = (i + 1),
                            FieldValue = "0"
                        };
                        break;
                    // CUY_ID_INS is field number 16 and takes 3 positions (107 to 109),
                    // right-padded and with no zero fill. It starts empty, which suits the spaces
                    // that are wanted when the insurance amount stays at its "0" preset.
                    case 15: // 107 - 109. The currency of the insurance value like EUR or USD, if insurance amount = 0 then fill with spaces
                        field = new EDI_Field()
                        {
                            FieldComment = "The currency of the insurance value like EUR or USD, if insurance amount = 0 then fill with spaces",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_INS",
                            Length = 3,
                            Start = 107,
                            Stop = 109,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // CUY_ID_CUST takes 3 positions (110 to 112). Its layout asks for a copy of
                    // field number 16 (CUY_ID_INS, at index 15). The constructor does not copy it,
                    // so a caller must set both names to the same currency.
                    case 16: // 110 - 112. The currency of the insurance value like EUR or USD, Please Clone data from field 16.
                        field = new EDI_Field()
                        {
                            FieldComment = "The currency of the insurance value like EUR or USD, Please Clone data from field 16.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_CUST",
                            Length = 3,
                            Start = 110,
                            Stop = 112,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // PACKING_DS is field number 18, with 20 positions (113 to 132). It has
                    // requirement M but starts empty. GOODS_DS at index 93 holds the same kind of
                    // text in 30 positions and is set separately.
                    case 17: // 113 - 132. Documents/Consignment’s packing description / Article Description / Goods Description like -Electronic Equipment or Medical equipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "Documents/Consignment’s packing description / Article Description / Goods Description like -Electronic Equipment or Medical equipment.",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PACKING_DS",
                            Length = 20,
                            Start = 113,
                            Stop = 132,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // CLNT_REF_TX takes 24 positions (133 to 156), right-padded and empty by
                    // default, with requirement O.
                    case 18: // 133 - 156. Customer reference number or text / Tracking reference / like Order number or delivery number of WMS. Can be used for PELVAVIO track and trace.
                        field = new EDI_Field()
                        {
                            FieldComment = "Customer reference number or text / Tracking reference / like Order number or delivery number of WMS. Can be used for PELVAVIO track and trace.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CLNT_REF_TX",
                            Length = 24,
                            Start = 133,
                            Stop = 156,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // COLL_DT_CC covers positions 157 and 158, giving 2 positions. It is created
                    // with FillZero true but PadType Right, unlike the month and day fields
                    // further on, which use PadType Left.
                    case 19: //157 - 158. Collection date of consignment (century)
                        field = new EDI_Field()
                        {
                            FieldComment = "Collection date of consignment (century)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "COLL_DT_CC",
                            Length = 2,
                            Start = 157,
                            Stop = 158,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // COLL_DT_YY covers positions 159 and 160, giving 2 positions. It has the same
                    // flag pairing as the century field before it: FillZero true with PadType
                    // Right.
                    case 20: // 159 - 160. Collection date of consignment (year)
                        field = new EDI_Field()
                        {
                            FieldComment = "Collection date of consignment (year)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "COLL_DT_YY",
                            Length = 2,
                            Start = 159,
                            Stop = 160,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // COLL_DT_MM covers positions 161 and 162. It is created with FillZero true
                    // and PadType Left, the pairing this layout uses for its leading-zero numbers,
                    // so a one-digit month such as 3 fits the two-digit form 03.
                    case 21: // 161 - 162. Collection date of consignment (month)
                        field = new EDI_Field()
                        {
                            FieldComment = "Collection date of consignment (month)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "COLL_DT_MM",
                            Length = 2,
                            Start = 161,
                            Stop = 162,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // COLL_DT_DD covers positions 163 and 164. Its flags match the month field:
                    // zero fill with left padding and no implied decimal.
                    case 22: //163 - 164. Collection date of consignment (day)
                        field = new EDI_Field()
                        {
                            FieldComment = "Collection date of consignment (day)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "COLL_DT_DD",
                            Length = 2,
                            Start = 163,
                            Stop = 164,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // COLL_TM_HH covers positions 165 and 166. It has requirement F, the preset
                    // "00" and Validated set to true, so it already holds its fixed content when
                    // the record is built.
                    case 23: //165 - 166. HH fill 00
                        field = new EDI_Field()
                        {
                            FieldComment = "HH fill 00",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "COLL_TM_HH",
                            Length = 2,
                            Start = 165,
                            Stop = 166,
                            FieldNumber = (i + 1),
                            FieldValue = "00"
                        };
                        break;
                    // COLL_TM_MM covers positions 167 and 168. Like the hour field before it, it
                    // has requirement F, the preset "00", FillZero with PadType Right, and
                    // Validated set to true.
                    case 24: //167 - 168. Collection time of consignment (minutes)
                        field = new EDI_Field()
                        {
                            FieldComment = "Collection time of consignment (minutes)",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "COLL_TM_MM",
                            Length = 2,
                            Start = 167,
                            Stop = 168,
                            FieldNumber = (i + 1),
                            FieldValue = "00"
                        };
                        break;
                    // VAL_OF_GOODS is 13 positions (169 to 181), zero-filled, left-padded and with
                    // an implied decimal. Unlike INS_AM, it starts empty rather than "0". For
                    // example, 1.20 is written as 0000000000120.
                    case 25: // 169 - 181. The total value of the goods within the consignment.  Mandatory for non-eu and Customs controlled shipments.  Optional for EU and Domestic.  If not used then please fill with zeroes. Do not use decimal separator, use leading zeroes, e.g.  0000000000120 = 1.20 
                        field = new EDI_Field()
                        {
                            FieldComment = "The total value of the goods within the consignment.  Mandatory for non-eu and Customs controlled shipments.  Optional for EU and Domestic.  If not used then please fill with zeroes. Do not use decimal separator, use leading zeroes, e.g.  0000000000120 = 1.20 ",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "VAL_OF_GOODS",
                            Length = 13,
                            Start = 169,
                            Stop = 181,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // CUY_ID_VAL_G is field number 27. It takes 3 positions (182 to 184) and has
                    // the preset "EUR", and it is created with IsImpliedDecimal true although its
                    // value is a currency code.
                    case 26: //182 - 184. The currency in which the total consignment value has been keyed. Mandatory for non - eu and Customs controlled shipments, Optional for EU and Domestic.  
                        field = new EDI_Field()
                        {
                            FieldComment = "The currency in which the total consignment value has been keyed. Mandatory for non - eu and Customs controlled shipments, Optional for EU and Domestic.  ",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_VAL_G",
                            Length = 3,
                            Start = 182,
                            Stop = 184,
                            FieldNumber = (i + 1),
                            FieldValue = "EUR"
                        };
                        break;
                    // CUY_ID_CUST2 covers positions 185 to 187 and also has the preset "EUR", so
                    // it matches field number 27 (index 26) only until a caller changes one of
                    // them. Nothing here keeps the two fields in step.
                    case 27: //185 - 187. Clone from field 27. The currency in which the total consignment value has been keyed. Mandatory for non - eu and Customs controlled shipments, Optional for EU and Domestic.  
                        field = new EDI_Field()
                        {
                            FieldComment = "Clone from field 27. The currency in which the total consignment value has been keyed. Mandatory for non - eu and Customs controlled shipments, Optional for EU and Domestic.  ",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_CUST2",
                            Length = 3,
                            Start = 185,
                            Stop = 187,
                            FieldNumber = (i + 1),
                            FieldValue = "EUR"
                        };
                        break;
                    // OC_TOT_VL is 6 positions (188 to 193), one fewer than OA_TOT_VL. It is
                    // zero-filled, left-padded and has an implied decimal, so 0.056 is written as
                    // 000056. Both volume fields start empty and are set separately by name.
                    case 28: // 188 - 193. Total shipment volume. Mandatory for Non-Docs, for documents fill with zeroes. (same as field 11 but now only 6 positions in length) 000056 = 0, 056M3 Should match the SUM of all records for this Consignment in Record 02 position 65(record 02 FieldNr 09)
                        field = new EDI_Field()
                        {
                            FieldComment = "Total shipment volume. Mandatory for Non-Docs, for documents fill with zeroes. (same as field 11 but now only 6 positions in length) 000056 = 0, 056M3 Should match the SUM of all records for this Consignment in Record 02 position 65(record 02 FieldNr 09)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "OC_TOT_VL",
                            Length = 6,
                            Start = 188,
                            Stop = 193,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // OPS_INSTR_TX is a 60-position free-text field (194 to 253, 253 − 194 + 1 =
                    // 60). It is right-padded and empty by default.
                    case 29: // 194 - 253. //Special delivery instruction, printed on delivery run sheet of the driver.
                        field = new EDI_Field()
                        {
                            FieldComment = "Special delivery instruction, printed on delivery run sheet of the driver.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OPS_INSTR_TX",
                            Length = 60,
                            Start = 194,
                            Stop = 253,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // OC_TGRS_WT is 7 positions (254 to 260) and has the same flags as
                    // OPSA_TGRS_WT, but it starts empty rather than "WW". For example, 12.3 kg is
                    // written as 0012300 here and as 00012300 in the 8-position field.
                    case 30: // 254 - 260. Total shipment weight.  No decimal separator, use leading zeroes e.g. 0012300   =  12.300Kg. (same as field 10 but now only 7 positions) Should match the SUM of all records for this Consignment in Record 02 position 72(record 02 FieldNr 10)
                        field = new EDI_Field()
                        {
                            FieldComment = "Total shipment weight.  No decimal separator, use leading zeroes e.g. 0012300   =  12.300Kg. (same as field 10 but now only 7 positions) Should match the SUM of all records for this Consignment in Record 02 position 72(record 02 FieldNr 10)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "OC_TGRS_WT",
                            Length = 7,
                            Start = 254,
                            Stop = 260,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // OPTION_1 takes 3 positions (261 to 263) and starts empty. The
                    // hazardous-goods rule at index 52 refers to this service option 1.
                    case 31: // 261 - 263. //PELVAVIO Service option code 1 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 1 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OPTION_1",
                            Length = 3,
                            Start = 261,
                            Stop = 263,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // OPTION_2 takes 3 positions (264 to 266). It is right-padded and empty by
                    // default, with requirement O.
                    case 32: // 264 - 266. PELVAVIO Service option code 2 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 2 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OPTION_2",
                            Length = 3,
                            Start = 264,
                            Stop = 266,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // OPTION_3 takes 3 positions (267 to 269). Its flags are the same as the other
                    // OPTION fields.
                    case 33: // 267 - 269. PELVAVIO Service option code 3 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 3 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OPTION_3",
                            Length = 3,
                            Start = 267,
                            Stop = 269,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // OPTION_4 takes 3 positions (270 to 272). This is the last of the four
                    // consecutive service option fields.
                    case 34: // 270 - 272. PELVAVIO Service option code 4 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 4 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OPTION_4",
                            Length = 3,
                            Start = 270,
                            Stop = 272,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // TOP_ID_OPS is a single position (273). Its preset is "S", which matches the
                    // sender default named in its description.
                    case 35: // 273 - 273. Terms of Payment idicator, Who pays, sender S or Receiver R (default S)
                        field = new EDI_Field()
                        {
                            FieldComment = "Terms of Payment idicator, Who pays, sender S or Receiver R (default S)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "TOP_ID_OPS",
                            Length = 1,
                            Start = 273,
                            Stop = 273,
                            FieldNumber = (i + 1),
                            FieldValue = "S"
                        };
                        break;
                    // CND_NOTE_SRC takes 2 positions (274 to 275). It has requirement M but starts
                    // empty, so a caller must set one of the two label identifiers.
                    case 36: // 274 - 275. Label Identifier, Belrono Labels PS or Address Labels ED (to be agreed with CIT engineer)
                        field = new EDI_Field()
                        {
                            FieldComment = "Label Identifier, Belrono Labels PS or Address Labels ED (to be agreed with CIT engineer)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CND_NOTE_SRC",
                            Length = 2,
                            Start = 274,
                            Stop = 275,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // SRC_VERS_CD takes 5 positions (276 to 280). It is created with a fixed
                    // five-character preset and with Validated set to true.
                    case 37: // 276 - 280. Version number of data from system where it originated
                        field = new EDI_Field()
                        {
                            FieldComment = "Version number of data from system where it originated",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "SRC_VERS_CD",
                            Length = 5,
                            Start = 276,
                            Stop = 280,
                            FieldNumber = (i + 1),
                            FieldValue = "61201"
                        };
                        break;
                    // PSHIP_EDI_S1 covers positions 281 to 283. It is the first of five 3-position
                    // reserved fields that together fill positions 281 to 295.
                    case 38: // 281 - 283. 39 - 43.  Fill with spaces, PELVAVIO internal or future use.
                        field = new EDI_Field()
                        {
                            FieldComment = "39 - 43.  Fill with spaces, PELVAVIO internal or future use.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PSHIP_EDI_S1",
                            Length = 3,
                            Start = 281,
                            Stop = 283,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // PSHIP_EDI_S2 covers positions 284 to 286. It has requirement C, is empty,
                    // and is right-padded.
                    case 39: // 284 - 286. 39 - 43.  Fill with spaces, PELVAVIO internal or future use.
                        field = new EDI_Field()
                        {
                            FieldComment = "39 - 43.  Fill with spaces, PELVAVIO internal or future use.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PSHIP_EDI_S2",
                            Length = 3,
                            Start = 284,
                            Stop = 286,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // PSHIP_EDI_S3 covers positions 287 to 289. Its flags match the fields on
                    // either side of it.
                    case 40: // 287 - 289. 39 - 43.  Fill with spaces, PELVAVIO internal or future use.
                        field = new EDI_Field()
                        {
                            FieldComment = "39 - 43.  Fill with spaces, PELVAVIO internal or future use.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PSHIP_EDI_S3",
                            Length = 3,
                            Start = 287,
                            Stop = 289,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // PSHIP_EDI_S4 covers positions 290 to 292. It is still requirement C, like S1
                    // to S3.
                    case 41: // 290 - 292. 39 - 43.  Fill with spaces, PELVAVIO internal or future use.
                        field = new EDI_Field()
                        {
                            FieldComment = "39 - 43.  Fill with spaces, PELVAVIO internal or future use.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PSHIP_EDI_S4",
                            Length = 3,
                            Start = 290,
                            Stop = 292,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // PSHIP_EDI_S5 covers positions 293 to 295. It is created with requirement O,
                    // while S1 to S4 use requirement C.
                    case 42: // 293 - 295. 39 - 43.  Fill with spaces, PELVAVIO internal or future use.
                        field = new EDI_Field()
                        {
                            FieldComment = "39 - 43.  Fill with spaces, PELVAVIO internal or future use.",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PSHIP_EDI_S5",
                            Length = 3,
                            Start = 293,
                            Stop = 295,
                            FieldNumber = (i + 1),
                            FieldValue = ""
                        };
                        break;
                    // CUST_SERV1 takes 3 positions (296 to 298). From this case on, FieldNumber is
                    // written as a literal (here 44), and each literal still equals i + 1.
                    case 43: // 296 - 298. PELVAVIO Service code to be used for this shipment. (same as field 14 but now only 3 positions)
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service code to be used for this shipment. (same as field 14 but now only 3 positions",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_SERV1",
                            Length = 3,
                            Start = 296,
                            Stop = 298,
                            FieldNumber = (44),
                            FieldValue = ""
                        };
                        break;
                    // CUST_SERV2 takes 3 positions (299 to 301). It is the first of four CUST_SERV
                    // option fields that each take 3 positions, up to position 310.
                    case 44: // 299 - 301. PELVAVIO Service option code 1 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 1 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_SERV2",
                            Length = 3,
                            Start = 299,
                            Stop = 301,
                            FieldNumber = (45),
                            FieldValue = ""
                        };
                        break;
                    // CUST_SERV3 covers positions 302 to 304 and is field number 46, which equals
                    // 45 + 1.
                    case 45: // 302 - 304. PELVAVIO Service option code 2 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 2 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_SERV3",
                            Length = 3,
                            Start = 302,
                            Stop = 304,
                            FieldNumber = (46),
                            FieldValue = ""
                        };
                        break;
                    // CUST_SERV4 covers positions 305 to 307. Its flags match the other CUST_SERV
                    // fields.
                    case 46: // 305 - 307. PELVAVIO Service option code 3 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 3 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_SERV4",
                            Length = 3,
                            Start = 305,
                            Stop = 307,
                            FieldNumber = (47),
                            FieldValue = ""
                        };
                        break;
                    // CUST_SERV5 covers positions 308 to 310 and ends the run of service fields
                    // that began at position 296.
                    case 47: // 308 - 310. PELVAVIO Service option code 4 to be used for this shipment.
                        field = new EDI_Field()
                        {
                            FieldComment = "PELVAVIO Service option code 4 to be used for this shipment.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_SERV5",
                            Length = 3,
                            Start = 308,
                            Stop = 310,
                            FieldNumber = (48),
                            FieldValue = ""
                        };
                        break;
                    // BUL_ID1 takes 5 positions (311 to 315), so a three-letter location code is
                    // followed by two padding positions.
                    case 48: // 311 - 315. The actual origin of the consignment EIN,SP8,RTM…..Please ask you PELVAVIO Contact
                        field = new EDI_Field()
                        {
                            FieldComment = "The actual origin of the consignment EIN,SP8,RTM…..Please ask you PELVAVIO Contact",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "BUL_ID1",
                            Length = 5,
                            Start = 311,
                            Stop = 315,
                            FieldNumber = (49),
                            FieldValue = ""
                        };
                        break;
                    // BUL_ID2 covers positions 316 to 320, the same 5-position layout as BUL_ID1.
                    case 49: // 316 - 320. The destination business location of the consignment eg.: NYC 
                        field = new EDI_Field()
                        {
                            FieldComment = "The destination business location of the consignment eg.: NYC ",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "BUL_ID2",
                            Length = 5,
                            Start = 316,
                            Stop = 320,
                            FieldNumber = (50),
                            FieldValue = ""
                        };
                        break;
                    // CMR is a single position (321). Its preset is "N". Its description ties a
                    // "Y" here to INS_AM, CUY_ID_INS and CUY_ID_CUST (field numbers 15 to 17).
                    // Nothing in this class links these fields, so a caller must set each one.
                    case 50: // 321 - 321. Is this an insurance shipment?  If 'Y' then field 15, 16, 17 should be filled and this field filled with 'Y'. Also the service option code 'IN' should be used within the service option code fields. (default = N)
                        field = new EDI_Field()
                        {
                            FieldComment = "Is this an insurance shipment?  If 'Y' then field 15, 16, 17 should be filled and this field filled with 'Y'. Also the service option code 'IN' should be used within the service option code fields. (default = N)",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CMR",
                            Length = 1,
                            Start = 321,
                            Stop = 321,
                            FieldNumber = (51),
                            FieldValue = "N"
                        };
                        break;
                    // LABEL_IN is a single position (322). It has requirement F, the preset "Y",
                    // and Validated set to true.
                    case 51: // 322 - 322. Flag to show whether or not a label has been produced for this consignment
                        field = new EDI_Field()
                        {
                            FieldComment = "Flag to show whether or not a label has been produced for this consignment",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "LABEL_IN",
                            Length = 1,
                            Start = 322,
                            Stop = 322,
                            FieldNumber = (52),
                            FieldValue = "Y"
                        };
                        break;
                    // HAZ_IN takes 2 positions (323 to 324). Its preset "N" fills only one of
                    // them. Setting it to "Y" does not fill OPTION_1 (index 31); a caller must set
                    // that name too.
                    case 52: // 323 - 324. Flag to show whether or not consignment contains hazardous goods. If Y then also Service option 1 must be filled with option code HZ(default = N)
                        field = new EDI_Field()
                        {
                            FieldComment = "Flag to show whether or not consignment contains hazardous goods. If Y then also Service option 1 must be filled with option code HZ(default = N)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HAZ_IN",
                            Length = 2,
                            Start = 323,
                            Stop = 324,
                            FieldNumber = (53),
                            FieldValue = "N"
                        };
                        break;
                    // HAZ_IN2 covers positions 325 and 326. It is the first of eight reserved
                    // fields that fill positions 325 to 346.
                    case 53: // 325 - 326. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HAZ_IN2",
                            Length = 2,
                            Start = 325,
                            Stop = 326,
                            FieldNumber = (54),
                            FieldValue = ""
                        };
                        break;
                    // HAZ_IN3 covers positions 327 and 328. It is empty and right-padded.
                    case 54: // 327 - 328. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HAZ_IN3",
                            Length = 2,
                            Start = 327,
                            Stop = 328,
                            FieldNumber = (55),
                            FieldValue = ""
                        };
                        break;
                    // HAZ_IN4 covers positions 329 and 330. It has the same flags as HAZ_IN2 and
                    // HAZ_IN3.
                    case 55: //329 - 330. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HAZ_IN4",
                            Length = 2,
                            Start = 329,
                            Stop = 330,
                            FieldNumber = (56),
                            FieldValue = ""
                        };
                        break;
                    // COLL_SLVL_CD takes 3 positions (331 to 333). It is reserved and empty, with
                    // requirement O.
                    case 56: // 331 - 333. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "COLL_SLVL_CD",
                            Length = 3,
                            Start = 331,
                            Stop = 333,
                            FieldNumber = (57),
                            FieldValue = ""
                        };
                        break;
                    // CUST_TRADE takes 4 positions (334 to 337). It is reserved, empty and
                    // right-padded.
                    case 57: // 334 - 337. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_TRADE",
                            Length = 4,
                            Start = 334,
                            Stop = 337,
                            FieldNumber = (58),
                            FieldValue = ""
                        };
                        break;
                    // DELIV_SLVL1 takes 3 positions (338 to 340). It has the same reserved
                    // settings as its neighbours.
                    case 58: // 338 - 340. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DELIV_SLVL1",
                            Length = 3,
                            Start = 338,
                            Stop = 340,
                            FieldNumber = (59),
                            FieldValue = ""
                        };
                        break;
                    // DELIV_SLVL2 covers positions 341 to 343. Its flags match DELIV_SLVL1.
                    case 59: // 341 - 343. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DELIV_SLVL2",
                            Length = 3,
                            Start = 341,
                            Stop = 343,
                            FieldNumber = (60),
                            FieldValue = ""
                        };
                        break;
                    // STATUS_CD covers positions 344 to 346. It closes the reserved run that began
                    // at position 325.
                    case 60: // 344 - 346. Fields 54- 61 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 54- 61 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "STATUS_CD",
                            Length = 3,
                            Start = 344,
                            Stop = 346,
                            FieldNumber = (61),
                            FieldValue = ""
                        };
                        break;
                    // TDOC_ID takes 15 positions (347 to 361). It has requirement C and is empty
                    // by default.
                    case 61: // 347 - 361. T1 or T2 number	
                        field = new EDI_Field()
                        {
                            FieldComment = "T1 or T2 number",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "TDOC_ID",
                            Length = 15,
                            Start = 347,
                            Stop = 361,
                            FieldNumber = (62),
                            FieldValue = ""
                        };
                        break;
                    // COD_IN is a single position (362) with requirement C and an empty preset,
                    // unlike COD_AM at index 88, which starts at "0".
                    case 62: // 362 - 362. T1 or T2 number
                        field = new EDI_Field()
                        {
                            FieldComment = "T1 or T2 number",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "COD_IN",
                            Length = 1,
                            Start = 362,
                            Stop = 362,
                            FieldNumber = (63),
                            FieldValue = ""
                        };
                        break;
                    // DELIVERY_IN is a single position (363). It is the first of six reserved
                    // fields that fill positions 363 to 372.
                    case 63: // 363 - 363. Fields 64 -69 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 64 -69 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DELIVERY_IN",
                            Length = 1,
                            Start = 363,
                            Stop = 363,
                            FieldNumber = (64),
                            FieldValue = ""
                        };
                        break;
                    // DEPOT_ACTIO1 covers positions 364 and 365. It is empty and right-padded,
                    // with requirement O.
                    case 64: // 364 - 365. Fields 64 -69 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 64 -69 Fill with spaces, PELVAVIO internal or future us",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DEPOT_ACTIO1",
                            Length = 2,
                            Start = 364,
                            Stop = 365,
                            FieldNumber = (65),
                            FieldValue = ""
                        };
                        break;
                    // DEPOT_ACTIO2 covers positions 366 and 367. Its flags match DEPOT_ACTIO1.
                    case 65: // 366 - 367. Fields 64 -69 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 64 -69 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DEPOT_ACTIO2",
                            Length = 2,
                            Start = 366,
                            Stop = 367,
                            FieldNumber = (66),
                            FieldValue = ""
                        };
                        break;
                    // DEPOT_ACTIO3 covers positions 368 and 369. It has the same reserved settings
                    // as the other DEPOT_ACTIO fields.
                    case 66: // 368 - 369. Fields 64 -69 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 64 -69 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DEPOT_ACTIO3",
                            Length = 2,
                            Start = 368,
                            Stop = 369,
                            FieldNumber = (67),
                            FieldValue = ""
                        };
                        break;
                    // DEPOT_ACTIO4 covers positions 370 and 371. It is the last of the four
                    // DEPOT_ACTIO fields.
                    case 67: // 370 - 371. Fields 64 -69 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 64 -69 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DEPOT_ACTIO4",
                            Length = 2,
                            Start = 370,
                            Stop = 371,
                            FieldNumber = (68),
                            FieldValue = ""
                        };
                        break;
                    // POD_REQD_IN is a single position (372). It ends the reserved run and is
                    // immediately followed by the self-collection flag.
                    case 68: // 372 - 372. Fields 64 -69 Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fields 64 -69 Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "POD_REQD_IN",
                            Length = 1,
                            Start = 372,
                            Stop = 372,
                            FieldNumber = (69),
                            FieldValue = ""
                        };
                        break;
                    // SELF_COLL_IN is a single position (373). It has requirement M but starts
                    // empty, so a caller must set it.
                    case 69: // 373 - 373. Consignment ‘self collection’ indicator	
                        field = new EDI_Field()
                        {
                            FieldComment = "Consignment ‘self collection’ indicator",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "SELF_COLL_IN",
                            Length = 1,
                            Start = 373,
                            Stop = 373,
                            FieldNumber = (70),
                            FieldValue = ""
                        };
                        break;
                    // SIGN_NM takes 20 positions (374 to 393). It is the first of the reserved
                    // fields with field numbers 71 to 88, which fill positions 374 to 579.
                    case 70: // 374 - 393. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "SIGN_NM",
                            Length = 20,
                            Start = 374,
                            Stop = 393,
                            FieldNumber = (71),
                            FieldValue = ""
                        };
                        break;
                    // PELVAVIO_REF_ID takes 12 positions (394 to 405). It is reserved,
                    // right-padded and empty.
                    case 71: //394 - 405. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PELVAVIO_REF_ID",
                            Length = 12,
                            Start = 394,
                            Stop = 405,
                            FieldNumber = (72),
                            FieldValue = ""
                        };
                        break;
                    // INV_INSTR_TX takes 60 positions (406 to 465), the same width as the delivery
                    // instruction text at index 29.
                    case 72: // 406 - 465. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "INV_INSTR_TX",
                            Length = 60,
                            Start = 406,
                            Stop = 465,
                            FieldNumber = (73),
                            FieldValue = ""
                        };
                        break;
                    // CODF_AM takes 13 positions (466 to 478). Although it is the same width as
                    // the amount fields, it is created with no zero fill, right padding and no
                    // implied decimal.
                    case 73: //466 - 478. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CODF_AM",
                            Length = 13,
                            Start = 466,
                            Stop = 478,
                            FieldNumber = (74),
                            FieldValue = ""
                        };
                        break;
                    // This CUY_ID_COD covers positions 479 to 481 and has the same name as the
                    // field at index 89. UpdateByFieldName therefore writes both fields, and
                    // LookUpByFieldName reads this one, because it comes first in the list.
                    case 74: //479 - 481. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_COD",
                            Length = 3,
                            Start = 479,
                            Stop = 481,
                            FieldNumber = (75),
                            FieldValue = ""
                        };
                        break;
                    // OOQ_IN is a single position (482). It is reserved, empty and right-padded.
                    case 75: // 482 - 482. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OOQ_IN",
                            Length = 1,
                            Start = 482,
                            Stop = 482,
                            FieldNumber = (76),
                            FieldValue = ""
                        };
                        break;
                    // SENDER_REF1 takes 15 positions (483 to 497). It is the first of four
                    // 15-position reference fields that fill positions 483 to 542.
                    case 76: //483 - 497. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "SENDER_REF1",
                            Length = 15,
                            Start = 483,
                            Stop = 497,
                            FieldNumber = (77),
                            FieldValue = ""
                        };
                        break;
                    // SENDER_REF2 covers positions 498 to 512. Its flags match SENDER_REF1.
                    case 77: //498 - 512. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "SENDER_REF2",
                            Length = 15,
                            Start = 498,
                            Stop = 512,
                            FieldNumber = (78),
                            FieldValue = ""
                        };
                        break;
                    // RCVR_REF1 covers positions 513 to 527. It is reserved and empty, with
                    // requirement O.
                    case 78: // 513 - 527. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "RCVR_REF1",
                            Length = 15,
                            Start = 513,
                            Stop = 527,
                            FieldNumber = (79),
                            FieldValue = ""
                        };
                        break;
                    // RCVR_REF2 covers positions 528 to 542. It ends the four reference fields (4
                    // × 15 = 60 positions).
                    case 79: //528 - 542. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "RCVR_REF2",
                            Length = 15,
                            Start = 528,
                            Stop = 542,
                            FieldNumber = (80),
                            FieldValue = ""
                        };
                        break;
                    // PRT_IN is a single position (543). It is reserved, empty and right-padded.
                    case 80: //543 - 543. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "PRT_IN",
                            Length = 1,
                            Start = 543,
                            Stop = 543,
                            FieldNumber = (81),
                            FieldValue = ""
                        };
                        break;
                    // CON_ID_ALT takes 15 positions (544 to 558), the same width as CON_ID. It
                    // does not have NoteNumber set.
                    case 81: //544 - 558. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_ID_ALT",
                            Length = 15,
                            Start = 544,
                            Stop = 558,
                            FieldNumber = (82),
                            FieldValue = ""
                        };
                        break;
                    // ACN_ID is a single position (559). It has the same reserved settings as its
                    // neighbours.
                    case 82: // 559 - 559. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "ACN_ID",
                            Length = 1,
                            Start = 559,
                            Stop = 559,
                            FieldNumber = (83),
                            FieldValue = ""
                        };
                        break;
                    // COL_ZONE covers positions 560 and 561. It is reserved and empty.
                    case 83: //560 - 561. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "COL_ZONE",
                            Length = 2,
                            Start = 560,
                            Stop = 561,
                            FieldNumber = (84),
                            FieldValue = ""
                        };
                        break;
                    // DEL_ZONE covers positions 562 and 563. Its flags match COL_ZONE.
                    case 84: //562 - 563. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DEL_ZONE",
                            Length = 2,
                            Start = 562,
                            Stop = 563,
                            FieldNumber = (85),
                            FieldValue = ""
                        };
                        break;
                    // BUL_ID_CREAT takes 5 positions (564 to 568), the same width as BUL_ID1 and
                    // BUL_ID2.
                    case 85: //564 - 568. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "BUL_ID_CREAT",
                            Length = 5,
                            Start = 564,
                            Stop = 568,
                            FieldNumber = (86),
                            FieldValue = ""
                        };
                        break;
                    // OOQ_REF_ID takes 6 positions (569 to 574). It is reserved and right-padded.
                    case 86: //569 - 574. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OOQ_REF_ID",
                            Length = 6,
                            Start = 569,
                            Stop = 574,
                            FieldNumber = (87),
                            FieldValue = ""
                        };
                        break;
                    // TOT_REORG_P takes 5 positions (575 to 579) and is field number 88, the last
                    // one in this reserved run.
                    case 87: //575 - 579. 71/88	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "71/88\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "TOT_REORG_P",
                            Length = 5,
                            Start = 575,
                            Stop = 579,
                            FieldNumber = (88),
                            FieldValue = ""
                        };
                        break;
                    // COD_AM is field number 89 and takes 13 positions (580 to 592). It is
                    // zero-filled, left-padded and has an implied decimal, and its preset is "0".
                    // The COD_TYPE_CD rule at index 107 checks whether this field is above zero.
                    case 88: //580 - 592. Cash on delivery amount, Not for NL,   Default filled with zeroes.
                        field = new EDI_Field()
                        {
                            FieldComment = "Cash on delivery amount, Not for NL,   Default filled with zeroes.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "COD_AM",
                            Length = 13,
                            Start = 580,
                            Stop = 592,
                            FieldNumber = (89),
                            FieldValue = "0"
                        };
                        break;
                    // This second CUY_ID_COD covers positions 593 to 595. It is created with the
                    // amount-style flags FillZero, PadType Left and IsImpliedDecimal, and with the
                    // preset "0". Because it shares its name with index 74, LookUpByFieldName
                    // never returns its value, while UpdateByFieldName overwrites it together with
                    // index 74.
                    case 89: // 593 - 595. Cash on delivery currency for amount Not for NL, should filled with spaces if not used or for NL.
                        field = new EDI_Field()
                        {
                            FieldComment = "Cash on delivery currency for amount Not for NL, should filled with spaces if not used or for NL.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = true,
                            PadType = Padding.Left,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_COD",
                            Length = 3,
                            Start = 593,
                            Stop = 595,
                            FieldNumber = (90),
                            FieldValue = "0"
                        };
                        break;
                    // CUST_TRADE_T takes 60 positions (596 to 655). It is the first of the
                    // reserved fields with field numbers 91 to 93.
                    case 90: //596 - 655. 91/93	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "91/93\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUST_TRADE_T",
                            Length = 60,
                            Start = 596,
                            Stop = 655,
                            FieldNumber = (91),
                            FieldValue = ""
                        };
                        break;
                    // DELIV_INST_C is a single position (656), placed between the two 60-position
                    // text fields.
                    case 91: // 656 - 656. 91/93	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "91/93\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DELIV_INST_C",
                            Length = 1,
                            Start = 656,
                            Stop = 656,
                            FieldNumber = (92),
                            FieldValue = ""
                        };
                        break;
                    // DELIV_INST_T takes 60 positions (657 to 716), empty and right-padded.
                    case 92: //657 - 716. 91/93	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "91/93\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "DELIV_INST_T",
                            Length = 60,
                            Start = 657,
                            Stop = 716,
                            FieldNumber = (93),
                            FieldValue = ""
                        };
                        break;
                    // GOODS_DS takes 30 positions (717 to 746), which is 10 more than the 20 of
                    // PACKING_DS. It has requirement M and starts empty, so a caller must set it
                    // separately from PACKING_DS.
                    case 93: // 717 - 746. Consignment Goods Description / Article Description, (same as field 18 only this field is 10 positions longer)
                        field = new EDI_Field()
                        {
                            FieldComment = "Consignment Goods Description / Article Description, (same as field 18 only this field is 10 positions longer)",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "GOODS_DS",
                            Length = 30,
                            Start = 717,
                            Stop = 746,
                            FieldNumber = (94),
                            FieldValue = ""
                        };
                        break;
                    // OOQ_AM takes 13 positions (747 to 759). Like CODF_AM, it is created with no
                    // zero fill and with right padding.
                    case 94: //747 - 759. Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "OOQ_AM",
                            Length = 13,
                            Start = 747,
                            Stop = 759,
                            FieldNumber = (95),
                            FieldValue = ""
                        };
                        break;
                    // CUY_ID_OOQ takes 3 positions (760 to 762). It has requirement O and is
                    // empty.
                    case 95: // 760 - 762. ? Not in word doc ?
                        field = new EDI_Field()
                        {
                            FieldComment = "? Not in word doc ?",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CUY_ID_OOQ",
                            Length = 3,
                            Start = 760,
                            Stop = 762,
                            FieldNumber = (96),
                            FieldValue = ""
                        };
                        break;
                    // BATCH_NO takes 15 positions (763 to 777). It is empty and right-padded.
                    case 96: // 763 - 777. ? Not in Word Doc ?
                        field = new EDI_Field()
                        {
                            FieldComment = "? Not in Word Doc ?",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "BATCH_NO",
                            Length = 15,
                            Start = 763,
                            Stop = 777,
                            FieldNumber = (97),
                            FieldValue = ""
                        };
                        break;
                    // EUROPALET_QT covers positions 778 and 779. It has requirement F, the preset
                    // "00", and Validated set to true.
                    case 97: //778 - 779. No. of Euro Pallets 
                        field = new EDI_Field()
                        {
                            FieldComment = "No. of Euro Pallets ",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "EUROPALET_QT",
                            Length = 2,
                            Start = 778,
                            Stop = 779,
                            FieldNumber = (98),
                            FieldValue = "00"
                        };
                        break;
                    // GITTERBOX_QT covers positions 780 and 781. It is set up exactly like
                    // EUROPALET_QT, including the preset "00".
                    case 98: // 780 - 781. No. of Gitter boxes 
                        field = new EDI_Field()
                        {
                            FieldComment = "No. of Gitter boxes ",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = true,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "GITTERBOX_QT",
                            Length = 2,
                            Start = 780,
                            Stop = 781,
                            FieldNumber = (99),
                            FieldValue = "00"
                        };
                        break;
                    // HAZ_DEGREECD is a single position (782). It is reserved and empty.
                    case 99: // 782 - 782. Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HAZ_DEGREECD",
                            Length = 1,
                            Start = 782,
                            Stop = 782,
                            FieldNumber = (100),
                            FieldValue = ""
                        };
                        break;
                    // CON_UN_CD takes 4 positions (783 to 786) with the preset "0000", which fills
                    // all four positions. It is created with no zero fill and with right padding.
                    case 100: // 783 - 786. UN Number Default = 0000 if this shipment is Hazardous then fill UN Number.  When filling this field, please consult PELVAVIO.
                        field = new EDI_Field()
                        {
                            FieldComment = "UN Number Default = 0000 if this shipment is Hazardous then fill UN Number.  When filling this field, please consult PELVAVIO.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_UN_CD",
                            Length = 4,
                            Start = 783,
                            Stop = 786,
                            FieldNumber = (101),
                            FieldValue = "0000"
                        };
                        break;
                    // CON_HAZ_CD takes 4 positions (787 to 790). It is reserved and empty.
                    case 101: //787 - 790. Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON_HAZ_CD",
                            Length = 4,
                            Start = 787,
                            Stop = 790,
                            FieldNumber = (102),
                            FieldValue = ""
                        };
                        break;
                    // THIRD_PARTY is a single position (791). It has requirement F, the preset
                    // "N", and Validated set to true.
                    case 102: // 791 - 791. Neutral indicator FIXED 'N'
                        field = new EDI_Field()
                        {
                            FieldComment = "Neutral indicator FIXED 'N'",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "THIRD_PARTY",
                            Length = 1,
                            Start = 791,
                            Stop = 791,
                            FieldNumber = (103),
                            FieldValue = "N"
                        };
                        break;
                    // HANDPRICE_IN is a single position (792). It has requirement O and is empty.
                    case 103: // 792 - 792. ? Not in Word Document ?
                        field = new EDI_Field()
                        {
                            FieldComment = "? Not in Word Document ?",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HANDPRICE_IN",
                            Length = 1,
                            Start = 792,
                            Stop = 792,
                            FieldNumber = (104),
                            FieldValue = ""
                        };
                        break;
                    // NEUTRAL_IN is a single position (793). It has requirement F, the preset "N",
                    // and Validated set to true, the same as THIRD_PARTY.
                    case 104: // 793 - 793. Neutral indicator FIXED 'N'
                        field = new EDI_Field()
                        {
                            FieldComment = "Neutral indicator FIXED 'N'",
                            FieldRequirement = FieldRequirement.F,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "NEUTRAL_IN",
                            Length = 1,
                            Start = 793,
                            Stop = 793,
                            FieldNumber = (105),
                            FieldValue = "N"
                        };
                        break;
                    // HIGHVALUE_IN is a single position (794). It is reserved and empty.
                    case 105: // 794 - 794. Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "HIGHVALUE_IN",
                            Length = 1,
                            Start = 794,
                            Stop = 794,
                            FieldNumber = (106),
                            FieldValue = ""
                        };
                        break;
                    // EXHIBITIO_IN is a single position (795). It is preset to "N" and has
                    // Validated set to true, but it uses requirement M rather than the F used by
                    // the other fixed "N" flags.
                    case 106: // 795 - 795. Exhibition flag FIXED 'N'
                        field = new EDI_Field()
                        {
                            FieldComment = "Exhibition flag FIXED 'N'",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "EXHIBITIO_IN",
                            Length = 1,
                            Start = 795,
                            Stop = 795,
                            FieldNumber = (107),
                            FieldValue = "N"
                        };
                        break;
                    // COD_TYPE_CD is a single position (796). It starts empty, which matches the
                    // case where COD_AM stays at its "0" preset. A caller that sets a
                    // cash-on-delivery amount also has to set this name.
                    case 107: // 796 - 796. Cash On Delivery type  B=Cash, S= Cheque) If field 89 > 0 Then B or S, If NL then spaces.
                        field = new EDI_Field()
                        {
                            FieldComment = "Cash On Delivery type  B=Cash, S= Cheque) If field 89 > 0 Then B or S, If NL then spaces.",
                            FieldRequirement = FieldRequirement.C,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "COD_TYPE_CD",
                            Length = 1,
                            Start = 796,
                            Stop = 796,
                            FieldNumber = (108),
                            FieldValue = ""
                        };
                        break;
                    // BUL_ID_SPEC takes 5 positions (797 to 801). It is the first of the reserved
                    // fields with field numbers 109 to 112.
                    case 108: // 797 - 801. 109/112	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "109/112\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "BUL_ID_SPEC",
                            Length = 5,
                            Start = 797,
                            Stop = 801,
                            FieldNumber = (109),
                            FieldValue = ""
                        };
                        break;
                    // FINANCE_TX_1 takes 30 positions (802 to 831). It is the first of three
                    // 30-position text fields.
                    case 109: // 802 - 831. 109/112	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "109/112\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "FINANCE_TX_1",
                            Length = 30,
                            Start = 802,
                            Stop = 831,
                            FieldNumber = (110),
                            FieldValue = ""
                        };
                        break;
                    // FINANCE_TX_2 covers positions 832 to 861. Its flags match FINANCE_TX_1.
                    case 110: //832 - 861. 109/112	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "109/112\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "FINANCE_TX_2",
                            Length = 30,
                            Start = 832,
                            Stop = 861,
                            FieldNumber = (111),
                            FieldValue = ""
                        };
                        break;
                    // FINANCE_TX_3 covers positions 862 to 891. It ends the reserved run at field
                    // number 112.
                    case 111: //862 - 891. 109/112	Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "109/112\tFill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "FINANCE_TX_3",
                            Length = 30,
                            Start = 862,
                            Stop = 891,
                            FieldNumber = (112),
                            FieldValue = ""
                        };
                        break;
                    // CONTROLED_IN is a single position (892). It has requirement M and is preset
                    // to "N".
                    case 112: // 892 - 892. Customs controlled indicator,  Customs controlled? Y or N
                        field = new EDI_Field()
                        {
                            FieldComment = "Customs controlled indicator,  Customs controlled? Y or N",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CONTROLED_IN",
                            Length = 1,
                            Start = 892,
                            Stop = 892,
                            FieldNumber = (113),
                            FieldValue = "N"
                        };
                        break;
                    // EX_WHOUSE_IN is a single position (893). Its preset "N" matches the default
                    // named in its description.
                    case 113: // 893 - 893. Identifies if the goods are ex - warehouse 'Y' or 'N'  default is 'N'
                        field = new EDI_Field()
                        {
                            FieldComment = "Identifies if the goods are ex - warehouse 'Y' or 'N'  default is 'N'",
                            FieldRequirement = FieldRequirement.M,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "EX_WHOUSE_IN",
                            Length = 1,
                            Start = 893,
                            Stop = 893,
                            FieldNumber = (114),
                            FieldValue = "N"
                        };
                        break;
                    // The name of this 8-position field (894 to 901) uses hyphens, including a
                    // double one, unlike the underscores in the other names. Because the
                    // comparison is exact, any update or lookup must pass exactly
                    // "CON--OC-TGRS-WT2".
                    case 114: // 894 - 901. Fill with spaces, PELVAVIO internal or future use
                        field = new EDI_Field()
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = false,
                            PELVAVIOFieldName = "CON--OC-TGRS-WT2",
                            Length = 8,
                            Start = 894,
                            Stop = 901,
                            FieldNumber = (115),
                            FieldValue = ""
                        };
                        break;
                    // FILLER_49 is the last field and takes 49 positions (902 to 950). It has
                    // Validated set to true and is empty by default. Its Stop of 950 makes it the
                    // last position of the record.
                    case 115: // 902 - 950. fill spaces
                        field = new EDI_Field()
                        {
                            FieldComment = "fill spaces",
                            FieldRequirement = FieldRequirement.O,
                            FillZero = false,
                            LineNumberType = LineNumberType.Record01,
                            IsImpliedDecimal = false,
                            PadType = Padding.Right,
                            Validated = true,
                            PELVAVIOFieldName = "FILLER_49",
                            Length = 49,
                            Start = 902,
                            Stop = 950,
                            FieldNumber = (116),
                            FieldValue = ""
                        };
                        break;
                }
                // Runs after every case, so each freshly built field is appended in order. List
                // index i then matches FieldNumber i + 1 and ascending Start.
                ConsignmentDetailsList.Add(field);
            }
        }

    }
}
