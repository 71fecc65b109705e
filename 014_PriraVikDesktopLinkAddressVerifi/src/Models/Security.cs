/*
 * Security identifiers for the module: a fixed GUID constant, and a Menu property that builds a
 * new SecuredKeyDescription with a fixed key and name on every read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Link.AddressVerification.Models
{
    public class Security
    {
        public const string GUID = "b7cbd0a3-e557-40c0-9882-a5181d73a1ba";

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription { Key = "PriraVik.Desktop.Link.AddressVerification_3bb0e21d-48bd-444f-904e-774297712d11", Name = "PriraVik.Desktop.Link.AddressVerification" };
            }
        }
    }
}
