/*
 * Defines the mapping table that stores, per integration, the type being imported or exported and
 * the XML describing its fields, relationships and simple file layout. Each mapping points to an
 * Integration and may point to a ProviderSource through the nullable DataSourceID. The context on
 * top exposes only this table and opens on a connection the caller passes in.
 */
using System;
using System.Data.Common;
using PriraVik.Database.BaseDBContext;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;
using System.ComponentModel.DataAnnotations;
using PriraVik.Integration.DataProvider.Data;

namespace PriraVik.Integration.DataProvider
{
    public class IntegrationSettingFileEntities : BaseContext<IntegrationSettingFileEntities>
    {
        public DbSet<IntegrationMapping> IntegrationMappings { get; set; }
        public IntegrationSettingFileEntities(DbConnection con) : base(con, true) { }
    }

    public class IntegrationMapping
    {      
        [Required, Key]
        public int ID { get; set; }
        [Required]
        public DateTime ModifyDate { get; set; }
        /// <summary>
        /// ImportExport and ExportType are required single-character codes; the constructor seeds
        /// both with "N".
        /// </summary>
        [Required, MaxLength(1)]
        public string ImportExport { get; set; }
        [Required,MaxLength(1)]
        public string ExportType { get; set; }
        [MaxLength(400)]
        public string ExportKey { get; set; }
        /// <summary>
        /// Required rejects empty strings by default, so the empty TypeGUID, TypeName and
        /// Description set in the constructor must be replaced before validation passes on save.
        /// </summary>
        [Required, MaxLength(50)]
        public string TypeGUID { get; set; }
        [Required, MaxLength(400)]
        public string TypeName { get; set; }
        [Required, MaxLength(150)]
        public string Description { get; set; }
        [MaxLength]
        public string XML { get; set; }

        [MaxLength]
        public string RelationshipXML { get; set; }
        [MaxLength]
        public string SimpleFileXML { get; set; }

        public int? DataSourceID { get; set; }
        public int IntegrationID { get; set; }

        /// <summary>
        /// Forty characters holds the 36-character string Guid.ToString() produces in its default
        /// hyphenated form.
        /// </summary>
        [MaxLength(40)]
        public string UniqueIntegrationID { get; set; }

        [ForeignKey("DataSourceID")]
        public ProviderSource DataSource { get; set; }

        
        [ForeignKey("IntegrationID")]
        public Integration Integration { get; set; }


        /// <summary>
        /// Each new instance gets its own GUID string in UniqueIntegrationID unless a caller
        /// overwrites it, and ModifyDate uses local time.
        /// </summary>
        public IntegrationMapping()
        {
            TypeGUID = "";
            TypeName = "";
            ModifyDate = DateTime.Now;
            // A mapping saved without a direction is stored with the one-character None code.
            ImportExport = "N";
            XML = null;
            // The optional DataSourceID foreign key starts as null; set a real ProviderID to link a
            // data source.
            DataSourceID = null;
            IntegrationID = -1;
            Description = "";
            RelationshipXML = null;
            ExportType = "N";
            ExportKey = "";
            SimpleFileXML = null;
            UniqueIntegrationID = Guid.NewGuid().ToString();
        }
    }
}
