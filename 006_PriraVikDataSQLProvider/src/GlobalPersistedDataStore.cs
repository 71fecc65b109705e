using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// One globally stored object: its unique key, the full name of its type and its XML, with the
    /// machine and time of the last write.
    /// </summary>
    public class GlobalPersistedDataStore
    {
        [Key]
        public int ID { get; set; }

        public DateTime InsertDate { get; set; }

        [Required, MaxLength(500)]
        public string Key { get; set; }

        [MaxLength(500)]
        public string ObjectType { get; set; }

        public string XML { get; set; }

        [MaxLength(100)]
        public string MachineName { get; set; }
    }
}
