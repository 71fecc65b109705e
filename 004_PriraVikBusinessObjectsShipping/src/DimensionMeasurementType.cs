/*
 * Units for dimensions: IN (0, code "I") and CM (1, code "C"). USE_INCHES is a second name for 0,
 * so Enum.GetValues lists 0 twice and ToString() on that value may return either name.
 */
using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{
    public enum DimensionMeasurementType
    {
        [FSMSEnumValue("I")]
        [DropDownDisplay("IN")]
        [Description("Inches")]
        IN = 0,
        [FSMSEnumValue("C")]
        [DropDownDisplay("CM")]
        [Description("Centimeters")]
        CM = 1,
        // Names that the rates screen (021) uses.
        [FSMSEnumValue("I")]
        [DropDownDisplay("IN")]
        [Description("Inches")]
        USE_INCHES = IN
    }
}
