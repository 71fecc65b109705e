using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
  /// <summary>
  /// No member has an explicit value, so inserting or reordering members renumbers the ones after
  /// it; NONE is not zero.
  /// </summary>
  public enum ShipmentWriteBackType
  {
    [Description("Return Tag")]
    CallTag,
    [Description("Online Label / EMail Label")]
    EmailLabel,
    [Description("Shipment")]
    Shipment,
    [Description("Printed Label")]
    PrintedLabel,
    [Description("Return Label")]
    ReturnPrintedLabel,
    [Description("Unknown")]
    NONE,
    [Description("Master IPD Shipment")]
    MasterIPDShipment,
        // Names that the shipping SQL provider (027) uses; no member of this enum stands for them yet.
        tentative = 7,
    }
}
