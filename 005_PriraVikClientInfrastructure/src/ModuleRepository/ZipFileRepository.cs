using System.IO;
using System.IO.Compression;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    /// <summary>
    /// A module repository packed in one zip file (ModulePath): it is unpacked under the temp
    /// folder and read from there as a folder repository.
    /// </summary>
    public class ZipFileRepository : HTTPRepository
    {
        public ZipFileRepository(IEventAggregator eventAggregator) : base(eventAggregator) { }

        public override void SetRepositorySettings(ModuleRepositorySettingItem s)
        {
            if (s == null || !File.Exists(s.ModulePath))
            {
                base.SetRepositorySettings(s);
                return;
            }
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikRepository_" + s.UniqueID);
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            ZipFile.ExtractToDirectory(s.ModulePath, folder);
            ModuleRepositorySettingItem unpacked = s.GetItem();
            unpacked.ModulePath = folder + Path.DirectorySeparatorChar;
            base.SetRepositorySettings(unpacked);
        }
    }
}
