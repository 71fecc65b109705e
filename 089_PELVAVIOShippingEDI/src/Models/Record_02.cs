/*
 * Describes the 02 package record, which GenerateEDI writes once per package, as nineteen CRRecord
 * entries whose widths add up to 211 characters, and sets entries by exact name through
 * reflection. The identifier entry is named "REC_ID.Record Identifier", so callers must pass that
 * full string; a plain "REC_ID" matches nothing here and changes nothing.
 */
using System.Collections.Generic;
using System.Reflection;

namespace PELVAVIO.Shipping.EDI.Models
{
	public class Record_02
	{
        public Record_02()
         {
             // GenerateEDI multiplies each package dimension by 10 before writing CONDIM_LN,
             // CONDIM_HT and CONDIM_WD, always sets CONDIM_QT to "00001", and never sets INS_IND,
             // EN_LIAB_IND, CUY_ID_INSURANCE or RETURN_REASON_CODE.
             RecordList = new List<CRRecord>
             {
               new CRRecord{Name="TO_USER",TotalLength=10,DefaultValue="",Position=1,FillZero=false,PadType=Padding.Right},// empty at the beginning
               new CRRecord{Name="TRANSMISSION",TotalLength=6,Position=2,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="SENDER_ACC",TotalLength=9,Position=3,FillZero=false,PadType=Padding.Right},//OR 000000000 for block guid
               new CRRecord{Name="CON_ID",TotalLength=9,Position=4,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACK_ID_C",TotalLength=1,DefaultValue="",Position=5},
               new CRRecord{Name="REC_ID.Record Identifier",TotalLength=2,DefaultValue="02",Position=6,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="CONDIM_VL",TotalLength=7,Position=7,FillZero=false,PadType=Padding.Right},//In cm3
               new CRRecord{Name="CONDIM_WT",TotalLength=5,Position=8,FillZero=false,PadType=Padding.Right},//in KG
               new CRRecord{Name="CONDIM_LN",TotalLength=5,Position=9,FillZero=false,PadType=Padding.Right},//in mm
               new CRRecord{Name="CONDIM_HT",TotalLength=5,Position=10,FillZero=false,PadType=Padding.Right},//in mm
               new CRRecord{Name="CONDIM_WD",TotalLength=5,Position=11,FillZero=false,PadType=Padding.Right},//in mm
               new CRRecord{Name="CONDIM_QT",TotalLength=5, Position=12,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="INS_IND",TotalLength=1,DefaultValue="", Position=13},
               new CRRecord{Name="EN_LIAB_IND",TotalLength=1,DefaultValue="", Position=14},
               new CRRecord{Name="CUY_ID_INSURANCE",TotalLength=3, DefaultValue="", Position=15},
               new CRRecord{Name="RETURN_REASON_CODE",TotalLength=2,DefaultValue="",Position=16},
               new CRRecord{Name="PACK_SIGN",TotalLength=17,Position=17,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="PACK_SIGN_DATE",TotalLength=8,Position=18,FillZero=false,PadType=Padding.Right},
               new CRRecord{Name="FILLER_22",TotalLength=110,Position=19,FillZero=false,PadType=Padding.Right}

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
					// passes, so each update touches just this list.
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
									// The search ends at the first match, and setting a name twice
									// keeps the last value.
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
