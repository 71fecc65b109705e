/*
 * Defines the Integration table, the parent that mappings, wizard events and export requests point
 * to by IntegrationID. Its context exposes it alongside users and groups so the optional owner
 * relations can be loaded. An integration can belong to a user, a group or neither, since both
 * keys are nullable.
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
    public class IntegrationEntities : BaseContext<IntegrationEntities>
    {
        public DbSet<Integration> Integrations { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public IntegrationEntities(DbConnection con) : base(con, true) { }
    }

    public class Integration
    {      
        [Required, Key]
        public int ID { get; set; }
        [Required]
        public DateTime ModifyDate { get; set; }
        /// <summary>
        /// Required plus MinLength(1) means the empty Name set by the constructor must be replaced
        /// before Entity Framework validation lets the row be saved.
        /// </summary>
        [Required, MinLength(1), MaxLength(140)]
        public string Name { get; set; }

        public int? UserID { get; set; }

        /// <summary>
        /// Single-character column; the constructor sets "I", and any other code stored here must
        /// also fit in one character.
        /// </summary>
        [MaxLength(1)]
        public string BatchOrIntegration { get; set; }
        public int? GroupID { get; set; }
        /// <summary>
        /// UserRelation and GroupRelation are virtual, so Entity Framework can lazy-load them
        /// through proxies when proxies are enabled.
        /// </summary>
        [ForeignKey("UserID")]
        public virtual User UserRelation { get; set; }
        [ForeignKey("GroupID")]
        public virtual Group GroupRelation { get; set; }

        [MaxLength(1)]
        public string Visible { get; set; }

        /// <summary>
        /// ModifyDate is left at its default here, so callers set it before saving.
        /// </summary>
        public Integration()
        {
            Name = "";
            UserID = null;
            GroupID = null;
            BatchOrIntegration = "I";
            Visible = "Y";
        }
    }
}
