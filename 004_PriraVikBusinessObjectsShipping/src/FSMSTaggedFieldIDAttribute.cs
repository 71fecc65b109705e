using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Names the FSMS tag a member maps to; ImpliedDecimalPlaces gives the digits the tagged value
    /// carries after an implied decimal point (0: a whole number). A member may carry several tags.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class FSMSTaggedFieldIDAttribute : Attribute
    {
        public string Name { get; set; }
        public int ImpliedDecimalPlaces { get; set; }

        public FSMSTaggedFieldIDAttribute(string name, int impliedDecimalPlaces = 0)
        {
            Name = name;
            ImpliedDecimalPlaces = impliedDecimalPlaces;
        }
    }
}
