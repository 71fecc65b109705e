/*
 * Rates a shipment in one call and returns a RateReply.
 */
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.BusinessObjects.Rate
{
    public interface ITNTRate
    {
        RateReply RateShipment(Shipment shipment);
    }
}
