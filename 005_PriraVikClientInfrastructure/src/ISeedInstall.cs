namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// What a downloaded compressed file holds, and so where it is installed.
    /// </summary>
    public enum FileInstallType
    {
        Module,
        Library,
        Seed,
        Shell,
        // A downloaded database update (the module manager's name for it) is a seed.
        DBScripts = Seed
    }
}

namespace PriraVik.Client.Infrastructure
{
    /// <summary>
    /// Installs a downloaded compressed file (module, library, seed, shell or database scripts).
    /// </summary>
    public interface IInstallSeed
    {
        void InstallCompressedFile(string fileName, PriraVik.Client.Infrastructure.ModuleRepository.SeedItem item, string jobID = "", FileInstallType installType = FileInstallType.Module);
    }
}
