/*
 * Holds two independent settable flags, one for SPEEDTeam and one for PriraVik users.
 */
namespace PriraVik.Desktop.ModuleManager.Services
{
    public interface IModuleManagerAuthenticatedUser
    {
        bool SPEEDTeamAuthenticated { get; set; }
        bool PriraVikUserAuthenticated { get; set; }

    }

}
