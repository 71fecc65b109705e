/*
 * Holds two parallel connection settings sets, production and stage, each pairing a token endpoint
 * and client credentials with an upsert host endpoint.
 */
namespace PriraVik.Reporting.Service.BusinessObjects

{
    public static class Constants
    {
        public const string OktaTokenURIProd = "https://auth.example/oauth2/default/v1/token";
        public const string HostURIProd = "https://api.example/odata/DeviceUpsert";
        public const string OktaClientIDProd = "<prod-client-id>";
        public const string OktaClientSecretProd = "<prod-client-secret>"; 

        /// <summary>
        /// The stage set mirrors the production set field for field, so a new setting needs adding
        /// to both.
        /// </summary>
        public const string OktaTokenURIStage = "https://auth-stage.example/oauth2/default/v1/token";
        public const string HostURIStage = "https://api-stage.example/odata/DeviceUpsert";
        public const string OktaClientIDStage = "<stage-client-id>";
        public const string OktaClientSecretStage = "<stage-client-secret>";
    }
}
