/*
 * Turns a shipment into a PriceRequest and parses a pricing response Document into a RateReply,
 * the two halves of one rating round trip.
 */
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
using PELVAVIO.Shipping.BusinessObjects.Rate.Response;

namespace PELVAVIO.Shipping.BusinessObjects.Rate
{
    public interface IPricingBuilder
    {
        PriceRequest BuildPriceRequest(Shipment shipment);
        RateReply ParsePriceResponse(Document reply);
    }
}
