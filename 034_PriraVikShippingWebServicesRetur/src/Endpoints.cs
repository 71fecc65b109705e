/*
 * Holds the beta and production base addresses for the shipping web service.
 */
namespace PriraVik.Shipping.WebServices.ReturnTags
{
    public class Endpoints
    {
        public const string BETA = "https://wsbeta.priravik.com:443/web-services/ship";
        public const string PRODUCTION = "https://ws.priravik.com:443/web-services/ship";
    }
}
