using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The export filing of an international shipment: an AES citation or an FTR exemption.
    /// A new instance is an FTR exemption with an empty citation number.
    /// </summary>
    [Serializable]
    public class SEDEEI : ICloneable
    {
        [Description("EEI Filing Type")]
        public SEDEEIFilingType EEIFilingType { get; set; }

        [Description("AES Filing Type")]
        public AESFilingTypes FilingType { get; set; }

        [Description("AES Citation Number")]
        [FSMSTaggedFieldID("1358", 0)]
        public string AESCitationNumber { get; set; }

        [Description("FTR Exemption")]
        public FTRExemptionTypes FTRExemptionType { get; set; }

        public SEDEEI()
        {
            EEIFilingType = SEDEEIFilingType.FTRExemption;
            AESCitationNumber = "";
            FTRExemptionType = FTRExemptionTypes.NONE;
        }

        public SEDEEI CloneObject()
        {
            return (SEDEEI)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
