/*
 * Names two weight units; KG is 0 and so the default, and each Description holds short display
 * text.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum WeightUnits
    {
        [Description("Kg.")]
        KG,
        [Description("Lbs.")]
        LB
    }
}
