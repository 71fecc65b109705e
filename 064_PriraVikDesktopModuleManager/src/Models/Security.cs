using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public class Security
    {
        // do not change - used in sclass where verify is done on folder
        public const string GUID = "FeatureManager_411b-ac76-3c66eeebe480";

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription
                {
                    Key = GUID,
                    Name = "Menu: Feature Manager"
                };
            }
        }
    }
}
