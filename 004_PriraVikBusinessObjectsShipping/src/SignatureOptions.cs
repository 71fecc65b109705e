using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The kind of signature the delivery needs.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class SignatureOptions : SpecialServicesBaseObject, ICloneable
    {
        [Description("Signature Type")]
        public SignatureTypes SignatureType { get; set; }

        [Description("Signature Release Number")]
        public string SignatureReleaseNumber { get; set; }

        public SignatureOptions()
            : base("Signature Options")
        {
            SignatureType = SignatureTypes.NONE;
            SignatureReleaseNumber = "";
        }

        public SignatureOptions CloneObject()
        {
            SignatureOptions clone = (SignatureOptions)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
