using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Dimension units; FSMSEnumValue holds the one-letter wire code and DropDownDisplay the list
    /// text.
    /// </summary>
    public enum DimensionMeasurementType
    {
        [FSMSEnumValue("I"), DropDownDisplay("In.")]
        [Description("Inches")]
        IN,
        [FSMSEnumValue("C"), DropDownDisplay("CM")]
        [Description("Centimeters")]
        CM,
    }
}
