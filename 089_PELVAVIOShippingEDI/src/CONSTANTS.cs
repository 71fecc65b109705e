/*
 * Holds the EDI version string, the ordered field names of each record type 00 to 06 as string
 * constants, and two strings in an encryption region. Each name constant is called
 * RECORDnn_FIELDk_NAME, with k counting from 1 without gaps, so the constant's name gives the
 * field's position. The class has no methods or state. Every member is a public const, so its
 * value is copied into each calling assembly at compile time, and a change takes effect there only
 * after that assembly is rebuilt.
 */
using System;

namespace PELVAVIO.Shipping.EDI
{
    /// <summary>
    /// Generic Class to hold all constants
    /// </summary>
    public static class CONSTANTS
    {
        /// <summary>
        /// Current Version of EDI
        /// </summary>
        public const string EDI_VERSION_NUMBER = "61201";

        //Record Field Names 00
        public const string RECORD00_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// The same eight positions (TO_USER through REC_ID) open every record group in this class,
        /// mostly with identical strings; the few groups that spell one differently are noted at
        /// that field.
        /// </summary>
        public const string RECORD00_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD00_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD00_FIELD4_NAME = "CON_ID";
        public const string RECORD00_FIELD5_NAME = "PACK_ID_C";
        public const string RECORD00_FIELD6_NAME = "ART_ID";
        public const string RECORD00_FIELD7_NAME = "ART_LINE_ID";
        public const string RECORD00_FIELD8_NAME = "REC_ID";
        /// <summary>
        /// Only the name of the field is held here; EDI_VERSION_NUMBER above is a separate
        /// constant, and nothing in this class ties the two together.
        /// </summary>
        public const string RECORD00_FIELD9_NAME = "EDI_VERS_NO";
        public const string RECORD00_FIELD10_NAME = "NFF_VERS_NO";
        public const string RECORD00_FIELD11_NAME = "MSG_VERS_NO";
        public const string RECORD00_FIELD12_NAME = "CONVERS_TYPE";
        public const string RECORD00_FIELD13_NAME = "MAP_ID";
        public const string RECORD00_FIELD14_NAME = "EDI_MSG_TYPE";
        /// <summary>
        /// The same string appears again as RECORD01_FIELD97_NAME, so the name alone does not say
        /// which record a BATCH_NO value belongs to.
        /// </summary>
        public const string RECORD00_FIELD15_NAME = "BATCH_NO";
        /// <summary>
        /// These are string values, not identifiers, so hyphens are legal; a lookup has to use the
        /// hyphenated text exactly.
        /// </summary>
        public const string RECORD00_FIELD16_NAME = "NO-CONS";
        public const string RECORD00_FIELD17_NAME = "ORIG_SYS";
        public const string RECORD00_FIELD18_NAME = "SYS_VERS";
        public const string RECORD00_FIELD19_NAME = "PATCH_NO";
        public const string RECORD00_FIELD20_NAME = "SYS_CODE";
        public const string RECORD00_FIELD21_NAME = "SECT_COM_ID";
        public const string RECORD00_FIELD22_NAME = "SECT_LHC_ID";
        public const string RECORD00_FIELD23_NAME = "SECT_SOR_NR";
        public const string RECORD00_FIELD24_NAME = "SECT_SEM_ID";
        public const string RECORD00_FIELD25_NAME = "SECT_BUL_DES";
        public const string RECORD00_FIELD26_NAME = "SECT_DEPT";
        /// <summary>
        /// Like NO-CONS at field 16, this name uses hyphens, while most Record00 names use
        /// underscores, so neither separator can be assumed when building or matching names.
        /// </summary>
        public const string RECORD00_FIELD27_NAME = "MT-MAWB-CD";
        /// <summary>
        /// Last of the 28 Record00 names; every group in this class ends with a name starting with
        /// FILLER.
        /// </summary>
        public const string RECORD00_FIELD28_NAME = "FILLER_33";

        //Record Field Names 01
        public const string RECORD01_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// Record01 is the longest group, with 116 names, and its first eight repeat Record00's
        /// strings exactly.
        /// </summary>
        public const string RECORD01_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD01_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD01_FIELD4_NAME = "CON_ID";
        public const string RECORD01_FIELD5_NAME = "PACK_ID_C";
        public const string RECORD01_FIELD6_NAME = "ART_ID";
        public const string RECORD01_FIELD7_NAME = "ART_LINE_ID";
        public const string RECORD01_FIELD8_NAME = "REC_ID";
        /// <summary>
        /// Field 9 is where each group's own names begin, after the eight shared leading ones.
        /// </summary>
        public const string RECORD01_FIELD9_NAME = "CON_COM_ID";
        public const string RECORD01_FIELD10_NAME = "OPSA_TGRS_WT";
        public const string RECORD01_FIELD11_NAME = "OA_TOT_VL";
        public const string RECORD01_FIELD12_NAME = "TOT_PIECE_QT";
        public const string RECORD01_FIELD13_NAME = "DIV_ID";
        public const string RECORD01_FIELD14_NAME = "PRD_ID_CONTR";
        /// <summary>
        /// INS_AM and CUY_ID_INS recur as Record04 fields 38 and 39, so the same name can sit at
        /// different positions in different records.
        /// </summary>
        public const string RECORD01_FIELD15_NAME = "INS_AM";
        public const string RECORD01_FIELD16_NAME = "CUY_ID_INS";
        public const string RECORD01_FIELD17_NAME = "CUY_ID_CUST";
        public const string RECORD01_FIELD18_NAME = "PACKING_DS";
        public const string RECORD01_FIELD19_NAME = "CLNT_REF_TX";
        /// <summary>
        /// Fields 20 to 25 are consecutive COLL_ names with two-letter suffixes (CC, YY, MM, DD,
        /// then HH, MM); COLL_DT_MM and COLL_TM_MM differ only in DT versus TM.
        /// </summary>
        public const string RECORD01_FIELD20_NAME = "COLL_DT_CC";
        public const string RECORD01_FIELD21_NAME = "COLL_DT_YY";
        public const string RECORD01_FIELD22_NAME = "COLL_DT_MM";
        public const string RECORD01_FIELD23_NAME = "COLL_DT_DD";
        public const string RECORD01_FIELD24_NAME = "COLL_TM_HH";
        public const string RECORD01_FIELD25_NAME = "COLL_TM_MM";
        public const string RECORD01_FIELD26_NAME = "VAL_OF_GOODS";
        public const string RECORD01_FIELD27_NAME = "CUY_ID_VAL_G";
        public const string RECORD01_FIELD28_NAME = "CUY_ID_CUST2";
        public const string RECORD01_FIELD29_NAME = "OC_TOT_VL";
        public const string RECORD01_FIELD30_NAME = "OPS_INSTR_TX";
        public const string RECORD01_FIELD31_NAME = "OC_TGRS_WT";
        /// <summary>
        /// OPTION_1 to OPTION_4 fill fields 32 to 35, so OPTION_n sits at field 31 + n; for example
        /// OPTION_3 is RECORD01_FIELD34_NAME.
        /// </summary>
        public const string RECORD01_FIELD32_NAME = "OPTION_1";
        public const string RECORD01_FIELD33_NAME = "OPTION_2";
        public const string RECORD01_FIELD34_NAME = "OPTION_3";
        public const string RECORD01_FIELD35_NAME = "OPTION_4";
        public const string RECORD01_FIELD36_NAME = "TOP_ID_OPS";
        public const string RECORD01_FIELD37_NAME = "CND_NOTE_SRC";
        public const string RECORD01_FIELD38_NAME = "SRC_VERS_CD";
        /// <summary>
        /// PSHIP_EDI_S1 to S5 are fields 39 to 43 and CUST_SERV1 to 5 follow at 44 to 48, so
        /// CUST_SERV2 is field 45.
        /// </summary>
        public const string RECORD01_FIELD39_NAME = "PSHIP_EDI_S1";
        public const string RECORD01_FIELD40_NAME = "PSHIP_EDI_S2";
        public const string RECORD01_FIELD41_NAME = "PSHIP_EDI_S3";
        public const string RECORD01_FIELD42_NAME = "PSHIP_EDI_S4";
        public const string RECORD01_FIELD43_NAME = "PSHIP_EDI_S5";
        public const string RECORD01_FIELD44_NAME = "CUST_SERV1";
        public const string RECORD01_FIELD45_NAME = "CUST_SERV2";
        public const string RECORD01_FIELD46_NAME = "CUST_SERV3";
        public const string RECORD01_FIELD47_NAME = "CUST_SERV4";
        public const string RECORD01_FIELD48_NAME = "CUST_SERV5";
        public const string RECORD01_FIELD49_NAME = "BUL_ID1";
        public const string RECORD01_FIELD50_NAME = "BUL_ID2";
        public const string RECORD01_FIELD51_NAME = "CMR";
        public const string RECORD01_FIELD52_NAME = "LABEL_IN";
        /// <summary>
        /// HAZ_IN has no numeric suffix while the next three are HAZ_IN2 to HAZ_IN4, so this run
        /// covers fields 53 to 56 and HAZ_INn is field 52 + n for n from 2.
        /// </summary>
        public const string RECORD01_FIELD53_NAME = "HAZ_IN";
        public const string RECORD01_FIELD54_NAME = "HAZ_IN2";
        public const string RECORD01_FIELD55_NAME = "HAZ_IN3";
        public const string RECORD01_FIELD56_NAME = "HAZ_IN4";
        public const string RECORD01_FIELD57_NAME = "COLL_SLVL_CD";
        public const string RECORD01_FIELD58_NAME = "CUST_TRADE";
        public const string RECORD01_FIELD59_NAME = "DELIV_SLVL1";
        public const string RECORD01_FIELD60_NAME = "DELIV_SLVL2";
        public const string RECORD01_FIELD61_NAME = "STATUS_CD";
        public const string RECORD01_FIELD62_NAME = "TDOC_ID";
        public const string RECORD01_FIELD63_NAME = "COD_IN";
        public const string RECORD01_FIELD64_NAME = "DELIVERY_IN";
        /// <summary>
        /// DEPOT_ACTIO1 to DEPOT_ACTIO4 fill fields 65 to 68, so DEPOT_ACTIOn is field 64 + n.
        /// </summary>
        public const string RECORD01_FIELD65_NAME = "DEPOT_ACTIO1";
        public const string RECORD01_FIELD66_NAME = "DEPOT_ACTIO2";
        public const string RECORD01_FIELD67_NAME = "DEPOT_ACTIO3";
        public const string RECORD01_FIELD68_NAME = "DEPOT_ACTIO4";
        public const string RECORD01_FIELD69_NAME = "POD_REQD_IN";
        public const string RECORD01_FIELD70_NAME = "SELF_COLL_IN";
        public const string RECORD01_FIELD71_NAME = "SIGN_NM";
        public const string RECORD01_FIELD72_NAME = "PELVAVIO_REF_ID";
        public const string RECORD01_FIELD73_NAME = "INV_INSTR_TX";
        public const string RECORD01_FIELD74_NAME = "CODF_AM";
        /// <summary>
        /// This string is also RECORD01_FIELD90_NAME; two positions in Record01 carry the same
        /// name, so only the field number tells them apart.
        /// </summary>
        public const string RECORD01_FIELD75_NAME = "CUY_ID_COD";
        public const string RECORD01_FIELD76_NAME = "OOQ_IN";
        public const string RECORD01_FIELD77_NAME = "SENDER_REF1";
        public const string RECORD01_FIELD78_NAME = "SENDER_REF2";
        public const string RECORD01_FIELD79_NAME = "RCVR_REF1";
        public const string RECORD01_FIELD80_NAME = "RCVR_REF2";
        public const string RECORD01_FIELD81_NAME = "PRT_IN";
        public const string RECORD01_FIELD82_NAME = "CON_ID_ALT";
        public const string RECORD01_FIELD83_NAME = "ACN_ID";
        public const string RECORD01_FIELD84_NAME = "COL_ZONE";
        public const string RECORD01_FIELD85_NAME = "DEL_ZONE";
        public const string RECORD01_FIELD86_NAME = "BUL_ID_CREAT";
        public const string RECORD01_FIELD87_NAME = "OOQ_REF_ID";
        public const string RECORD01_FIELD88_NAME = "TOT_REORG_P";
        public const string RECORD01_FIELD89_NAME = "COD_AM";
        /// <summary>
        /// Same string as field 75; any map from name to position built over Record01 would meet
        /// CUY_ID_COD twice.
        /// </summary>
        public const string RECORD01_FIELD90_NAME = "CUY_ID_COD";
        public const string RECORD01_FIELD91_NAME = "CUST_TRADE_T";
        public const string RECORD01_FIELD92_NAME = "DELIV_INST_C";
        public const string RECORD01_FIELD93_NAME = "DELIV_INST_T";
        public const string RECORD01_FIELD94_NAME = "GOODS_DS";
        public const string RECORD01_FIELD95_NAME = "OOQ_AM";
        public const string RECORD01_FIELD96_NAME = "CUY_ID_OOQ";
        /// <summary>
        /// Repeats Record00's field 15 name.
        /// </summary>
        public const string RECORD01_FIELD97_NAME = "BATCH_NO";
        public const string RECORD01_FIELD98_NAME = "EUROPALET_QT";
        public const string RECORD01_FIELD99_NAME = "GITTERBOX_QT";
        public const string RECORD01_FIELD100_NAME = "HAZ_DEGREECD";
        public const string RECORD01_FIELD101_NAME = "CON_UN_CD";
        public const string RECORD01_FIELD102_NAME = "CON_HAZ_CD";
        public const string RECORD01_FIELD103_NAME = "THIRD_PARTY";
        public const string RECORD01_FIELD104_NAME = "HANDPRICE_IN";
        public const string RECORD01_FIELD105_NAME = "NEUTRAL_IN";
        public const string RECORD01_FIELD106_NAME = "HIGHVALUE_IN";
        public const string RECORD01_FIELD107_NAME = "EXHIBITIO_IN";
        public const string RECORD01_FIELD108_NAME = "COD_TYPE_CD";
        public const string RECORD01_FIELD109_NAME = "BUL_ID_SPEC";
        public const string RECORD01_FIELD110_NAME = "FINANCE_TX_1";
        public const string RECORD01_FIELD111_NAME = "FINANCE_TX_2";
        public const string RECORD01_FIELD112_NAME = "FINANCE_TX_3";
        public const string RECORD01_FIELD113_NAME = "CONTROLED_IN";
        public const string RECORD01_FIELD114_NAME = "EX_WHOUSE_IN";
        /// <summary>
        /// Contains a doubled hyphen, so string comparisons must match it character for character.
        /// </summary>
        public const string RECORD01_FIELD115_NAME = "CON--OC-TGRS-WT2";
        /// <summary>
        /// Field 116 is the last Record01 name.
        /// </summary>
        public const string RECORD01_FIELD116_NAME = "FILLER_49";

        //Record Field Names 03
        public const string RECORD03_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// Record03 has 44 names and is declared before Record02; the order in which const groups
        /// are declared has no effect on their values or on how they are referenced.
        /// </summary>
        public const string RECORD03_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD03_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD03_FIELD4_NAME = "CON_ID";
        public const string RECORD03_FIELD5_NAME = "PACK_ID_C";
        public const string RECORD03_FIELD6_NAME = "ART_ID";
        public const string RECORD03_FIELD7_NAME = "ART_LINE_ID";
        public const string RECORD03_FIELD8_NAME = "REC_ID";
        /// <summary>
        /// Fields 9 to 38 all begin with CPN_; fields 39 to 43 use other prefixes.
        /// </summary>
        public const string RECORD03_FIELD9_NAME = "CPN_ID";
        public const string RECORD03_FIELD10_NAME = "CPN_VAT_ID";
        /// <summary>
        /// CPN_ADDR1 to CPN_ADDR3 are fields 11 to 13, so CPN_ADDRn is field 10 + n.
        /// </summary>
        public const string RECORD03_FIELD11_NAME = "CPN_ADDR1";
        public const string RECORD03_FIELD12_NAME = "CPN_ADDR2";
        public const string RECORD03_FIELD13_NAME = "CPN_ADDR3";
        public const string RECORD03_FIELD14_NAME = "CPN_PCODE_CD";
        public const string RECORD03_FIELD15_NAME = "CPN_TEL_1_ID";
        public const string RECORD03_FIELD16_NAME = "CPN_TEL_2_ID";
        public const string RECORD03_FIELD17_NAME = "CPN_ACC_ID";
        public const string RECORD03_FIELD18_NAME = "CPN_NM";
        public const string RECORD03_FIELD19_NAME = "CPN_COU_ID";
        public const string RECORD03_FIELD20_NAME = "CPN_CPF_TEL1";
        public const string RECORD03_FIELD21_NAME = "CPN_CPF_TEL2";
        public const string RECORD03_FIELD22_NAME = "CPN_CITY_NM";
        public const string RECORD03_FIELD23_NAME = "CPN_CPF_LAST";
        public const string RECORD03_FIELD24_NAME = "CPN_FAX_1";
        public const string RECORD03_FIELD25_NAME = "CPN_FAX_2";
        public const string RECORD03_FIELD26_NAME = "CPN_TELEX_1";
        public const string RECORD03_FIELD27_NAME = "CPN_PRV_NM";
        public const string RECORD03_FIELD28_NAME = "CPN_CUST_COU";
        public const string RECORD03_FIELD29_NAME = "CPN_TITLE_NM";
        public const string RECORD03_FIELD30_NAME = "CPN_INIT_NM";
        public const string RECORD03_FIELD31_NAME = "CPN_TOW_ID";
        public const string RECORD03_FIELD32_NAME = "CPN_ACG_ID";
        public const string RECORD03_FIELD33_NAME = "CPN_NAD_COU";
        public const string RECORD03_FIELD34_NAME = "CPN_NAD_ID";
        public const string RECORD03_FIELD35_NAME = "CPN_COUNTRY";
        public const string RECORD03_FIELD36_NAME = "CPN_TOWN_USE";
        public const string RECORD03_FIELD37_NAME = "CPN_TOW_ID_P";
        public const string RECORD03_FIELD38_NAME = "CPN_TOWN_SUF";
        public const string RECORD03_FIELD39_NAME = "CON_FINANCE";
        public const string RECORD03_FIELD40_NAME = "EMAIL_ADDR";
        public const string RECORD03_FIELD41_NAME = "CON_SMS1";
        public const string RECORD03_FIELD42_NAME = "CON_SMS2";
        public const string RECORD03_FIELD43_NAME = "LANGUAGE_CD";
        /// <summary>
        /// Field 44 closes Record03 with FILLER_43.
        /// </summary>
        public const string RECORD03_FIELD44_NAME = "FILLER_43";


        //Record Field Names 02
        public const string RECORD02_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// Record02 has 16 names; only Record05 and Record06 are shorter.
        /// </summary>
        public const string RECORD02_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD02_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD02_FIELD4_NAME = "CON_ID";
        public const string RECORD02_FIELD5_NAME = "PACK_ID_C";
        public const string RECORD02_FIELD6_NAME = "ART_ID";
        public const string RECORD02_FIELD7_NAME = "ART_LINE_ID";
        /// <summary>
        /// Unlike REC_ID in Records 00, 01, 03, 04 and 06, this string carries extra text after a
        /// dot, so an exact comparison with REC_ID does not match it.
        /// </summary>
        public const string RECORD02_FIELD8_NAME = "REC_ID.Record Identifier";
        /// <summary>
        /// Fields 9 to 15 all start with CONDIM_, and field 16 is the filler.
        /// </summary>
        public const string RECORD02_FIELD9_NAME = "CONDIM_VL";
        public const string RECORD02_FIELD10_NAME = "CONDIM_WT";
        public const string RECORD02_FIELD11_NAME = "CONDIM_LN";
        public const string RECORD02_FIELD12_NAME = "CONDIM_HT";
        public const string RECORD02_FIELD13_NAME = "CONDIM_WD";
        public const string RECORD02_FIELD14_NAME = "CONDIM_QT";
        public const string RECORD02_FIELD15_NAME = "CONDIM_MARKS";
        public const string RECORD02_FIELD16_NAME = "FILLER_38";


        //Record Field Names 04
        public const string RECORD04_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// Record04 has 73 names.
        /// </summary>
        public const string RECORD04_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD04_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD04_FIELD4_NAME = "CON_ID";
        /// <summary>
        /// Record04 names field 5 PACK_ID, where Records 00, 01, 02, 03, 05 and 06 use PACK_ID_C,
        /// so matching field 5 by name across records has to allow both strings.
        /// </summary>
        public const string RECORD04_FIELD5_NAME = "PACK_ID";
        public const string RECORD04_FIELD6_NAME = "ART_ID";
        public const string RECORD04_FIELD7_NAME = "ART_LINE_ID";
        public const string RECORD04_FIELD8_NAME = "REC_ID";
        public const string RECORD04_FIELD9_NAME = "TF_ID";
        public const string RECORD04_FIELD10_NAME = "ITEM_QT";
        public const string RECORD04_FIELD11_NAME = "NET_WT";
        public const string RECORD04_FIELD12_NAME = "GROSS_WT";
        public const string RECORD04_FIELD13_NAME = "ART_AM";
        public const string RECORD04_FIELD14_NAME = "CUY_ID_AM";
        public const string RECORD04_FIELD15_NAME = "CUY_ID_CUST";
        public const string RECORD04_FIELD16_NAME = "PACK_DS";
        public const string RECORD04_FIELD17_NAME = "ORIG_COU_ID";
        public const string RECORD04_FIELD18_NAME = "ORIG_CUST_CO";
        public const string RECORD04_FIELD19_NAME = "HAZ_DS";
        public const string RECORD04_FIELD20_NAME = "LIC_ID";
        public const string RECORD04_FIELD21_NAME = "CUSTDOC_CITY";
        public const string RECORD04_FIELD22_NAME = "CUSTDOC_DS";
        /// <summary>
        /// The CUSTDOC_DT_ names end in one letter (C, Y, M, D), as do PREVDOC_DT_ at fields 48 to
        /// 51, while EXPDOC_DT_, ISSUE_DT_ and TDOC_DT_ end in two (CC, YY, MM, DD); a search for
        /// _DT_CC finds only those last three groups.
        /// </summary>
        public const string RECORD04_FIELD23_NAME = "CUSTDOC_DT_C";
        public const string RECORD04_FIELD24_NAME = "CUSTDOC_DT_Y";
        public const string RECORD04_FIELD25_NAME = "CUSTDOC_DT_M";
        public const string RECORD04_FIELD26_NAME = "CUSTDOC_DT_D";
        public const string RECORD04_FIELD27_NAME = "CUSTDOC_NR";
        public const string RECORD04_FIELD28_NAME = "CUSTDOC_TYPE";
        public const string RECORD04_FIELD29_NAME = "EURODOC_NR";
        public const string RECORD04_FIELD30_NAME = "EXPDOC_CD";
        public const string RECORD04_FIELD31_NAME = "EXPDOC_CITY";
        public const string RECORD04_FIELD32_NAME = "EXPDOC_DT_CC";
        public const string RECORD04_FIELD33_NAME = "EXPDOC_DT_YY";
        public const string RECORD04_FIELD34_NAME = "EXPDOC_DT_MM";
        public const string RECORD04_FIELD35_NAME = "EXPDOC_DT_DD";
        public const string RECORD04_FIELD36_NAME = "EXPDOC_NR";
        public const string RECORD04_FIELD37_NAME = "EXPDOC_TYPE";
        public const string RECORD04_FIELD38_NAME = "INS_AM";
        public const string RECORD04_FIELD39_NAME = "CUY_ID_INS";
        public const string RECORD04_FIELD40_NAME = "INVOICE_AM";
        public const string RECORD04_FIELD41_NAME = "CUY_ID_INVOC";
        public const string RECORD04_FIELD42_NAME = "ISSUE_DT_CC";
        public const string RECORD04_FIELD43_NAME = "ISSUE_DT_YY";
        public const string RECORD04_FIELD44_NAME = "ISSUE_DT_MM";
        public const string RECORD04_FIELD45_NAME = "ISSUE_DT_DD";
        public const string RECORD04_FIELD46_NAME = "MARKS_TX";
        public const string RECORD04_FIELD47_NAME = "PREVDOC_CITY";
        public const string RECORD04_FIELD48_NAME = "PREVDOC_DT_C";
        public const string RECORD04_FIELD49_NAME = "PREVDOC_DT_Y";
        public const string RECORD04_FIELD50_NAME = "PREVDOC_DT_M";
        public const string RECORD04_FIELD51_NAME = "PREVDOC_DT_D";
        public const string RECORD04_FIELD52_NAME = "PREVDOC_NR";
        public const string RECORD04_FIELD53_NAME = "PREVDOC_TYPE";
        public const string RECORD04_FIELD54_NAME = "SAMPLE_AM";
        public const string RECORD04_FIELD55_NAME = "CUY_ID_SAMPL";
        public const string RECORD04_FIELD56_NAME = "SELFCL_IN";
        public const string RECORD04_FIELD57_NAME = "SEP_IN";
        public const string RECORD04_FIELD58_NAME = "SIMPL_IN";
        public const string RECORD04_FIELD59_NAME = "STATS_AM";
        public const string RECORD04_FIELD60_NAME = "CUY_ID_STATS";
        public const string RECORD04_FIELD61_NAME = "STATS_SAMP";
        public const string RECORD04_FIELD62_NAME = "TDOC_CITY_NM";
        public const string RECORD04_FIELD63_NAME = "TDOC_DT_CC";
        public const string RECORD04_FIELD64_NAME = "TDOC_DT_YY";
        public const string RECORD04_FIELD65_NAME = "TDOC_DT_MM";
        public const string RECORD04_FIELD66_NAME = "TDOC_DT_DD";
        public const string RECORD04_FIELD67_NAME = "TDOC_TYPE";
        public const string RECORD04_FIELD68_NAME = "TRANS_TYPE";
        public const string RECORD04_FIELD69_NAME = "CERT_ORIG_CD";
        public const string RECORD04_FIELD70_NAME = "CERT_ORIG_NM";
        /// <summary>
        /// Fields 71 and 72 are hyphenated; as plain strings they need no other treatment, but
        /// lookups must keep the hyphens.
        /// </summary>
        public const string RECORD04_FIELD71_NAME = "ART-ERN-NR";
        public const string RECORD04_FIELD72_NAME = "ART-T-MRN-NR";
        /// <summary>
        /// Field 73 is the last Record04 name.
        /// </summary>
        public const string RECORD04_FIELD73_NAME = "FILLER_53";


        //Record Field Names 05
        public const string RECORD05_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// Record05 has 10 names; between the shared eight and the filler sits only ARTDES_DS.
        /// </summary>
        public const string RECORD05_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD05_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD05_FIELD4_NAME = "CON_ID";
        public const string RECORD05_FIELD5_NAME = "PACK_ID_C";
        public const string RECORD05_FIELD6_NAME = "ART_ID";
        public const string RECORD05_FIELD7_NAME = "ART_LINE_ID";
        /// <summary>
        /// Also carries text after REC_ID, and that text differs from Record02's field 8, so each
        /// group's exact string must be used.
        /// </summary>
        public const string RECORD05_FIELD8_NAME = "REC_ID.Record Identifier- c2";
        public const string RECORD05_FIELD9_NAME = "ARTDES_DS";
        /// <summary>
        /// The only filler name in this class with no suffix after FILLER.
        /// </summary>
        public const string RECORD05_FIELD10_NAME = "FILLER";


        //Record Field Names 06
        public const string RECORD06_FIELD1_NAME = "TO_USER";
        /// <summary>
        /// Record06 has 11 names; its leading eight match Record00's strings exactly.
        /// </summary>
        public const string RECORD06_FIELD2_NAME = "TRANSMISSION";
        public const string RECORD06_FIELD3_NAME = "SENDER_ACC";
        public const string RECORD06_FIELD4_NAME = "CON_ID";
        public const string RECORD06_FIELD5_NAME = "PACK_ID_C";
        public const string RECORD06_FIELD6_NAME = "ART_ID";
        public const string RECORD06_FIELD7_NAME = "ART_LINE_ID";
        public const string RECORD06_FIELD8_NAME = "REC_ID";
        /// <summary>
        /// PCE_CUST_SEQ and PCE_REF_ID are the only two fields between the shared names and the
        /// filler.
        /// </summary>
        public const string RECORD06_FIELD9_NAME = "PCE_CUST_SEQ";
        public const string RECORD06_FIELD10_NAME = "PCE_REF_ID";
        /// <summary>
        /// Field 11 closes Record06.
        /// </summary>
        public const string RECORD06_FIELD11_NAME = "FILLER_27";

        #region Encryption Constants

        /// <summary>
        /// String constant in the encryption region; like the field names it is a compile-time
        /// const, so a caller built against an older value keeps that value until rebuilt.
        /// </summary>
        public const string SeabugerNaCl = "SALT_PLACEHOLDER_1";

        /// <summary>
        /// A separate string from SeabugerNaCl; changing one does not affect the other.
        /// </summary>
        public const string PriraVikNetNaCl = "SALT_PLACEHOLDER_2";

        #endregion
    }
}
