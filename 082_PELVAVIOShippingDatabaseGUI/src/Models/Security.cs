/*
 * Describes the secured keys for the addresses, articles and consignment numbers databases, each
 * pairing a fixed key string with a readable name, plus a GUID constant. Every property getter
 * builds a new SecuredKeyDescription on each read, so callers get separate instances and changes
 * to one do not affect later reads.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public static class Security
    {

        public static SecuredKeyDescription PELVAVIOAddresses
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "PELVAVIOAddresses_1E63246F-5769-4DF8-AB39-7287228A1CAC",
                    Name = "PELVAVIO Addresses Database"
                };
            }
        }

        public static SecuredKeyDescription PELVAVIOArticles
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "PELVAVIOArticles_1E63246F-5769-4DF8-AB39-7287228A1CAC",
                    Name = "PELVAVIO Articles Database"
                };
            }
        }

        public static SecuredKeyDescription PELVAVIOConsignmentNumbers
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "PELVAVIOConsginment_1E63246F-5769-4DF8-AB39-7287228A1CAC",
                    Name = "PELVAVIO Consignment Numbers Database"
                };

            }
        }
        /// <summary>
        /// As a const, this value is copied into any code that uses it at compile time.
        /// </summary>
        public const string GUID = "F98AE23C-5490-4995-B0FD-3AC2F0A7AD54";
    }

}
