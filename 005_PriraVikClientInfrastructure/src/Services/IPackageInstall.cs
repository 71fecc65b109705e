/*
 * Installs and cleans up packaged modules. It installs compressed files, the shell or a core
 * library, each returning an InstallStatus. It also records installed packages, groups and
 * modules, disables or deletes them, flags assemblies for a database schema update and maintains
 * repository ids.
 */
using System;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ModuleRepository;

using Module = PriraVik.Client.Infrastructure.Modules.Module;
namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Obsolete is set without an error flag, so any use of this interface draws a compiler warning
    /// rather than an error.
    /// </summary>
    [Obsolete]
    public interface IPackageInstall
    {
        void DeleteOldModules();

        InstallStatus InstallCompressedFiles(InstallCompressedFiles Files);

        void AddInstalledPackageGroup(InstalledModule m);

        /// <summary>
        /// Through the alias above, Module means PriraVik.Client.Infrastructure.Modules.Module.
        /// </summary>
        void AddModule(Module m);

        void WriteDatabaseSchemaUpdateFlag(string assemblyName);

        /// <summary>
        /// Same flag write as the single-argument form, with an extra dev flag.
        /// </summary>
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
