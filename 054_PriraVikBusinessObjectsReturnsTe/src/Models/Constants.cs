/*
 * Holds the sandbox and production addresses for the token and upload services, plus the client
 * id, client secret and org name that the token service sends with each token request.
 */
namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class Constants
    {
        public const string SANDBOX_TOKEN_URI = "https://api-sandbox.supplychain.example/api/sandbox/fsc/oauth2/token";
        public const string SANDBOX_UPLOAD_URI = "https://api-sandbox.supplychain.example/api/sandbox/v1/items";

        public const string PROD_TOKEN_URI = "https://connect.supplychain.example/api/fsc/oauth2/token";
        public const string PROD_UPLOAD_URI = "https://connect.supplychain.example/api/v1/items";

        public const string CLIENT_SECRET = "YOUR_CLIENT_SECRET";
        public const string CLIENT_ID = "YOUR_CLIENT_ID";
        public const string ORG_NAME = "YOUR_ORG_NAME";
    }
}
