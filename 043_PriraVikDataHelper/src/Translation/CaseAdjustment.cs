/*
 * Holds the case choice for an adjust-case step, with upper case as the default and a fresh GUID
 * string as its ID.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class CaseAdjustment
    {
        public string ID { get; set; }
        public CaseTypes CaseType { get; set; }

        public CaseAdjustment() 
        {
            ID = Guid.NewGuid().ToString();
            CaseType = CaseTypes.UCase;
        }
    }
}
