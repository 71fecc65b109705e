/*
 * Lists SmartPost service types. The attributed members have display text, a drop-down label and
 * an FSMS code, but the code does not follow the numeric value.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  public enum SmartPostServiceTypes
  {
    [Description("NONE")]
    [DropDownDisplay("Select")]
    NONE = 0,
    [Description("PriraVik SmartPost® PS Lightweight")]
    [DropDownDisplay("S - PriraVik SmartPost® PS Lightweight")]
    [FSMSEnumValue("1")]
    SmartPostParcelSelect = 1,
    /// <summary>
    /// From here down the FSMS code differs from the enum value: Media is 3 but "5", and Returns is
    /// 5 but "07". Read the code from the attribute rather than formatting it from the number.
    /// </summary>
    [Description("PriraVik SmartPost® Bound Printed Matter")]
    [DropDownDisplay("B - PriraVik SmartPost® Bound Printed Matter")]
    [FSMSEnumValue("3")]
    SmartPostBoundPrintedMatter = 2,
    [Description("PriraVik SmartPost® Media")]
    [DropDownDisplay("M - PriraVik SmartPost® Media")]
    [FSMSEnumValue("5")]
    SmartPostMedia = 3,
    [Description("PriraVik SmartPost® Parcel Select")]
    [DropDownDisplay("P - PriraVik SmartPost® Parcel Select")]
    [FSMSEnumValue("6")]
    SmartPostParcelPost = 4,
    [Description("PriraVik SmartPost® Returns")]
    [DropDownDisplay("R - PriraVik SmartPost® Returns")]
    [FSMSEnumValue("07")]
    SmartPostReturns = 5,
    // Names that the rates screen (021) uses.
    ANY = 6,
    STANDARD = 7,
    // The lightweight parcel select the rates screen quotes is the member above.
    [Description("PriraVik SmartPost® PS Lightweight")]
    [DropDownDisplay("S - PriraVik SmartPost® PS Lightweight")]
    [FSMSEnumValue("1")]
    PARCEL_SELECT_LIGHTWEIGHT = SmartPostParcelSelect,
    [Description("PriraVik SmartPost® PS Lightweight")]
    [DropDownDisplay("S - PriraVik SmartPost® PS Lightweight")]
    [FSMSEnumValue("1")]
    LIGHTWEIGHT_PARCELSELECT = SmartPostParcelSelect,
    /// <summary>
    /// ANY, STANDARD and FIRST_CLASS have no attributes, so they have no description and no FSMS
    /// code.
    /// </summary>
    FIRST_CLASS = 10
  }
}
