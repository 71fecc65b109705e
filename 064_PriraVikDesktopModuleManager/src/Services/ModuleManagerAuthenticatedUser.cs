/*
 * Holds two authentication flags, both false until a caller sets them; nothing in this class
 * checks them.
 */
namespace PriraVik.Desktop.ModuleManager.Services
{
    public class ModuleManagerAuthenticatedUser : IModuleManagerAuthenticatedUser 
    {
        public bool SPEEDTeamAuthenticated { get; set; }
        public bool PriraVikUserAuthenticated { get; set; }
        public ModuleManagerAuthenticatedUser()
        { 
            SPEEDTeamAuthenticated = false;
            PriraVikUserAuthenticated = false;     
        }
    }
}
