namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// Compares the installed version of a module with the version online in a chosen repository,
    /// and downloads from that repository.
    /// </summary>
    public interface IDownloadSpecificPackage
    {
        /// <summary>
        /// Handles checking what is installed.
        /// </summary>
        /// <param name="moduleID">The module ID.</param>
        /// <returns>ModuleVersion.</returns>
        ModuleVersion CheckInstalledPackageVersion(string moduleID);

        /// <summary>
        /// Checks the online package version.
        /// </summary>
        /// <param name="moduleID">The module ID.</param>
        /// <param name="location">The location.</param>
        /// <returns>ModuleVersion.</returns>
        ModuleVersion CheckOnlinePackageVersion(string moduleID, RepoLocation location);

        /// <summary>
        /// Downloads the newer version of a module from the given repository.
        /// </summary>
        void DownloadModuleUpdate(string moduleID, RepoLocation location);

        void DownloadFromRepository(string moduleID, RepoLocation location);
    }
}
