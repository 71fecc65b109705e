/*
 * Rates a shipment in a single call, returning a RateReply.
 */
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.BusinessObjects.Rate
{
    public interface ITNTRate
    {
        RateReply RateShipment(Shipment shipment);
    }
}
