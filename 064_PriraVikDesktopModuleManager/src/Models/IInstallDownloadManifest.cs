/*
 * Declares installation from a manifest file named by a string argument.
 */
namespace PriraVik.Desktop.ModuleManager.Models
{
    public interface IInstallDownloadManifest
    {
        void Install(string manifestFile);
    }
}
