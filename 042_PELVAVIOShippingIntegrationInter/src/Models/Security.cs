/*
 * Holds the module's security constants. The Menu property builds a new SecuredKeyDescription on
 * each read, pairing a fixed key string with the module name. The constructor sets nothing.
 */
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Languages.Resources;
namespace PELVAVIO.Shipping.IntegrationInteraction.Models
{
    public class Security
    {
        public const string GUID = "b47ee55b-b85e-4d57-aca8-b2e6e21a6a61";
        /// <summary>
        /// Top Level Menu Security
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription sec = new SecuredKeyDescription();
                sec.Key = "PELVAVIO.Shipping.IntegrationInteraction_2a2352e0-22b2-4151-ab70-c0fe239796ea";

                sec.Name = ModuleName.Name;
                return sec;
            }
        }
        public Security()
        {

        }


    }
}
