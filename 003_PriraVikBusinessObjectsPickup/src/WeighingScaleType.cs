using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// PRIRAVIK_SCALE is 0 and so the default value of this type.
    /// </summary>
    public enum WeighingScaleType
    {
        PRIRAVIK_SCALE,
        PUBLIC_SCALE
    }
}
