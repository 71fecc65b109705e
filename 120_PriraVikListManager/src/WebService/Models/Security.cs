/*
 * Holds the module's fixed identity: a GUID that ModuleBootstrapper reports as ModuleUniqueGUID,
 * and a Menu property that builds a fresh SecuredKeyDescription with a fixed key and name on every
 * read.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.ListManager.WebService.Models
{
    public class Security
    {
        public const string GUID = "19aff707-0551-4e6f-90a4-69f4d9ef2068";
         public static SecuredKeyDescription Menu
        {
            get
            {
                var keyDescription = new SecuredKeyDescription();
                keyDescription.Key = "PriraVik.ListManager.WebServiceb8-0f47-40fa-9735-b8a9c51d1a82";
                keyDescription.Name = "PriraVik.ListManager.WebService";
                return keyDescription;
            }
        }
    }
}
