using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// A named settings file (XML, stored Base64 or plain) of one setting type and sub type.
    /// </summary>
    public class SettingsFile : BaseSecuredItem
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
    }
}
