/*
 * Gives the module's unique GUID and builds the secured menu description whose key and name are
 * registered as the module's security root and used to gate the setup screen.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Models
{
    public class Security
    {
        public const string GUID = "40C1F06D-18E0-4B34-A7AF-1A754E1611A9";

        public static SecuredKeyDescription Menu
        {
            get
            {
                SecuredKeyDescription result = new SecuredKeyDescription();
                result.Key = "PriraVik.Desktop.ScanGun_SF61_c7f69c0c-b6db-41be-885e-731763e3f8e0";
                result.Name = "Scan Gun Settings";
                return result;
            }
        }
    }
}
