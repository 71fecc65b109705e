/*
 * Defines a table that ties a block of XML and a short description to one integration. Its context
 * exposes only that table, on a connection the caller supplies.
 */
using System;
using System.Data.Common;
using PriraVik.Database.BaseDBContext;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Settings;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Integration.DataProvider
{
    public class IntegrationEventMappingEntities : BaseContext<IntegrationEventMappingEntities>
    {
        public DbSet<IntegrationEventMapping> IntegrationEventMappings { get; set; }
        public IntegrationEventMappingEntities(DbConnection con) : base(con, true) { }
    }

    public class IntegrationEventMapping
    {      
        [Required, Key]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }

        [MaxLength]
        public string XML { get; set; }
        [MaxLength(400)]//Common description, integrationName,eventname
        public string Description { get; set; }
        public int IntegrationID { get; set; }

        /// <summary>
        /// Not virtual, so this navigation is not lazy-loaded; callers need Include or an explicit
        /// load to fill it.
        /// </summary>
        [ForeignKey("IntegrationID")]
        public Integration Integration { get; set; }

        /// <summary>
        /// XML and IntegrationID are not initialized, so a new row has null XML and IntegrationID 0
        /// until set.
        /// </summary>
        public IntegrationEventMapping()
        {
            InsertDate = DateTime.Now;
            Description = "";
        }
    }
}
