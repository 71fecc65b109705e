/*
 * Defines the data source table, where each row holds a type label, a name, a GUID string and the
 * source details kept in EncryptedDataSource. A source may be owned by a user or a group, and its
 * context exposes users and groups so those relations can be loaded. Mappings link here through
 * ProviderID.
 */
using System;
using System.Data.Common;
using PriraVik.Database.BaseDBContext;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Integration.DataProvider.Data
{
    public class ProviderSourceEntities : BaseContext<ProviderSourceEntities>
    {
        public DbSet<ProviderSource> ProviderSources { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public ProviderSourceEntities(DbConnection con) : base(con, true) { }
    }

    public class ProviderSource
    {      
        [Required, Key]
        public int ProviderID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }
        /// <summary>
        /// Required with a length of three to 150 characters; the constructor's "Unknown" default
        /// satisfies it.
        /// </summary>
        [Required, MinLength(3), MaxLength(150)]
        public string DataSourceType { get; set; }
        [MaxLength]
        public string EncryptedDataSource { get; set; }        
        [Required,MaxLength(150)]
        public string Name { get; set; }
        /// <summary>
        /// Required rejects empty strings by default, so the empty default from the constructor,
        /// like the null Name, must be replaced before saving.
        /// </summary>
        [Required, MaxLength(45)]
        public string UniqueProviderGUID { get; set; }

        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        [ForeignKey("UserID")]
        public virtual User UserRelation { get; set; }
        [ForeignKey("GroupID")]
        public virtual Group GroupRelation { get; set; }

        /// <summary>
        /// ProviderID stays 0 and Name null until set; InsertDate uses local time.
        /// </summary>
        public ProviderSource()
        {
            InsertDate = DateTime.Now;
            DataSourceType = "Unknown";
            EncryptedDataSource = "";
            UniqueProviderGUID = "";
        }
    }
}
