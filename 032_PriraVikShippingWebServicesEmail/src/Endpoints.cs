using System;

namespace PriraVik.Shipping.WebServices.EmailLabels
{
    /// <summary>
    /// Holds the URLs of the endpoints.
    /// </summary>
    public class Endpoints
    {
        /// <summary>
        /// Beta keys endpoint
        /// </summary>
        public const String BETA = "https://wsbeta.carrier.example:443/web-services/ship";
        /// <summary>
        /// Production keys endpoint
        /// </summary>
        public const String PRODUCTION = "https://ws.carrier.example:443/web-services/ship";
    }
}
