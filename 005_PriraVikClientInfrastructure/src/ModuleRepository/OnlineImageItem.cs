/*
 * Describes one image published online by file name, GUID string, description and a publish date
 * that stays null until set.
 */
using System;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class OnlineImageItem
    {
        public OnlineImageItem()
        {
            FileName = "";
            PublishDate = null;
            ImageGUID = "";
            Description = "";
        }
        public string FileName { get; set; }
        public DateTime? PublishDate { get; set; }
        public string ImageGUID { get; set; }
        public string Description { get; set; }

    }
}
