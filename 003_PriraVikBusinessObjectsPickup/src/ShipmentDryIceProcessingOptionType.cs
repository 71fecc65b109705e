/*
 * Names a single dry ice option, which is 0 and so also the default value.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum ShipmentDryIceProcessingOptionType
    {
        SHIPMENT_LEVEL_DRY_ICE_ONLY
    }
}
