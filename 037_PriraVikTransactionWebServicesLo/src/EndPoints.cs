/*
 * Holds constant web-service URLs for the beta and production environments.
 */
namespace PriraVik.Transaction.WebServices.Locator
{
	public class EndPoints
	{
		/// <summary>
		/// Const values compile into callers, so changing one requires rebuilding them.
		/// </summary>
		public const string BETA = "https://wsbeta.shipping-api.example:443/web-services/locs";
		public const string PRODUCTION = "https://ws.shipping-api.example:443/web-services/locs";
	}
}
