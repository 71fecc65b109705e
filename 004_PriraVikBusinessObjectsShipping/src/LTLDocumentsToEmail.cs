using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Which LTL freight documents are e-mailed.
    /// </summary>
    [Serializable]
    public class LTLDocumentsToEmail : ICloneable
    {
        [Description("Bill Of Lading")]
        public bool BOL { get; set; }

        [Description("Freight Label")]
        public bool FreightLabel { get; set; }

        [Description("Customs Documents")]
        public bool CustomsDocuments { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
