/*
 * Describes a downloaded seed entry stored by LocalSeedList, which matches entries by Path. It
 * holds path, name, ID, description, nullable download and seed dates, and a class-library flag.
 */
using System;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class SeedRepositoryItem
    {
        public SeedRepositoryItem()
        {
            Path = "";
            Name = "";
            ID = "";
            DownloadDate = null;
            SeedDate = null;
            ClassLibrary = false;
            Description = "";
        }
        public string Path { get; set; }
        public string Name { get; set; }
        public string ID { get; set; }
        public DateTime? DownloadDate { get; set; }
        public DateTime? SeedDate { get; set; }
        public bool ClassLibrary { get; set; }
        /// <summary>
        /// Always the opposite of ClassLibrary; it has no setter, so it changes only through
        /// ClassLibrary.
        /// </summary>
        public bool IsFile { get { return !ClassLibrary; } }
        public string Description { get; set; }
    }
}
