/*
 * Describes one shell version in the catalog by compressed file name and version. PublishDate
 * defaults to five hundred years before construction time, so an unset date compares earlier than
 * any real one.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class ShellCatalogItem
    {
        public ShellCatalogItem()
        {
            PublishDate = DateTime.Now.AddYears(-500);
            ShellCompressedFile = "";
            ShellVersion = new ModuleVersion();
        }
        public DateTime PublishDate { get; set; }
        public string ShellCompressedFile { get; set; }
        public ModuleVersion ShellVersion { get; set; }
    }
}
