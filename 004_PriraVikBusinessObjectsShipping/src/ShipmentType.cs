using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  /// <summary>
  /// Values are implicit 0, 1, 2, so reordering the members changes what any stored number means.
  /// </summary>
  public enum ShipmentType
  {
    [Description("Shipment")]
    [DropDownDisplay("S - Shipment")]
    Shipment,
    [Description("Return")]
    [DropDownDisplay("R - Return")]
    Return,
    [Description("LTL")]
    [DropDownDisplay("L - LTL")]
    LTL,
    // Added for the service availability rules (030), which treat an international shipment apart.
    [Description("International")]
    INTERNATIONAL
  }
}
