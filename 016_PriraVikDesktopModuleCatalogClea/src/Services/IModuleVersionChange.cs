/*
 * Contract for reading the catalog's modules and installed package groups, and for moving an
 * installed module to another version.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;


namespace PriraVik.Desktop.ModuleCatalogCleaner.Services
{
    public interface IModuleVersionChange
    {
        List<Module> GetModuleList();
        List<InstalledModule> GetPackageGroups();
        void ChangeVersion(InstalledModule m, ModuleVersion version);
    }
}
