/*
 * Describes the 04 article record, one per article in each package of a commodity shipment, as 44
 * CRRecord entries whose widths add up to 354 characters. GenerateEDI fills a fresh instance per
 * article with the package counter in PACK_ID and the article counter in ART_ID, then writes a
 * matching 05 description record right after it. Values are set by exact field name through
 * reflection over the public List<CRRecord> fields.
 */
using System.Collections.Generic;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
    public class Record_04
    {
         /// <summary>
         /// Builds a blank table; only TO_USER, PACK_ID, ART_ID and REC_ID carry a DefaultValue,
         /// with REC_ID set to "04".
         /// </summary>
         public Record_04()
         {
             // Each document date is split into two-character century, year, month and day fields;
             // the century is the first two digits of the four-digit year and the year field its
             // last two, and GenerateEDI fills both CUSTDOC and EXPDOC dates from the shipment's
             // ship date.
             RecordList = new List<CRRecord>
             {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACK_ID",TotalLength=1,DefaultValue="",Position=5},
               new CRRecord{Name="ART_ID",TotalLength=1,DefaultValue="",Position=6},
               new CRRecord{Name="REC_ID",TotalLength=2,DefaultValue="04",Position=7,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="TF_ID",TotalLength=18,Position=8,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ITEM_QT",TotalLength=11,Position=9,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="NET_WT",TotalLength=11,Position=10,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="GROSS_WT",TotalLength=11,Position=11,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ART_AM",TotalLength=11,Position=12,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_AM",TotalLength=3,Position=13,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUY_ID_CUST",TotalLength=3,Position=14,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="TRADE_CD",TotalLength=1,Position=15},
               new CRRecord{Name="DANGE_CD",TotalLength=1,Position=16},
               new CRRecord{Name="PACK_DS",TotalLength=16,Position=17,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ORIG_COU_ID",TotalLength=2,Position=18,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ORIG_CUST_CO",TotalLength=2,Position=19,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="TAX_AC_ID",TotalLength=9,Position=20},
               new CRRecord{Name="LIC_ID",TotalLength=30,Position=21,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUSTDOC_CITY",TotalLength=30,Position=22,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUSTDOC_DT_C",TotalLength=2,Position=23,FillZero=false,PadType=Padding.Right},//century
               new CRRecord{Name="CUSTDOC_DT_Y",TotalLength=2,Position=24,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUSTDOC_DT_M",TotalLength=2,Position=25,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUSTDOC_DT_D",TotalLength=2,Position=26,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CUSTDOC_TYPE",TotalLength=1,Position=27},
               new CRRecord{Name="CUSTDOC_NR",TotalLength=8,Position=28,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_CITY",TotalLength=30,Position=29,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_DT_CC",TotalLength=2,Position=30,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_DT_YY",TotalLength=2,Position=31,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_DT_MM",TotalLength=2,Position=32,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_DT_DD",TotalLength=2,Position=33,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_TYPE",TotalLength=2,Position=34,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EXPDOC_NR",TotalLength=8,Position=35,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SELFCL_IN",TotalLength=1,Position=36,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CERT_ORIG_CD",TotalLength=2,Position=37,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CERT_ORIG_NM",TotalLength=8,Position=38,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="GEN_ITEMCD",TotalLength=30,Position=39},
               new CRRecord{Name="DG_COMP_IN",TotalLength=1,Position=40},
               new CRRecord{Name="ART-T-MRN-NR",TotalLength=18,Position=41,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PARTIAL_IN",TotalLength=1,Position=42},
               new CRRecord{Name="FILLER_53",TotalLength=8,Position=43,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="FILLER_04",TotalLength=23,Position=44,FillZero=false,PadType=Padding.Right}
             };
         }
        /// <summary>
        /// GenerateEDI writes the same value, the article's TotalWeight times 1000, to NET_WT and
        /// GROSS_WT only when that weight is above zero, and sets ART-T-MRN-NR and FILLER_53 only
        /// for ex-warehouse shipments.
        /// </summary>
        public List<CRRecord> RecordList;

        public virtual void UpdateByFieldName(string fieldName, string NewValue)
        {
            foreach (FieldInfo property in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.FieldType.IsGenericType &&
                    property.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Matches on the list's element type, so any public List<CRRecord> field is
                    // searched.
                    if (property.FieldType.GetGenericArguments()[0] == typeof(CRRecord))
                    {
                        List<CRRecord> RecordCollection = (List<CRRecord>)property.GetValue(this);
                        foreach (var item in RecordCollection)
                        {
                            if (item is CRRecord)
                            {
                                // Exact, case-sensitive name test, so hyphenated names such as
                                // ART-T-MRN-NR must be passed exactly as declared.
                                if (item.Name == fieldName)
                                {
                                    item.Value = NewValue;
                                    // Only the first match is set.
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
