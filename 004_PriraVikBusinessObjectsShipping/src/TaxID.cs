using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A party's tax identification number and its kind. A new one has an empty number and type
    /// None.
    /// </summary>
    [Serializable]
    public class TaxID : ICloneable
    {
        public string Number { get; set; }
        public TaxIDType Type { get; set; }

        public TaxID()
        {
            Number = "";
            Type = TaxIDType.None;
        }

        public TaxID CloneObject()
        {
            return new TaxID { Number = Number, Type = Type };
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
