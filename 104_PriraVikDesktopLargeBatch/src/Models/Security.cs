/*
 * Supplies the module's security identifiers: a fixed GUID constant and the key description used
 * for its menu.
 */
using PriraVik.Client.Infrastructure.Utility.Admin;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.LargeBatch.Models
{
    public class Security
    {
        public const string GUID = "19aff707-0551-4e6f-90a4-69f4d9ef2068";

        public static SecuredKeyDescription Menu
        {
            get
            {
                // A new SecuredKeyDescription is built on every read, so changes made to one
                // returned object do not reach the next. Its Key is the module name joined to a
                // fixed suffix by an underscore.
                SecuredKeyDescription securedKeyDescription = new SecuredKeyDescription();
                securedKeyDescription.Key = "PriraVik.Desktop.LargeBatch" + "_4470b4b8-0f47-40fa-9735-b8a9c51d1a82";
                securedKeyDescription.Name = "PriraVik.Desktop.LargeBatch";
                return securedKeyDescription;
            }
        }
    }
}
