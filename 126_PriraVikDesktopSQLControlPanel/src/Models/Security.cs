using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.SQLControlPanel.Models
{
    public class Security
    {
        //Shared by all modules of this type, is the module family type which allows accessing to all modules of this type, if needed
        //Run Tools | GUID Creator to create a new GUID but to keep the form consistent use this method
        public const string GUID = "369041ff-9393-45f8-9011-0f8f628b73c6";

        /// <summary>
        /// Define all of the secured options in the module here, then add them to the registry in the ModuleBoostrapper Initialize()
        /// </summary>
        public static SecuredKeyDescription Menu
        {
            // Every read builds a new instance with equal values. The Key is also the SecurityKey
            // of the Database Console screen, so registering and checking use one string.
            get
            {
                return new SecuredKeyDescription()
                {
                    //Needs to be unique to each module, is the security key for this module
                    Key = "PriraVik.Desktop.SQLControlPanel" + "_" + "9771cd6e-cc6d-47d1-9db5-2e855f8cccc6",
                    //The assembly name of the module
                    Name = "PriraVik.Desktop.SQLControlPanel"
                };
            }
        }
    }
}
