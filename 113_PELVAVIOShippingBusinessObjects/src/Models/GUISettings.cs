/*
 * Serializable settings holding the entry method for volume and weight, both set to UNIT by the
 * constructor.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    [Serializable]
    public class GUISettings
    {
        public EntryMethod VolumeEntry { get; set; }
        public EntryMethod WeightEntry { get; set; }
        public GUISettings()
        {
            VolumeEntry =  EntryMethod.UNIT;
            WeightEntry = EntryMethod.UNIT;
           
        }
       
    }

}
