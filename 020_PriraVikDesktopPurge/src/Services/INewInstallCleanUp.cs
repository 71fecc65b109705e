/*
 * Extends IModuleCatalogCleaner with two CleanShells overloads; PurgeService calls the one taking
 * a count.
 */
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Purge.Services
{
    public interface INewInstallCleanUp : IModuleCatalogCleaner
    {
        new void CleanShells();
        void CleanShells(int toKeep);
    }
}
