/*
 * Holds fixed security identifiers for the shipping interaction module: a GUID constant and a Menu
 * key description.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public class Security
    {
        public const string GUID = "e356ecc1-982f-474d-97db-8bf44799e31a";
        /// <summary> 
        /// secured key and description for PriraVik Integration Interactions module
        /// </summary>
        public static PriraVik.Client.Infrastructure.Security.SecuredKeyDescription Menu
        {
            // Each read builds a new SecuredKeyDescription, so a caller that changes Key or Name
            // does not affect later reads.
            get
            {
                PriraVik.Client.Infrastructure.Security.SecuredKeyDescription s = new PriraVik.Client.Infrastructure.Security.SecuredKeyDescription();
                s.Key = "PriraVik.Desktop.Integration.Wizard.ShippingInteraction_27b54f11-c398-4450-9af5-8c3fe2a6021b";
                s.Name = "PriraVik.Desktop.Integration.Wizard.ShippingInteraction";

                return s;
            }
        }
    }
}
