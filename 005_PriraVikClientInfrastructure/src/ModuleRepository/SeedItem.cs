/*
 * Describes one seed file available for download. It holds file name, descriptions, an ID and a
 * nullable publish date. Required defaults to true.
 */
using System;
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class SeedItem
    {
        public SeedItem()
        {
            FileName = "";
            Description = "";
            SeedID = "";
            PublishDate = null;
            DescriptiveText = "";
            Required = true;
        }
        public string FileName { get; set; }
        public string Description { get; set; }
        public string SeedID { get; set; }
        public DateTime? PublishDate { get; set; }
        public string DescriptiveText { get; set; }
        public bool Required { get; set; }
    }
}
