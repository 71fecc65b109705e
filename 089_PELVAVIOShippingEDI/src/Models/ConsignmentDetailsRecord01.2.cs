/*
 * Defines the 01 consignment-details record as an ordered list of CRRecord entries, each giving a
 * field name, a width, a one-based position and, for some, a default value and padding settings. A
 * caller creates a fresh instance, sets values one field at a time through UpdateByFieldName, and
 * then passes ConsignmentDetailsList to the line builder, so list order is the record's field
 * order. The 82 declared widths add up to 565 characters. An update only changes the Value of an
 * existing entry; entries are never added or removed after construction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
    /// <summary>
    /// Holds one consignment's 01 record; GenerateEDI in EDIShipment creates a new instance for
    /// every shipment, so values set for an earlier shipment are not carried over.
    /// </summary>
    public class ConsignmentDetailsRecord01
    {
        /// <summary>
        /// Builds the whole field table up front. Several entries carry a DefaultValue, such as
        /// REC_ID "01", CON_COM_ID "WW", CMR and LABEL_IN "Y", and the "N" flags; how a
        /// DefaultValue is used when Value stays unset is decided by CRRecord and the line builder,
        /// not here.
        /// </summary>
        public ConsignmentDetailsRecord01()
        {
            // Position runs from 1 to 82 in list order, so the list index is Position minus one;
            // for example BATCH_NO at Position 71 sits at index 70. The collection date and time
            // are split into two-character century, year, month, day, hour and minute fields.
            // Entries such as CMR, TDOC_ID, CODF_AM, ACN_ID, OOQ_REF_ID, GITTERBOX_QT and
            // COD_TYPE_CD set no FillZero or PadType and keep CRRecord's own defaults for those.
            // The name CUY_ID_COD appears twice, at Positions 54 and 69.
            ConsignmentDetailsList = new List<CRRecord>
            {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="REC_ID",TotalLength=2,DefaultValue="01",Position=5,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CON_COM_ID",TotalLength=3,DefaultValue="WW",Position=6,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OPSA_TGRS_WT",TotalLength=10,Position=7,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OA_TOT_VL",TotalLength=10,Position=8,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="TOT_PIECE_QT",TotalLength=4,Position=9,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="DIV_ID",TotalLength=1,Position=10,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PRD_ID_CONTR",TotalLength=3,Position=11,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="INS_AM",TotalLength=9,Position=12,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_INS",TotalLength=3,Position=13,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_CUST",TotalLength=3,Position=14,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACKING_DS",TotalLength=16,Position=15,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CLNT_REF_TX",TotalLength=25,Position=16,FillZero=false,PadType=Padding.Right},//Client references.  Must include a filter for : as it is not an allowed character for EDI
               new CRRecord{Name="COLL_DT_CC",TotalLength=2,Position=17,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COLL_DT_YY",TotalLength=2,Position=18,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COLL_DT_MM",TotalLength=2,Position=19,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COLL_DT_DD",TotalLength=2,Position=20,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COLL_TM_HH",TotalLength=2,Position=21,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COLL_TM_MM",TotalLength=2,Position=22,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="VAL_OF_GOODS",TotalLength=10,Position=23,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_VAL_G",TotalLength=3,Position=24,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_CUST2",TotalLength=10,DefaultValue="",Position=25,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OC_TOT_VL",TotalLength=10,Position=26,FillZero=false,PadType=Padding.Right},


               new CRRecord{Name="OPS_INSTR_TX",TotalLength=35,Position=27,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OC_TGRS_WT",TotalLength=10,Position=28,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OPTION_1",TotalLength=3,Position=29,FillZero=false,PadType=Padding.Right},// For the following services, select the relevant service options, up to four.
               new CRRecord{Name="OPTION_2",TotalLength=3,Position=30,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OPTION_3",TotalLength=3,Position=31,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OPTION_4",TotalLength=3,Position=32,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="TOP_ID_OPS",TotalLength=1,DefaultValue="",Position=33,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CND_NOTE_SRC",TotalLength=2,Position=34,FillZero=false,PadType=Padding.Right},//Consignment Note source, Possible values are: T - Toolbox, E - EDI, H - Headquarter, I - Integrator
               new CRRecord{Name="SRC_VERS_CD",TotalLength=5,Position=35,FillZero=false,PadType=Padding.Right},//Source version. The consignment’s version code.  
               new CRRecord{Name="CUST_SERV1",TotalLength=4,DefaultValue="",Position=36,FillZero=false,PadType=Padding.Right},// 1.9.5 If the shipment is an export from the Netherlands, please ensure this is N72 if using a Priority service
               new CRRecord{Name="CUST_SERV2",TotalLength=4,DefaultValue="",Position=37,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUST_SERV3",TotalLength=4,DefaultValue="",Position=38,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUST_SERV4",TotalLength=4,DefaultValue="",Position=39,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUST_SERV5",TotalLength=4,DefaultValue="",Position=40,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="BUL_ID1",TotalLength=5,DefaultValue="",Position=41,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="BUL_ID2",TotalLength=5,DefaultValue="",Position=42,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CMR",TotalLength=1,DefaultValue="Y", Position=43},
               new CRRecord{Name="LABEL_IN",TotalLength=1,DefaultValue="Y",Position=44,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="HAZ_IN",TotalLength=1, DefaultValue="N",Position=45,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="TDOC_ID",TotalLength=3,DefaultValue="", Position=46},
               new CRRecord{Name="COD_IN",TotalLength=1,DefaultValue="N",Position=47,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="POD_REQD_IN",TotalLength=1,DefaultValue="",Position=48,FillZero=false,PadType=Padding.Right},// 1.9.6 Proof of Delivery required, If no, leave blank otherwise 1.
               new CRRecord{Name="SELF_COLL_IN",TotalLength=1, DefaultValue="N",Position=49,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SIGN_NM",TotalLength=17,DefaultValue="",Position=50,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PELVAVIO_REF_ID",TotalLength=10,DefaultValue="",Position=51,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="INV_INSTR_TX",TotalLength=35,DefaultValue="",Position=52,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CODF_AM",TotalLength=10, DefaultValue="",Position=53},
               new CRRecord{Name="CUY_ID_COD",TotalLength=3,DefaultValue="",Position=54,FillZero=false,PadType=Padding.Right},

               new CRRecord{Name="OOQ_IN",TotalLength=1,DefaultValue="",Position=55,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_REF1",TotalLength=15,DefaultValue="",Position=56,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_REF2",TotalLength=15,DefaultValue="",Position=57,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="RCVR_REF1",TotalLength=15,DefaultValue="",Position=58,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="RCVR_REF2",TotalLength=15,DefaultValue="",Position=59,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PRT_IN",TotalLength=1,DefaultValue="",Position=60,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CON_ID_ALT",TotalLength=15,DefaultValue="",Position=61,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ACN_ID",TotalLength=8, DefaultValue="",Position=62},
               new CRRecord{Name="COL_ZONE",TotalLength=5,DefaultValue="",Position=63,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="DEL_ZONE",TotalLength=5,DefaultValue="",Position=64,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="BUL_ID_CREAT",TotalLength=5,DefaultValue="",Position=65,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="OOQ_REF_ID", TotalLength=25,DefaultValue="",Position=66},
               new CRRecord{Name="TOT_REORG_P",TotalLength=4,DefaultValue="",Position=67,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COD_AM",TotalLength=9,DefaultValue="",Position=68,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_COD",TotalLength=3,DefaultValue="",Position=69,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="GOODS_DS",TotalLength=35,DefaultValue="",Position=70,FillZero=false,PadType=Padding.Right},

                new CRRecord{Name="BATCH_NO",TotalLength=10,DefaultValue="",Position=71,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EUROPALET_QT",TotalLength=2,DefaultValue="",Position=72,FillZero=false,PadType=Padding.Right},//European pallet quantity.
               new CRRecord{Name="GITTERBOX_QT",TotalLength=2, DefaultValue="",Position=73},
               new CRRecord{Name="CON_UN_CD",TotalLength=7,DefaultValue="",Position=74,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="NEUTRAL_IN",TotalLength=1,DefaultValue="N",Position=75,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="HIGHVALUE_IN",TotalLength=1,DefaultValue=" ",Position=76,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXHIBITIO_IN",TotalLength=1,DefaultValue="N",Position=77,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="COD_TYPE_CD",TotalLength=1, DefaultValue="",Position=78},
               new CRRecord{Name="BUL_ID_SPEC",TotalLength=5,DefaultValue="",Position=79,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CONTROLED_IN",TotalLength=1,DefaultValue="N",Position=80,FillZero=false,PadType=Padding.Right},//Phytosanitary control of the Consignment. Mandatory, If Yes enter Y otherwise N
               new CRRecord{Name="EX_WHOUSE_IN",TotalLength=1,DefaultValue="N",Position=81,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CON--OC-TGRS-WT2",TotalLength=10,DefaultValue="",Position=82,FillZero=false,PadType=Padding.Right}

            };
        }
        /// <summary>
        /// Must stay a public instance field of type List&lt;CRRecord&gt;: UpdateByFieldName finds
        /// it through GetFields, so turning it into a property or making it non-public would make
        /// every update do nothing, without an error.
        /// </summary>
        public List<CRRecord> ConsignmentDetailsList;


        /// <summary>
        /// Walks the record's public fields and matches a field by Name. Only the first field
        /// with that name is considered.
        /// </summary>
        public virtual void UpdateByFieldName(string fieldName, string NewValue)
        {
            // Scans every public instance field of the runtime type, so in a subclass that adds
            // another List<CRRecord> field, that list is searched too and a matching name is set
            // in each list.
            foreach (FieldInfo property in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // The first test lets through only fields whose type is built from the generic
                // List<>; all other field types are skipped.
                if (property.FieldType.IsGenericType &&
                    property.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Narrows the candidates to lists of CRRecord, so a list of any other element
                    // type is never touched.
                    if (typeof(List<CRRecord>).IsAssignableFrom(property.FieldType))
                    {
                        // A field holding null would make the foreach throw
                        // NullReferenceException; the constructor always assigns
                        // ConsignmentDetailsList, so this only happens if a caller sets it to
                        // null.
                        List<CRRecord> RecordCollection = (List<CRRecord>)property.GetValue(this);
                        foreach (var item in RecordCollection)
                        {
                            // For a list typed to CRRecord this is true for every non-null entry;
                            // a null entry fails the test and is skipped instead of throwing on
                            // Name.
                            if (item is CRRecord)
                            {
                                // Plain string equality is exact and case-sensitive, so "con_id"
                                // does not match CON_ID, and an unknown name changes nothing and
                                // raises no error.
                                if (item.Name == fieldName)
                                {
                                    // Overwrites any earlier value, so the last call for a name
                                    // wins; GenerateEDI relies on this when it first sets
                                    // CUY_ID_COD to "" and later to the currency for COD
                                    // shipments.
                                    item.Value = NewValue;
                                    // Leaves the list at the first match, so for the name
                                    // CUY_ID_COD only the Position 54 entry is ever updated and
                                    // the Position 69 entry stays as constructed.
                                    break;
                                }
                            }

                        }
                    }
                }
            }
        }

    }
}
