/*
 * Extends catalog cleaning with removal of old shell versions, optionally choosing how many to
 * keep.
 */
using PriraVik.Client.Infrastructure.Services;


namespace PriraVik.Desktop.ModuleCatalogCleaner.Services
{
    public interface INewInstallCleanUp  : IModuleCatalogCleaner
    {
        void CleanShells();
        void CleanShells(int toKeep);
    }
}
