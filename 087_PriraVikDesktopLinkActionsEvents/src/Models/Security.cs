/*
 * Holds this module's fixed identifiers: the GUID that ModuleBootstrapper reports as its unique
 * id, and the menu security key and name it registers.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public class Security
    {
        public const string GUID = "ec69e892-86d4-4928-bc5d-960b4b37ff7a";
        public static SecuredKeyDescription Menu
        {
            get
            {
                // A new instance with the same values is built on each access.
                SecuredKeyDescription sk = new SecuredKeyDescription()
                {
                    Key = "PriraVik.Desktop.Link.ActionsEvents.Time_6639e71a-6581-403f-a479-6c8acd3d0559",
                    Name = "PriraVik.Desktop.Link.ActionsEvents.Time",
                };
                return sk;
            }
        }
    }
}
