/*
 * Describes the 05 article description record, which GenerateEDI writes directly after each 04
 * record with the same package and article numbers, as nine CRRecord entries whose widths add up
 * to 284 characters. Entries are set by exact name through reflection; the identifier entry is
 * named "REC_ID.Record Identifier- c2" and defaults to "05", and ARTDES_DS carries the article
 * text.
 */
using System.Collections.Generic;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
    public class Record_05
    {
        /// <summary>
        /// GenerateEDI sets only the shared leading fields, PACK_ID_C, ART_ID, the identifier and
        /// ARTDES_DS; TO_USER and FILLER222 are never updated and keep their empty defaults.
        /// </summary>
        public Record_05()
        {
            //This record is used to add article description to an existing article.  This will be appended to any existing description for the article.
            RecordList = new List<CRRecord>
             {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACK_ID_C",TotalLength=1,DefaultValue="",Position=5},
               new CRRecord{Name="ART_ID",TotalLength=1,DefaultValue="",Position=6},
               new CRRecord{Name="REC_ID.Record Identifier- c2",TotalLength=2,DefaultValue="05",Position=7,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ARTDES_DS",TotalLength=44,Position=8,FillZero=false,PadType=Padding.Right}, //Max 44 characters
               new CRRecord{Name="FILLER222",TotalLength=202,DefaultValue="",Position=9,FillZero=false,PadType=Padding.Right}
             };
        }
        /// <summary>
        /// Public so the reflection in UpdateByFieldName can find it.
        /// </summary>
        public List<CRRecord> RecordList; 
      
        public virtual void UpdateByFieldName(string fieldName, string NewValue)
        {
            foreach (FieldInfo property in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.FieldType.IsGenericType &&
                    property.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // Exact type test against List<CRRecord>; RecordList is the only field that
                    // passes.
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
                                    // The first match ends the search.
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
