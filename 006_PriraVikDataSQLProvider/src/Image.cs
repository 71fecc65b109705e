using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A stored image: its name, the path of its file and the ImageTypes name.
    /// </summary>
    public class Image : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(255)]
        public string Name { get; set; }

        [Required, MaxLength(700)]
        public string Path { get; set; }

        [Required, MaxLength(20)]
        public string ImageType { get; set; }
    }
}
