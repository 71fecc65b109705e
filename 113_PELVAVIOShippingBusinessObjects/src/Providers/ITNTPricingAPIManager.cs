/*
 * Fetches a price Document for a PriceRequest; the credentials come through separate setters
 * rather than through the request.
 */
using PELVAVIO.Shipping.BusinessObjects.Rate.Response;
using PELVAVIO.Shipping.BusinessObjects.Rate.Request;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.Providers
{
    public interface ITNTPricingAPIManager
    {
        Document GetPrice(PriceRequest request);
        void SetUserName(string userName);
        void SetPassword(string password);
    }
}
