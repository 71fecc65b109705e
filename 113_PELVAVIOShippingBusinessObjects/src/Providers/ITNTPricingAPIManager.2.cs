    /*
     * Sends a price request and returns a response Document. The user name and password come from
     * separate setter calls rather than from the request.
     */
    using PELVAVIO.Shipping.BusinessObjects.Rate.Response;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
    public interface ITNTPricingAPIManager
    {
        Document GetPrice(Rate.Request.PriceRequest request);

        void SetUserName(string userName);

        void SetPassword(string password);
    }
}
