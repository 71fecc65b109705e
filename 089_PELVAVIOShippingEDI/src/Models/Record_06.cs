/*
 * Describes the 06 piece-reference record as nine CRRecord entries whose widths add up to 285
 * characters; GenerateEDI writes one per package reference on accounts other than UK_National.
 * Entries are set by exact name through reflection over the public List<CRRecord> fields.
 */
using System.Collections.Generic;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
    public class Record_06
    {
         public Record_06()
         {
             // PACK_ID_C and PCE_CUST_SEQ both get the same counter, starting at 1 over the
             // package references, and PCE_REF_ID gets the reference itself; FILLER_24 sets no
             // FillZero or PadType.
             RecordList = new List<CRRecord>
             {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACK_ID_C",TotalLength=1,DefaultValue="",Position=5},
               new CRRecord{Name="REC_ID",TotalLength=2,DefaultValue="06",Position=6,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PCE_CUST_SEQ",TotalLength=1,Position=7, FillZero=false, PadType=Padding.Right},
               new CRRecord{Name="PCE_REF_ID",TotalLength=17,Position=8,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="FILLER_24", TotalLength=230,Position=9}

             };


         }
        /// <summary>
        /// Public so the reflection in UpdateByFieldName sees it.
        /// </summary>
        public List<CRRecord> RecordList;

        public virtual void UpdateByFieldName(string fieldName, string NewValue)
        {
            foreach (FieldInfo property in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.FieldType.IsGenericType &&
                    property.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Exact type test; RecordList is the only field that qualifies.
                    if (property.FieldType == typeof(List<CRRecord>))
                    {
                        List<CRRecord> RecordCollection = (List<CRRecord>)property.GetValue(this);
                        foreach (var item in RecordCollection)
                        {
                            if (item is CRRecord)
                            {
                                if (item.Name == fieldName)
                                {
                                    item.Value = NewValue;
                                    // Stops after the first name match.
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
