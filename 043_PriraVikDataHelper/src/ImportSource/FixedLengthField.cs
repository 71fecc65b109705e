/*
 * Describes one fixed-width field by name and length, with an ID fixed at construction from a
 * prefix plus UniqueID.UniqueIDValue. ToString for length 5 and name Zip gives "Field Length: 5
 * Name: Zip".
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable]
    public class FixedLengthField 
    {
        private string _ID;
        public int FieldLength { get; set; }
        public string FieldName { get; set; }
        public string ID { get { return _ID; } }  

        public FixedLengthField()
        {
            FieldLength = 0;
            FieldName = ""; 
            _ID = "FixedLengthField" + UniqueID.UniqueIDValue;  
        }

        public override string ToString()
        {
            return "Field Length: " + FieldLength.ToString() + "   Name: " + FieldName;
        }
    }
}
