/*
 * Builds the fixed-width layout of one 650-column type-04 article line as an ordered list of 73
 * field descriptors. Each descriptor carries its field name, inclusive start and stop columns,
 * width, padding and zero-fill settings, and a default value. The constructor fills the list in
 * field-number order, so list index ix always holds FieldNumber ix + 1. Callers then write values
 * with UpdateByFieldName and read them back with LookUpByFieldName. Both methods search the same
 * list by exact field name, and both see any list assigned through RecordList, because the
 * property and the methods share one backing field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// The attribute marks instance fields for runtime serialization. Formatters that honour it
    /// also need each EDI_Field held in the list to be serializable, so a non-serializable element
    /// type would make serializing a Record_04 fail at run time.
    /// </summary>
    [Serializable]
    public class Record_04 

    {



        /// <summary>
        /// Hands out the backing list itself, not a copy. Adding, removing or reordering entries
        /// through it changes what UpdateByFieldName and LookUpByFieldName search, because both
        /// read the same field. Assigning a different list replaces the 73-entry layout built by
        /// the constructor entirely.
        /// </summary>
        public List<EDI_Field> RecordList
        {
            get { return _Record_04; }
            // There is no null or content check here. Whatever list is assigned becomes the
            // layout, including null: after that, UpdateByFieldName throws a
            // NullReferenceException and LookUpByFieldName returns false with an empty value.
            set { _Record_04 = value; }
        }

        /// <summary>
        /// The initializer runs before the constructor body, so the list already exists and is
        /// empty when the loop below starts adding entries through RecordList.
        /// </summary>
        private List<EDI_Field> _Record_04 = new List<EDI_Field>();


        /// <summary>
        /// Takes no arguments, so every new instance starts from the same 73 defaults and the
        /// caller fills values afterwards by field name. All positions below are literal numbers,
        /// so nothing derives Start or Stop from the previous entry. Widening one field means
        /// editing Start and Stop on every later entry by hand, or two entries will claim the same
        /// columns.
        /// </summary>
        public Record_04()
        {


            // The object created here is never added to the list. Each case below assigns a fresh
            // EDI_Field to this variable before adding it, so every list entry is a separate
            // object and a later change to one entry's value leaves the others untouched.
            EDI_Field _WKEDIField = new EDI_Field();
            // ix runs from 0 to 72, and the switch has a case for each of those 73 values, so each
            // pass adds exactly one entry. The list therefore ends with 73 entries in FieldNumber
            // order: ix 0 becomes FieldNumber 1 and ix 72 becomes FieldNumber 73. Adding a field
            // needs both a new case 73 and a bound of 74; with only one of them the new field is
            // never built.
            for (int ix = 0; ix < 73; ix++)
            {
                // A value of ix with no matching case would fall through the switch without adding
                // anything and would shift the index-to-FieldNumber relation for every later
                // entry. With the bound at 73 and cases 0 to 72 present, that does not occur.
                switch (ix)
                {
                    // Columns 1-8. Start and Stop are inclusive, 1-based column positions, so Stop
                    // − Start + 1 gives the width: 8 − 1 + 1 = 8, matching Length. That relation
                    // is the one to check on each entry when editing a range. The field comment
                    // marks this space as reserved, and the default is empty.
                    case 0:
                         _WKEDIField = new EDI_Field { 
                                           FieldComment = "Fill with spaces, PELVAVIO internal or future use"
                                             ,FieldRequirement= FieldRequirement.O
                                             ,FillZero = false
                                             ,LineNumberType = LineNumberType.Record04
                                             ,IsImpliedDecimal = false
                                             ,PadType = Padding.Right
                                             ,Validated = false
                                             ,PELVAVIOFieldName = "TO_USER"                                             
                                             ,Length= 8                                             
                                             ,Start = 1
                                             ,Stop  = 8
                                             ,FieldNumber = 1
                                             ,FieldValue = ""

                                         };
                        // Added first, so this entry sits at index 0 and covers the leftmost
                        // columns of the line. Its name TO_USER is the key callers pass to
                        // UpdateByFieldName and LookUpByFieldName to reach it.
                        this.RecordList.Add(_WKEDIField);
                        break;





                    // Columns 9-28: 28 − 9 + 1 = 20, matching Length 20. The entry has PadType
                    // Right and no zero fill, like the other free-text entries in this record. The
                    // default is empty, so the columns stay blank unless a value is set under the
                    // name TRANSMISSION.
                    case 1:
                        _WKEDIField = new EDI_Field
                        {
                            FieldComment = "Unique ID to identify the sending External Data Source aka Trading Partner ID. Please Ask your PELVAVIO contact or you have to use this, and what ID you have to use."
                                             , FieldRequirement = FieldRequirement.O
                                             , FillZero = false
                                             , LineNumberType = LineNumberType.Record04
                                             , IsImpliedDecimal = false
                                             , PadType = Padding.Right
                                             , Validated = false
                                             , PELVAVIOFieldName = "TRANSMISSION"
                                             , Length = 20
                                             , Start = 9
                                             , Stop = 28
                                             , FieldNumber = 2
                                             , FieldValue = ""

                        };
                        // Index 1 in the list. Lookups by name do not depend on this position, but
                        // code that reads RecordList by index does.
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 29-37: 37 − 29 + 1 = 9. This is the first entry built with both
                    // FillZero and PadType Left, the combination the record uses for its numeric
                    // fields. The field comment asks for leading zeroes, so an account number
                    // 12345 is expected to fill the nine columns as 000012345.
                    case 2:
                        _WKEDIField = new EDI_Field
                        {
                            FieldComment = "Sender PELVAVIO account number, please use leading zeroes"
                                             , FieldRequirement = FieldRequirement.O
                                             , FillZero = true
                                             , LineNumberType = LineNumberType.Record04
                                             , IsImpliedDecimal = false
                                             , PadType = Padding.Left
                                             , Validated = false
                                             , PELVAVIOFieldName = "SENDER_ACC"
                                             , Length = 9
                                             , Start = 29
                                             , Stop = 37
                                             , FieldNumber = 3
                                             , FieldValue = ""

                        };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 38-52, width 15. This is the only entry in the record that sets
                    // NoteNumber. Per its field comment, only the first nine columns of the field
                    // carry the zero-padded number, which is columns 38 to 46. The remaining six
                    // columns, 47 to 52, stay as spaces, which is why this field uses PadType
                    // Right without zero fill.
                    case 3:
                        _WKEDIField = new EDI_Field
                        {
                            FieldComment = "PELVAVIO Consignment Note Number, fill only first nine positions "
                                            +" Use leading zeroes, after from position 10 fill with spaces, please see example"
                                             , FieldRequirement = FieldRequirement.O
                                             , FillZero = false
                                             , LineNumberType = LineNumberType.Record04
                                             , IsImpliedDecimal = false
                                             , PadType = Padding.Right
                                             , Validated = false
                                             , PELVAVIOFieldName = "CON_ID"
                                             , Length = 15
                                             , Start = 38
                                             , Stop = 52
                                             , FieldNumber = 4
                                             , FieldValue = ""
                                             , NoteNumber = true

                        };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 53-55, width 3. The default "001" already fills all three columns.
                    // The field comment ties this value to the package number on the 02 record, so
                    // a line describing the second package is set with
                    // UpdateByFieldName("PACK_ID", "002").
                    case 4:
                        _WKEDIField = new EDI_Field
                        {
                            FieldComment = "Package Identifier: First package has identifier 001, second 002, third 003...,  This repeats in linetype 04 and 05 for the article information. This is the package ID related to 02 record field 5"
                                             , FieldRequirement = FieldRequirement.O
                                             , FillZero = true
                                             , LineNumberType = LineNumberType.Record04
                                             , IsImpliedDecimal = false
                                             , PadType = Padding.Left
                                             , Validated = false
                                             , PELVAVIOFieldName = "PACK_ID"
                                             , Length = 3
                                             , Start = 53
                                             , Stop = 55
                                             , FieldNumber = 5
                                             , FieldValue = "001"

                        };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 56-59: 59 − 56 + 1 = 4. FillZero and PadType Left are set, and the
                    // stored default is the one-character string "1". Together with PACK_ID, this
                    // value identifies which article line of which package the record describes.
                    // The field comment says it matches the article numbering used on the 05
                    // record.
                    case 5:
                        _WKEDIField = new EDI_Field
                        {
                            FieldComment = "Article Identifier: article sequence number for this package identifier, used to match article content " +
                                             " records to article description records format 9999,  this is an incremental numeric sequence number, article line 1 = 0001, second article line = 0002 etc.. This is the package ID related to 05 record field 6"
                                             , FieldRequirement = FieldRequirement.O
                                             , FillZero = true
                                             , LineNumberType = LineNumberType.Record04
                                             , IsImpliedDecimal = false
                                             , PadType = Padding.Left
                                             , Validated = false
                                             , PELVAVIOFieldName = "ART_ID"
                                             , Length = 4
                                             , Start = 56
                                             , Stop = 59
                                             , FieldNumber = 6
                                             , FieldValue = "1"

                        };
                        // Index 5. PACK_ID and ART_ID sit at adjacent indexes 4 and 5, and
                        // adjacent columns 53-55 and 56-59, so the two identifiers form one
                        // continuous seven-column block.
                        this.RecordList.Add(_WKEDIField);
                        break;





                    // Columns 60-62, width 3, empty by default. This is one of only two entries
                    // built with Validated set to true. The other is the trailing 53-column entry
                    // that ends the record.
                    case 6:
                        _WKEDIField = new EDI_Field
                        {
                            FieldComment = "Fill with spaces, PELVAVIO internal or future use"
                                             , FieldRequirement = FieldRequirement.O
                                             , FillZero = false
                                             , LineNumberType = LineNumberType.Record04
                                             , IsImpliedDecimal = false
                                             , PadType = Padding.Right
                                             , Validated = true
                                             , PELVAVIOFieldName = "ART_LINE_ID"
                                             , Length = 3
                                             , Start = 60
                                             , Stop = 62
                                             , FieldNumber = 7
                                             , FieldValue = ""

                        };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 63-64, width 2. The default "04" fills both columns exactly, so the
                    // padding settings make no difference for it. It agrees with the
                    // LineNumberType.Record04 tag that all 73 entries carry. Changing REC_ID
                    // through UpdateByFieldName overwrites this default for that instance only.
                    case 7:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Record ID like this is record type 04"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "REC_ID"
                                                 , Length = 2
                                               , Start = 63
                                                 , Stop = 64
                                                 , FieldNumber = 8
                                                 , FieldValue ="04"

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 65-94: 94 − 65 + 1 = 30, the widest entry so far. The tariff code is
                    // held as text with no zero fill, so any leading zeroes a code needs must be
                    // part of the value the caller supplies.
                    case 8:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The BTN (Brussels Tariff Number or Harmonized)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TF_ID"
                                                 , Length = 30
                                                 , Start = 65
                                                 , Stop = 94
                                                 , FieldNumber = 9
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 95-97, width 3, so quantities up to 999 fit, matching the maximum
                    // given in the field comment. The default "001" already has the full width and
                    // matches the static value the comment asks for in the EU case.
                    case 9:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The total number of articles of this type in this box. (max 999) Mandatory for non-EU, for EU static 001 "
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Left
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ITEM_QT"
                                                 , Length = 3
                                                 , Start = 95
                                                 , Stop = 97
                                                 , FieldNumber = 10
                                                 , FieldValue = "001"

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 98-105: 105 − 98 + 1 = 8. This is the first of three entries with
                    // IsImpliedDecimal set. Per the field comment, 00000001 stands for 0.001 kg,
                    // so the value counts thousandths of a kilogram: a net weight of 2.5 kg is
                    // 2500, which takes the eight columns as 00002500.
                    case 10:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The total net weight of this article group.  This is the combined (total)  weight for X articles where X is the value in field "+
                                            "10 Mandatory for non-EU, for EU use static 00000001 = 0.001 Kg"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = true
                                                 , PadType = Padding.Left
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "NET_WT"
                                                 , Length = 8
                                                 , Start = 98
                                                 , Stop = 105
                                                 , FieldNumber = 11
                                                 , FieldValue = ""

                            };
                        // Index 10. The net weight is for the whole group of ITEM_QT articles, not
                        // one piece: 3 articles of 0.2 kg each give 0.6 kg, written as 600 on the
                        // same thousandths scale.
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 106-113, width 8, on the same implied-decimal scale as NET_WT.
                    // Nothing in this class copies one weight into the other, so a caller that
                    // needs both filled sets each name separately.
                    case 11:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Gross weight: The same Weight data as in field 11 00000001 = 0.001 Kg ***The sum of the weights of " +
                                               " all the articles should be the same as the total weight of the shipment*"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = true
                                                 , PadType = Padding.Left
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "GROSS_WT"
                                                 , Length = 8
                                                 , Start = 106
                                                 , Stop = 113
                                                 , FieldNumber = 12
                                                 , FieldValue = ""

                            };

                        // Index 11. The field comment expects the gross weights of all article
                        // lines to add up to the shipment total. This class holds one line only,
                        // so it cannot check that sum; any such total has to be kept by the code
                        // that builds all the lines.
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 114-126: 126 − 114 + 1 = 13, with an implied decimal of two places
                    // per the field comment, where 0000000000100 is 1,00. A group of 3 pieces at
                    // 4.50 each totals 13.50, which is written as 1350, or 0000000001350 at full
                    // width. The default here is "0".
                    case 12:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The monetary value of the article group specified on this line. (value per "+
                                               "article multiplied by the number of pieces given in field 10) Mandatory if NON-EU "+
                                               "or Customs controlled.    0000000000100 = 1,00 (Eur?)"+
                                               " ***The sum of the values all the articles should be the same as the total value of the shipment*1"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = true
                                                 , PadType = Padding.Left
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ART_AM"
                                                 , Length = 13
                                                 , Start = 114
                                                 , Stop = 126
                                                 , FieldNumber = 13
                                                 , FieldValue = "0"

                            };
                        // Index 12. This is the last of the three implied-decimal entries; every
                        // later entry has IsImpliedDecimal off, including the later 13-column
                        // entries.
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 127-129, width 3. The default "EUR" is the only currency default in
                    // the record. The currency entries that follow, starting with CUY_ID_CUST at
                    // 130-132, all start empty.
                    case 13:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The currency denomination of the monetary value of these  articles. "+
                                                "Mandatory if NON-EU or Customs controlled. eg...EUR for Euro, USD for US Dollar"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUY_ID_AM"
                                                 , Length = 3
                                                 , Start = 127
                                                 , Stop = 129
                                                 , FieldNumber = 14
                                                 , FieldValue = "EUR"

                            };
                        // Index 13. Changing the currency here does not touch CUY_ID_CUST, so a
                        // caller who changes one and needs both filled changes both.
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 130-132, width 3, empty by default. Its field comment describes the
                    // same currency as CUY_ID_AM, but nothing copies that value across. A caller
                    // that needs both filled makes two UpdateByFieldName calls.
                    case 14:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The same currency denomination of the monetary value of an article as in field 14"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUY_ID_CUST"
                                                 , Length = 3
                                                 , Start = 130
                                                 , Stop = 132
                                                 , FieldNumber = 15
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 133-152: 152 − 133 + 1 = 20. This is free text such as BOX or PALLET
                    // per the field comment. A three-letter value like BOX leaves the other 17
                    // columns to padding.
                    case 15:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Package description (BOX, PALLET, CNT)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PACK_DS"
                                                 , Length = 20
                                                 , Start = 133
                                                 , Stop = 152
                                                 , FieldNumber = 16
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 153-155, width 3, for the country of origin. As with the currency
                    // pair, the following ORIG_CUST_CO entry holds the same value per its field
                    // comment and is filled independently.
                    case 16:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The country of origin of these articles, mandatory if NON-EU or custums controlled"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ORIG_COU_ID"
                                                 , Length = 3
                                                 , Start = 153
                                                 , Stop = 155
                                                 , FieldNumber = 17
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 156-158, width 3, empty by default. It is set only if the caller
                    // passes ORIG_CUST_CO explicitly.
                    case 17:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "The same country of origin of an article as in field 17, mandatory if NON-EU or custums controlled"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ORIG_CUST_CO"
                                                 , Length = 3
                                                 , Start = 156
                                                 , Stop = 158
                                                 , FieldNumber = 18
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 159-188: 188 − 159 + 1 = 30, empty by default. Its field comment
                    // marks this space as reserved.
                    case 18:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "HAZ_DS"
                                                 , Length = 30
                                                 , Start = 159
                                                 , Stop = 188
                                                 , FieldNumber = 19
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 189-198, width 10. The licence number is held as text without zero
                    // fill, so it is stored exactly as supplied.
                    case 19:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Number of Export License"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "LIC_ID"
                                                 , Length = 10
                                                 , Start = 189
                                                 , Stop = 198
                                                 , FieldNumber = 20
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 199-228, width 30. This opens the customs document group, which runs
                    // to column 283: a city, a description, four two-column date parts, a document
                    // number and a document type.
                    case 20:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Article Customs document  Tdoc/MRN city name"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_CITY"
                                                 , Length = 30
                                                 , Start = 199
                                                 , Stop = 228
                                                 , FieldNumber = 21
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 229-258, width 30, empty by default. The field comment marks the
                    // space as reserved.
                    case 21:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_DS"
                                                 , Length = 30
                                                 , Start = 229
                                                 , Stop = 258
                                                 , FieldNumber = 22
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;





                    // Columns 259-260. The customs document date is split into four two-column
                    // parts: century, year, month and day, each with zero fill.
                    case 22:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Customs document date (century)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_DT_C"
                                                 , Length = 2
                                                 , Start = 259
                                                 , Stop = 260
                                                 , FieldNumber = 23
                                                 , FieldValue = ""

                            };
                        // Index 22. The four customs-date parts are separate entries with separate
                        // names, so a full date takes four UpdateByFieldName calls: CUSTDOC_DT_C,
                        // CUSTDOC_DT_Y, CUSTDOC_DT_M and CUSTDOC_DT_D.
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 261-262, the year within the century held in the previous entry. It
                    // sets FillZero with PadType Right, the same as the century part.
                    case 23:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (year)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_DT_Y"
                                                 , Length = 2
                                                 , Start = 261
                                                 , Stop = 262
                                                 , FieldNumber = 24
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 263-264, the month part. Month and day are the two date parts in
                    // this group that use PadType Left. A month of 3 needs a leading zero, 03, to
                    // fill both columns.
                    case 24:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (month)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Left
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_DT_M"
                                                 , Length = 2
                                                 , Start = 263
                                                 , Stop = 264
                                                 , FieldNumber = 25
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 265-266, the day and the last of the four parts. Together the four
                    // parts take columns 259 to 266, eight columns in all, each two wide.
                    case 25:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (day)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = true
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Left
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_DT_D"
                                                 , Length = 2
                                                 , Start = 265
                                                 , Stop = 266
                                                 , FieldNumber = 26
                                                 , FieldValue = ""

                            };

                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 267-279: 279 − 267 + 1 = 13. The document number is held as text
                    // without zero fill.
                    case 26:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Article Tdoc/MRN Customs document number"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_NR"
                                                 , Length = 13
                                                 , Start = 267
                                                 , Stop = 279
                                                 , FieldNumber = 27
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 280-283, width 4. This is the document type and the last entry of
                    // the customs document group.
                    case 27:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Article Tdoc/MRN Customs document type  "
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUSTDOC_TYPE"
                                                 , Length = 4
                                                 , Start = 280
                                                 , Stop = 283
                                                 , FieldNumber = 28
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 284-292: 292 − 284 + 1 = 9. It is empty by default and shares its
                    // field comment word for word with the next entry.
                    case 28:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "29 / 30    Fill with spaces, PELVAVIO internal or future use	10	284	293	S"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EURODOC_NR"
                                                 , Length = 9
                                                 , Start = 284
                                                 , Stop = 292
                                                 , FieldNumber = 29
                                                 , FieldValue = ""

                            };

                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Column 293 only. Start equals Stop, so the width is 1 and the entry holds a
                    // single character.
                    case 29:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "29 / 30    Fill with spaces, PELVAVIO internal or future use	10	284	293	S"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_CD"
                                                 , Length = 1
                                                 , Start = 293
                                                 , Stop = 293
                                                 , FieldNumber = 30
                                                 , FieldValue = ""

                            };

                        this.RecordList.Add(_WKEDIField);
                        break;





                    // Columns 294-323, width 30. This opens the export declaration group, which
                    // runs to column 348: a city, four date parts, a number and a type, the same
                    // shape as the customs document group.
                    case 30:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Export declaration city name"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_CITY"
                                                 , Length = 30
                                                 , Start = 294
                                                 , Stop = 323
                                                 , FieldNumber = 31
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 324-325, the century part of the export declaration date. Unlike the
                    // customs document date parts, none of the four export date parts set
                    // FillZero, and all four use PadType Right.
                    case 31:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Export declaration document date (century)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_DT_CC"
                                                 , Length = 2
                                                 , Start = 324
                                                 , Stop = 325
                                                 , FieldNumber = 32
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 326-327, the year part. Each date part has its own name, so setting
                    // a full export date takes four UpdateByFieldName calls.
                    case 32:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (year)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_DT_YY"
                                                 , Length = 2
                                                 , Start = 326
                                                 , Stop = 327
                                                 , FieldNumber = 33
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 328-329, the month part, width 2. FillZero is off and PadType is
                    // Right, the same as the other export date parts.
                    case 33:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (month)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_DT_MM"
                                                 , Length = 2
                                                 , Start = 328
                                                 , Stop = 329
                                                 , FieldNumber = 34
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 330-331, the day part. Columns 324 through 331 give the four export
                    // date parts eight columns, the same layout as the customs date at 259-266.
                    case 34:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (day)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_DT_DD"
                                                 , Length = 2
                                                 , Start = 330
                                                 , Stop = 331
                                                 , FieldNumber = 35
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 332-344: 344 − 332 + 1 = 13, the same width as the customs document
                    // number.
                    case 35:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Export declaration number"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_NR"
                                                 , Length = 13
                                                 , Start = 332
                                                 , Stop = 344
                                                 , FieldNumber = 36
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 345-348, width 4. This is the export declaration type and closes the
                    // group.
                    case 36:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Export declaration type "
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "EXPDOC_TYPE"
                                                 , Length = 4
                                                 , Start = 345
                                                 , Stop = 348
                                                 , FieldNumber = 37
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 349-361, width 13. From here through FieldNumber 55, every entry
                    // shares one field comment marking it as reserved. All of them start empty,
                    // with FillZero and IsImpliedDecimal off.
                    case 37:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "INS_AM"
                                                 , Length = 13
                                                 , Start = 349
                                                 , Stop = 361
                                                 , FieldNumber = 38
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 362-364, width 3, empty by default.
                    case 38:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUY_ID_INS"
                                                 , Length = 3
                                                 , Start = 362
                                                 , Stop = 364
                                                 , FieldNumber = 39
                                                 , FieldValue =""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 365-377: 377 − 365 + 1 = 13, empty by default.
                    case 39:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "INVOICE_AM"
                                                 , Length = 13
                                                 , Start = 365
                                                 , Stop = 377
                                                 , FieldNumber = 40
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 378-380, width 3, empty by default.
                    case 40:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUY_ID_INVOC"
                                                 , Length = 3
                                                 , Start = 378
                                                 , Stop = 380
                                                 , FieldNumber = 41
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;

                    // Columns 381-382. This and the next three ISSUE_DT entries split one date
                    // into century, year, month and day, two columns each, ending at column 388.
                    case 41:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ISSUE_DT_CC"
                                                 , Length = 2
                                                 , Start = 381
                                                 , Stop = 382
                                                 , FieldNumber = 42
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 383-384, the year part of the ISSUE_DT date.
                    case 42:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ISSUE_DT_YY"
                                                 , Length = 2
                                                 , Start = 383
                                                 , Stop = 384
                                                 , FieldNumber = 43
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 385-386, the month part.
                    case 43:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ISSUE_DT_MM"
                                                 , Length = 2
                                                 , Start = 385
                                                 , Stop = 386
                                                 , FieldNumber = 44
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 387-388, the day part and the last of the ISSUE_DT group.
                    case 44:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ISSUE_DT_DD"
                                                 , Length = 2
                                                 , Start = 387
                                                 , Stop = 388
                                                 , FieldNumber = 45
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;

                    // Columns 389-398: 398 − 389 + 1 = 10, empty by default.
                    case 45:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "MARKS_TX"
                                                 , Length = 10
                                                 , Start = 389
                                                 , Stop = 398
                                                 , FieldNumber = 46
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 399-428, width 30. This starts the PREVDOC group: a city, date
                    // parts, a number and a type.
                    case 46:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_CITY"
                                                 , Length = 30
                                                 , Start = 399
                                                 , Stop = 428
                                                 , FieldNumber = 47
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 429-430, the century part of the PREVDOC date, with FillZero off
                    // like the rest of the reserved group.
                    case 47:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_DT_C"
                                                 , Length = 2
                                                 , Start = 429
                                                 , Stop = 430
                                                 , FieldNumber = 48
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    case 48:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_DT_Y"
                                                 , Length = 2
                                                 , Start = 431
                                                 , Stop = 432
                                                 , FieldNumber = 49
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    case 49:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_DT_M"
                                                 , Length = 2
                                                 , Start = 432
                                                 , Stop = 433
                                                 , FieldNumber = 50
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;




                    case 50:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_DT_D"
                                                 , Length = 2
                                                 , Start = 434
                                                 , Stop = 435
                                                 , FieldNumber = 51
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 436-448: 448 − 436 + 1 = 13, the PREVDOC number.
                    case 51:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_NR"
                                                 , Length = 13
                                                 , Start = 436
                                                 , Stop = 448
                                                 , FieldNumber = 52
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 449-452, width 4. This is the PREVDOC type and closes that group.
                    case 52:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "PREVDOC_TYPE"
                                                 , Length = 4
                                                 , Start = 449
                                                 , Stop = 452
                                                 , FieldNumber = 53
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 453-465: 465 − 453 + 1 = 13, empty by default.
                    case 53:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "SAMPLE_AM"
                                                 , Length = 13
                                                 , Start = 453
                                                 , Stop = 465
                                                 , FieldNumber = 54
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;

                    case 54:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "38/55	Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUY_ID_SAMPL"
                                                 , Length = 3
                                                 , Start = 466
                                                 , Stop = 469
                                                 , FieldNumber = 55
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Column 470, a single-character indicator that starts empty. None of the
                    // one-character indicator entries in this record have a default flag value.
                    case 55:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Self clearance indicator"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "SELFCL_IN"
                                                 , Length = 1
                                                 , Start = 470
                                                 , Stop = 470
                                                 , FieldNumber = 56
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Column 471, one character. The entries from here to FieldNumber 61 share a
                    // field comment marking them as reserved.
                    case 56:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = " 57 / 61    Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "SEP_IN"
                                                 , Length = 1
                                                 , Start = 471
                                                 , Stop = 471
                                                 , FieldNumber = 57
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;

                    // Column 472, one character, empty by default.
                    case 57:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = " 57 / 61    Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "SIMPL_IN"
                                                 , Length = 1
                                                 , Start = 472
                                                 , Stop = 472
                                                 , FieldNumber = 58
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;

                    // Columns 473-485: 485 − 473 + 1 = 13, empty by default. IsImpliedDecimal is
                    // off even though the width matches the amount fields.
                    case 58:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = " 57 / 61    Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "STATS_AM"
                                                 , Length = 13
                                                 , Start = 473
                                                 , Stop = 485
                                                 , FieldNumber = 59
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 486-488, width 3, empty by default.
                    case 59:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = " 57 / 61    Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CUY_ID_STATS"
                                                 , Length = 3
                                                 , Start = 486
                                                 , Stop = 488
                                                 , FieldNumber = 60
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Column 489, one character, the last entry of the reserved group that began
                    // at column 471.
                    case 60:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = " 57 / 61    Fill with spaces, PELVAVIO internal or future use"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "STATS_SAMP"
                                                 , Length = 1
                                                 , Start = 489
                                                 , Stop = 489
                                                 , FieldNumber = 61
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 490-519, width 30. This opens the transshipment document group: a
                    // city, four date parts and a type, running to column 531. Unlike the customs
                    // and export groups, it has no number entry.
                    case 61:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Consignment Article Transshipment document city name " 
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TDOC_CITY_NM"
                                                 , Length = 30
                                                 , Start = 490
                                                 , Stop = 519
                                                 , FieldNumber = 62
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 520-521, the century part. Like the export date parts, the four
                    // transshipment date parts have FillZero off and PadType Right.
                    case 62:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Consignment Article Transshipment document date (century)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TDOC_DT_CC"
                                                 , Length = 2
                                                 , Start = 520
                                                 , Stop = 521
                                                 , FieldNumber = 63
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 522-523, the year part.
                    case 63:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (year)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TDOC_DT_YY"
                                                 , Length = 2
                                                 , Start = 522
                                                 , Stop = 523
                                                 , FieldNumber = 64
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 524-525, the month part.
                    case 64:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (month)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TDOC_DT_MM"
                                                 , Length = 2
                                                 , Start = 524
                                                 , Stop = 525
                                                 , FieldNumber = 65
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 526-527, the day part. The four parts cover columns 520 to 527.
                    case 65:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Ditto (day)"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TDOC_DT_DD"
                                                 , Length = 2
                                                 , Start = 526
                                                 , Stop = 527
                                                 , FieldNumber = 66
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;



                    // Columns 528-531, width 4. This is the transshipment document type and closes
                    // the group.
                    case 66:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Consignment Article Transshipment document type "
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TDOC_TYPE"
                                                 , Length = 4
                                                 , Start = 528
                                                 , Stop = 531
                                                 , FieldNumber = 67
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 532-533, width 2, empty by default.
                    case 67:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Transaction Type "
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "TRANS_TYPE"
                                                 , Length = 2
                                                 , Start = 532
                                                 , Stop = 533
                                                 , FieldNumber = 68
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 534-537, 4 wide. Per the field comment, the allowed
                    // codes are A, ATR, ECO, EUR1, EUR2, EUR3, INV and N, and the longest of these
                    // is four characters.
                    case 68:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Certificate of Origin Code has values A, ATR, ECO, EUR1, EUR2, EUR3 and INV and N"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CERT_ORIG_CD"
                                                 , Length = 4
                                                 , Start = 534
                                                 , Stop = 537
                                                 , FieldNumber = 69
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 538-547: 547 − 538 + 1 = 10, empty by default.
                    case 69:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Certificate of Origin number "
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "CERT_ORIG_NM"
                                                 , Length = 10
                                                  , Start = 538
                                                  , Stop = 547
                                                  , FieldNumber = 70
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;
                    // Columns 548-572: 572 − 548 + 1 = 25. This entry and the two after it share
                    // the name ART-ERN-NR. A call to UpdateByFieldName with that name writes the
                    // same value into all three, and LookUpByFieldName returns the value of this
                    // one, the first in list order.
                    case 70:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "EMRN Number"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ART-ERN-NR"
                                                 , Length = 25
                                                 , Start = 548
                                                 , Stop = 572
                                                 , FieldNumber = 71
                                                 , FieldValue = ""
                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                    // Columns 573-597, width 25. Because it shares its name with the entries
                    // before and after it, giving it a value different from FieldNumber 71 means
                    // going through RecordList by position, at index 71.
                    case 71:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "EMRN Number"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = false
                                                 , PELVAVIOFieldName = "ART-ERN-NR"
                                                 , Length = 25
                                                  , Start = 573
                                                  , Stop = 597
                                                  , FieldNumber = 72
                                                 , FieldValue = ""


                            };
                        this.RecordList.Add(_WKEDIField);
                        break;

                    // Columns 598-650: 650 − 598 + 1 = 53. This is the last entry, so the record
                    // ends at column 650, and it sits at index 72. It is the second entry with
                    // Validated set, the first being ART_LINE_ID.
                    case 72:
                        _WKEDIField = new EDI_Field
                            {
                                FieldComment = "Filler_53"
                                                 , FieldRequirement = FieldRequirement.O
                                                 , FillZero = false
                                                 , LineNumberType = LineNumberType.Record04
                                                 , IsImpliedDecimal = false
                                                 , PadType = Padding.Right
                                                 , Validated = true
                                                 , PELVAVIOFieldName = "ART-ERN-NR"
                                                 , Length = 53
                                                 , Start = 598
                                                 , Stop = 650
                                                 , FieldNumber = 73
                                                 , FieldValue = ""

                            };
                        this.RecordList.Add(_WKEDIField);
                        break;


                }
            }

        }












        /// <summary>
        /// The attribute makes the debugger step over this method instead of into it, including the
        /// lambda passed to ForEach.
        /// </summary>
        [DebuggerStepThrough]
        public void UpdateByFieldName(string EDIFieldName, string value)
        {


            // Assigns FieldValue on every entry. A matching entry gets value, and every other
            // entry gets its own current value back, so it is unchanged. The match is an exact,
            // case-sensitive string comparison, so "pack_id" updates nothing. An unknown name
            // changes nothing and reports nothing. A name shared by several entries updates all of
            // them. value is stored as given, null included, and no length check is made, so a
            // 5-character value in the 3-column PACK_ID is kept whole.
            _Record_04.ForEach(x => x.FieldValue = x.PELVAVIOFieldName == EDIFieldName ? value : x.FieldValue);



        }

        /// <summary>
        /// Returns true with the FieldValue of the first entry whose name matches exactly, or false
        /// with an empty string when nothing matches. It uses the same case-sensitive comparison as
        /// UpdateByFieldName, so any name that the update accepts is also found here.
        /// </summary>
        public bool LookUpByFieldName(string EDIFieldName, out string value)
        {
            try
            {
                // Where and Select keep list order, and ToList()[0] takes the first match, so with
                // duplicate names the lowest FieldNumber wins. When nothing matches, the empty
                // list's indexer throws ArgumentOutOfRangeException, which the catch turns into
                // the false result. A matching entry whose FieldValue is null yields true with
                // value null.
                value = _Record_04.Where(o => o.PELVAVIOFieldName == EDIFieldName).Select(o => o.FieldValue).ToList()[0];

                // Reached only after the indexer has found at least one matching entry.
                return true;


            }
            catch
            {
                // An out parameter must be assigned on every path, so the catch sets it. The catch
                // takes any exception, including the NullReferenceException raised when RecordList
                // has been set to null, so a missing name and a missing list both come back as
                // false with an empty string.
                value = "";
                return false;
            }
        }




    }
}
