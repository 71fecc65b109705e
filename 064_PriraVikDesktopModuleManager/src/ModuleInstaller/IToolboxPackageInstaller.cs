/*
 * Declares the installer for downloaded packages. It installs modules, shells, core libraries,
 * help, EULAs and images, and reports each outcome as an InstallStatus. It also disables, deletes,
 * re-points and prunes installed modules recorded in a ModuleCatalog.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using System.Text;

namespace PriraVik.Desktop.ModuleManager.ModuleInstaller
{
    public interface IToolboxPackageInstaller
    {
        /// <summary>
        /// DisableAssemblies and AddInstalledPackageGroup exist only in the form that takes the
        /// catalog by ref.
        /// </summary>
        void DisableAssemblies(string fileName, string moduleName, ref ModuleCatalog catalog);
        void AddInstalledPackageGroup(InstalledModule m, ref ModuleCatalog catalog);


        /// <summary>
        /// A list of files gives a list of statuses, while InstallShell takes one file and returns
        /// one status. Log text goes into the caller's StringBuilder.
        /// </summary>
        List<InstallStatus> InstallModules(List<DownloadFile> files, ref StringBuilder sbLog);
        InstallStatus InstallShell(DownloadFile files, ref StringBuilder sbLog);

        List<InstallStatus> InstallCoreLibrary(List<DownloadFile> files, ref StringBuilder sbLog);



        /// <summary>
        /// Each catalog operation from here on has one overload that takes the catalog by ref and
        /// one that takes no catalog.
        /// </summary>
        void DisableModules(string moduleID, ref ModuleCatalog catalog);
        void DisableModules(string moduleID);

        void DeleteInstalledModule(string moduleID, ref ModuleCatalog catalog);
        void DeleteInstalledModule(string moduleID);


        void UpdateModulesRepository(string modulePackageID, string repositoryID);
        void UpdateModulesRepository(string modulePackageID, string repositoryID, ref ModuleCatalog catalog);


        void ResetRepositoriyIDs();
        void ResetRepositoriyIDs(ref ModuleCatalog catalog);


        void DeleteOldModules();
        /// <summary>
        /// This overload also takes a log builder, which its no-argument twin lacks.
        /// </summary>
        void DeleteOldModules(ref ModuleCatalog catalog, ref StringBuilder sb);



        /// <summary>
        /// Help, EULA and image installs each have an overload with a log builder and one without
        /// it.
        /// </summary>
        List<InstallStatus> InstallHelp(List<DownloadFile> item);
        List<InstallStatus> InstallHelp(List<DownloadFile> item, ref StringBuilder sbLog);

        List<InstallStatus> InstallEULAs(List<DownloadFile> item);
        List<InstallStatus> InstallEULAs(List<DownloadFile> item, ref StringBuilder sbLog);


        List<InstallStatus> InstallImages(List<DownloadFile> item);
        List<InstallStatus> InstallImages(List<DownloadFile> item, ref StringBuilder sbLog);
    }



}
