/*
 * Defines the 00 control record, the first line GenerateEDI writes for a shipment, as twelve
 * CRRecord entries in output order whose widths add up to 65 characters, and sets entry values by
 * exact field name through reflection over its public List<CRRecord> fields.
 */
using System.Collections.Generic;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
    public class ControlRecord00
    {

        public ControlRecord00()
        {
            // REC_ID defaults to "00"; GenerateEDI fills both EDI_VERS_NO and SYS_VERS with the
            // executing assembly's file version.
            ControlRecordList = new List<CRRecord>
            {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACK_ID_C",TotalLength=1,DefaultValue="",Position=5, FillZero=false, PadType=Padding.Right},
               new CRRecord{Name="ART_ID",TotalLength=1,DefaultValue="",Position=6,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="ART_LINE_ID",TotalLength=1,DefaultValue="",Position=7},
               new CRRecord{Name="REC_ID",TotalLength=2,DefaultValue="00",Position=8,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="EDI_VERS_NO",TotalLength=5,Position=9,FillZero=false,PadType=Padding.Right},//toolbox edi version
               new CRRecord{Name="LABEL_FORMA",TotalLength=2,Position=10,FillZero=false,PadType=Padding.Right},//What format is used for e-labels.
               new CRRecord{Name="ORIG_SYS",TotalLength=10,Position=11,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SYS_VERS",TotalLength=9,Position=12,FillZero=false,PadType=Padding.Right}

            };
        }
        /// <summary>
        /// Public so the reflection in UpdateByFieldName finds it; GenerateEDI passes this list to
        /// the logger and the line builder.
        /// </summary>
        public List<CRRecord> ControlRecordList;

        public virtual void UpdateByFieldName(string fieldName, string NewValue)
        {
            foreach (FieldInfo property in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Accepts only fields whose type is exactly List<CRRecord>, and the null check
                // below skips such a field when it holds null instead of throwing.
                if (property.FieldType.IsGenericType &&
                    property.FieldType == typeof(List<CRRecord>))
                {
                    if (property.GetValue(this) != null)
                    {
                        List<CRRecord> RecordCollection = (List<CRRecord>)property.GetValue(this);
                        foreach (var item in RecordCollection)
                        {
                            if (item is CRRecord)
                            {
                                // The match is exact and case-sensitive; an unknown name changes
                                // nothing and raises no error.
                                if (item.Name == fieldName)
                                {
                                    item.Value = NewValue;
                                    // Only the first entry with the name is set; any later entry
                                    // with the same name keeps its value.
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
