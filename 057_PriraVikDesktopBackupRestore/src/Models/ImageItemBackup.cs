/*
 * Serializable backup record for a named image at a file path; a new instance starts with an empty
 * name and path and the png image type.
 */
using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    [Serializable()]
    public class ImageItemBackup
    {
        public string UniqueName { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public BusinessObjects.ImageTypes ImageType { get; set; }
        public ImageItemBackup()
        {
            Name = "";
            Path = "";
            ImageType = BusinessObjects.ImageTypes.png;
        }
    }
}
