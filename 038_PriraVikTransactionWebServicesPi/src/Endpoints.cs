namespace PriraVik.Transaction.WebServices.Pickups
{
    /// <summary>
    /// Both values are const, so callers compile the strings into their own assemblies; changing
    /// one here requires rebuilding every caller to take effect.
    /// </summary>
    public class Endpoints
    {
        /// <summary>The pickup web-service endpoint (HTTPS). For prod, the service resides at https://ws.priravik.com:443/web-services/pickup </summary>
        public const string PRODUCTION = "https://ws.priravik.com:443/web-services/pickup";

        /// <summary>The pickup web-service endpoint (HTTPS). For normal domain, the beta service resides at https://wsbeta.priravik.com:443/web-services/pickup </summary>
        public const string BETA = "https://wsbeta.priravik.com:443/web-services/pickup";
    }
}
