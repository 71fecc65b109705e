/*
 * Declares a package installer that takes compressed-file and core-library install objects rather
 * than download files. It also adds modules and installed packages, writes schema-update flags per
 * assembly name, and disables, deletes and re-points modules without any catalog argument.
 */
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Obsolete without a message or error flag, so uses are flagged but still build.
    /// </summary>
    [System.Obsolete]
    public interface IPackageInstall
    {
        void DeleteOldModules();
        InstallStatus InstallCompressedFiles(InstallCompressedFiles Files);

        void AddInstalledPackageGroup(InstalledModule m);

        void AddModule(Modules.Module m);

        void WriteDatabaseSchemaUpdateFlag(string assemblyName);
        void WriteDatabaseSchemaUpdateFlag(string assemblyName, bool dev);
        void DisableAssemblies(string fileName, string moduleName);
        void AddInstalledPackage(InstalledPackage package);

        void DisableModules(string moduleID);
        void DeleteInstalledModule(string moduleID);

        InstallStatus InstallShell(InstallCompressedFiles files);
        InstallStatus InstallCoreLibrary(InstallCoreLibraryItem coreItem);
        void UpdateModulesRepository(string modulePackageID, string repositoryID);
        void ResetRepositoriyIDs();
    }
}
