using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// This is a separate enum from ShipmentType. Values step by 500 from 500, with no zero member.
    /// </summary>
    public enum ShimentType
    {
        [Description("Outbound Shipment")]
        SHIPMENT = 500,
        [Description("Inbound Shipment")]
        RETURN = 1000,
        [Description("RalriNia Shipment")]
        RALRINIA = 1500,
        // Names 052's screens use.
        [Description("Outbound Shipment")]
        TTR = SHIPMENT,
        [Description("Outbound Shipment")]
        o_ServiceNotPresent = SHIPMENT,
        [Description("Outbound Shipment")]
        OutboundWithReturn = SHIPMENT,
        ExpressDocuments = 1504,
        // Freight booked on the web, which the shipping history leaves out.
        FreightWeb = 1505
    }
}
