/*
 * Builds a PriceRequest from a shipment and turns a response Document into a RateReply; these
 * types chain with ITNTPricingAPIManager.GetPrice, which takes the request and returns the
 * Document.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Rate
{
    public interface IPricingBuilder
    {
		PELVAVIO.Shipping.BusinessObjects.Rate.Request.PriceRequest BuildPriceRequest(Shipment shipment);
        PELVAVIO.Shipping.BusinessObjects.Models.RateReply ParsePriceResponse(PELVAVIO.Shipping.BusinessObjects.Rate.Response.Document reply);
    }
}
