// The contract that ModuleManagerModule registers ModuleManagerListener under, as a
// singleton it resolves at once so that the listener subscribes to its event.
namespace PriraVik.Desktop.ModuleManager.Models
{
    public interface IModuleManagerListener
    {
    }
}
