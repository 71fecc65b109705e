/*
 * Shipment kind choices numbered 500, 1000 and 1500. With no zero member, the default value
 * matches no name.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum ShimentType
    {
        [Description("Outbound Shipment")] SHIPMENT = 500,
        [Description("Inbound Shipment")] RETURN = 1000,
        [Description("RalriNia Shipment")] RALRINIA = 1500        
    };
}
