/*
 * Lists SmartPost endorsement options, each with display text, a lettered drop-down label and an
 * FSMS code string.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  public enum SmartPostEndorsementTypes
  {
    /// <summary>
    /// NONE has no FSMSEnumValue. For members 1 to 5 the code string equals the numeric value, so
    /// ReturnServiceRequested is 4 and "4".
    /// </summary>
    [Description("None")]
    [DropDownDisplay("Select")]
    NONE = 0,
    [Description("Carrier Leave If No Response")]
    [DropDownDisplay("L - Carrier Leave If No Response")]
    [FSMSEnumValue("1")]
    CarrierLeaveIfNoResponse = 1,
    [Description("Address Service Requested")]
    [DropDownDisplay("A - Address Service Requested")]
    [FSMSEnumValue("2")]
    AddressServiceRequested = 2,
    [Description("Forwarding Service Requested")]
    [DropDownDisplay("F - Forwarding Service Requested")]
    [FSMSEnumValue("3")]
    ForwardingServiceRequested = 3,
    [Description("Return Service Requested")]
    [DropDownDisplay("R - Return Service Requested")]
    [FSMSEnumValue("4")]
    ReturnServiceRequested = 4,
    [Description("Change Service Requested")]
    [DropDownDisplay("C - Change Service Requested")]
    [FSMSEnumValue("5")]
    ChangeServiceRequested = 5
  }
}
