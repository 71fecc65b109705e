using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A settings file (XML, stored Base64 or plain) that belongs to a data source.
    /// </summary>
    public class DataSourceSettingsFile : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(100)]
        public string Name { get; set; }

        [Required, MaxLength(100)]
        public string SettingType { get; set; }

        [MaxLength(100)]
        public string SubType { get; set; }

        public string XML { get; set; }

        public DateTime InsertDate { get; set; }

        public int? DataSourceID { get; set; }

        [ForeignKey("DataSourceID")]
        public virtual ProviderSource DataSource { get; set; }
    }
}
