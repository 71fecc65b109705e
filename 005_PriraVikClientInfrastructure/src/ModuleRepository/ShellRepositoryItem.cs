/*
 * Describes a shell version offered by a repository, by file name and version. PublishDate
 * defaults to five hundred years before construction time, so an unset date compares earlier than
 * any real one.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class ShellRepositoryItem
    {
        public ShellRepositoryItem()
        {
            PublishDate = DateTime.Now.AddYears(-500);
            FileName = "";
            ShellVersion = new ModuleVersion();
        }
        public DateTime PublishDate { get; set; }
        public string FileName { get; set; }
        public ModuleVersion ShellVersion { get; set; }
    }
}
