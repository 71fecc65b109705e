/*
 * Exposes a fixed identifier constant and a Menu property that builds a secured key description
 * from two fixed strings.
 */
namespace PriraVik.Desktop.MIBEVIO.Models
{
    /// <summary>
    /// Security Modle for the MIBEVIO project
    /// </summary>
    public class Security
    {
        public const string GUID = "a1c5959d-3c46-40e2-a3de-4ac4424acd6d";

        public static PriraVik.Client.Infrastructure.Security.SecuredKeyDescription Menu
        {
            get
            {
                // Each read of Menu creates a new instance, so changes made by one caller never
                // reach later reads.
                PriraVik.Client.Infrastructure.Security.SecuredKeyDescription tax = new PriraVik.Client.Infrastructure.Security.SecuredKeyDescription();
                tax.Key = "PriraVik.Desktop.MIBEVIO_16847e85-3ae3-4512-8c03-c523ece18ed4";
                tax.Name = "PriraVik.Desktop.MIBEVIO";
                return tax;
            }
        }
    }
}
