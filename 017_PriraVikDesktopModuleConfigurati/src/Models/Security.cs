// The module's secured item, whose key the admin menu entry and
// the configuration screen share (as 009's and 020's Security classes).
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public class Security
    {
        public const string GUID = "c0a538f3-a45b-4888-b56e-8e8a42e819e2";

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "PriraVik.Desktop.ModuleConfigurationRepair_" + GUID,
                    Name = "PriraVik.Desktop.ModuleConfigurationRepair"
                };
            }
        }
    }
}
