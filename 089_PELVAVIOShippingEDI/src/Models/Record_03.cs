/*
 * Describes the 03 party record that GenerateEDI writes for the sender, the receiver and, when
 * enabled, the collection and delivery parties. The constructor takes a Record03Type and stores
 * its name in upper case as the default of CPN_ID, the one-character party marker, so one 29-field
 * layout, whose widths add up to 601 characters, serves all four parties. Values are set by exact
 * field name through reflection over the public List<CRRecord> fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
    public class Record_03
    {
        /// <summary>
        /// The type passed in is all that tells the four party records apart; GenerateEDI passes S,
        /// R, C and D.
        /// </summary>
        public Record_03(Record03Type t)
        {   
            // The split phone fields follow PhoneSplit in EDIShipment: CPN_TEL_1_ID and CON_SMS1
            // are 7 wide for its first 7 characters, CPN_TEL_2_ID and CON_SMS2 are 9 wide for the
            // rest of its 16-character padded value. PSHIP_EDI_S3 and PSHIP_EDI_S4 repeat the same
            // 7 and 9 split and are filled only for the collection record.
            RecordList = new List<CRRecord>
              {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="REC_ID",TotalLength=2,DefaultValue="03",Position=5,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_ID",TotalLength=1, DefaultValue=t.ToString().ToUpper(), Position=6},//counterparty type
               new CRRecord{Name="CPN_VAT_ID",TotalLength=20,DefaultValue="",Position=7, FillZero=false, PadType=Padding.Right},
               new CRRecord{Name="CPN_ADDR1",TotalLength=35,Position=8,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_ADDR2",TotalLength=35,Position=9,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_ADDR3",TotalLength=35,Position=10,FillZero=false,PadType=Padding.Right},
	           new CRRecord{Name="CPN_PCODE_CD",TotalLength=10,Position=11,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_TEL_1_ID",TotalLength=7,Position=12,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_TEL_2_ID",TotalLength=9,Position=13,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_ACC_ID",TotalLength=9,Position=14,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_NM",TotalLength=35,Position=15,FillZero=false,PadType=Padding.Right},
	           new CRRecord{Name="CPN_COU_ID",TotalLength=2,Position=16,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_CITY_NM",TotalLength=35,Position=17,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_CPF_LAST",TotalLength=40,Position=18,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CON_SMS1",TotalLength=7,DefaultValue=" ",Position=19,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CON_SMS2",TotalLength=9,Position=20,FillZero=false,PadType=Padding.Right},
	           new CRRecord{Name="CPN_PRV_NM",TotalLength=35,Position=21,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EMAIL_ADDR",TotalLength=128,Position=22,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_CUST_COU",TotalLength=2,Position=23,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="INTF_TYPE",TotalLength=3,DefaultValue="000",Position=24,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="FILLER_17",TotalLength=27,DefaultValue="",Position=25,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PSHIP_EDI_S3",TotalLength=7,DefaultValue="",Position=26,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PSHIP_EDI_S4",TotalLength=9,DefaultValue="",Position=27,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CPN_NAD_ID",TotalLength=30,DefaultValue="",Position=28},
	           new CRRecord{Name="FILLER_30",TotalLength=35,DefaultValue="",Position=29,FillZero=false,PadType=Padding.Right}

              };
            // Index 5 is CPN_ID at Position 6; this sets the same upper-cased type name that the
            // initializer already gave it.
            RecordList[5].DefaultValue = t.ToString().ToUpper();

        }
        public List<CRRecord> RecordList;

        public virtual void UpdateByFieldName(string fieldName, string NewValue)
        {
            foreach (FieldInfo property in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.FieldType.IsGenericType && property.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Checks the element type of the list rather than the exact list type, so any
                    // public List<CRRecord> field qualifies.
                    if (property.FieldType.GetGenericArguments()[0] == typeof(CRRecord))
                    {
                        List<CRRecord> RecordCollection = (List<CRRecord>)property.GetValue(this);
                        foreach (var item in RecordCollection)
                        {
                            if (item is CRRecord)
                            {
                                if (item.Name == fieldName)
                                {
                                    item.Value = NewValue;
                                    // Only the first entry with the name is set; later entries
                                    // with that name are left as they are.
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
