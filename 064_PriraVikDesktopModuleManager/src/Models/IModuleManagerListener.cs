// ModuleManagerModule registers ModuleManagerListener under it.
namespace PriraVik.Desktop.ModuleManager.Models
{
    public interface IModuleManagerListener
    {
    }
}
