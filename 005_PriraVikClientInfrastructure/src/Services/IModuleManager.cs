/*
 * Has one operation, which opens the module manager.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IModuleManager
    {
        void OpenManager();
    }
}
