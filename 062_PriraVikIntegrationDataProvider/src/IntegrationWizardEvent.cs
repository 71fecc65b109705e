/*
 * Defines the wizard event table, where each row belongs to one integration and may carry the ID
 * of the event it listens for. Its context exposes only that table, on a connection the caller
 * supplies. Sub-items refer back to these rows through their EventID.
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
    public class IntegrationWizardEventEntities : BaseContext<IntegrationWizardEventEntities>
    {
        public DbSet<IntegrationWizardEvent> IntegrationWizardEvents { get; set; }
        public IntegrationWizardEventEntities(DbConnection con) : base(con, true) { }
    }

    public class IntegrationWizardEvent
    {                
        [Required, Key]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }

        [MaxLength(400)]//Common description, integrationName,eventname
        public string Description { get; set; }

        /// <summary>
        /// Up to 100 characters; the constructor leaves it null, so an event need not name a
        /// listened-for ID.
        /// </summary>
        [MaxLength(100)]
        public string ListeningEventID { get; set; }

        public int IntegrationID { get; set; }

        [ForeignKey("IntegrationID")]
        public Integration Integration { get; set; }

        /// <summary>
        /// IntegrationID is left at 0, so callers set it to an existing integration before saving
        /// for the foreign key to resolve.
        /// </summary>
        public IntegrationWizardEvent()
        {
            InsertDate = DateTime.Now;
            Description = "";
        }
    }
}
