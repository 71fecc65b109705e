/*
 * Contract to rate a shipment, either once or as a list of replies.
 */
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IRate
    {
        List<ShipmentReply> RateAll(Shipment s);
        ShipmentReply Rate(Shipment s);
    }
}
