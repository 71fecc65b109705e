using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A stored data source definition: its type, name, unique id and the encrypted XML of the
    /// source (the same table as 062's ProviderSource).
    /// </summary>
    public class ProviderSource : BaseSecuredItem
    {
        [Key]
        public int ProviderID { get; set; }

        [Required]
        public DateTime InsertDate { get; set; }

        [Required, MaxLength(150)]
        public string DataSourceType { get; set; }

        public string EncryptedDataSource { get; set; }

        [Required, MaxLength(150)]
        public string Name { get; set; }

        [Required, MaxLength(45)]
        public string UniqueProviderGUID { get; set; }

        public ProviderSource()
        {
            InsertDate = DateTime.Now;
            DataSourceType = "Unknown";
            EncryptedDataSource = "";
            UniqueProviderGUID = "";
        }
    }
}
