/*
 * Three parameterless calls that show settings, services and EDI setup screens.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface INewInstallGUIModules
    {
        void ShowSettings();
        void ShowServices();
        void ShowEDISetup();
    }
}
