// ModuleManagerModule registers DownloadListener under it.
namespace PriraVik.Desktop.ModuleManager.Services
{
    public interface IDownloadListener
    {
    }
}
