// The contract that ModuleManagerModule registers DownloadListener under, as a
// singleton it resolves at once so that the listener subscribes to the download events.
namespace PriraVik.Desktop.ModuleManager.Services
{
    public interface IDownloadListener
    {
    }
}
