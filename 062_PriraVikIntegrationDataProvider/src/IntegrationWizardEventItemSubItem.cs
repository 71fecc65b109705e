/*
 * Defines the sub-item table holding the pieces of a wizard event. Each piece has a serialized
 * object, its type name, a join kind, an optional sort position and a per-item identifier. Every
 * sub-item belongs to one IntegrationWizardEvent through EventID, and the context exposes only
 * this table.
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
    public class IntegrationWizardEventSubItemEntities : BaseContext<IntegrationWizardEventSubItemEntities>
    {
        public DbSet<IntegrationWizardEventSubItem> IntegrationWizardEventSubItems { get; set; }
        public IntegrationWizardEventSubItemEntities(DbConnection con) : base(con, true) { }
    }

    /// <summary>
    /// Serializable lets instances pass through serializers that require the attribute.
    /// </summary>
    [Serializable()]
    public class IntegrationWizardEventSubItem
    {      
        [Required, Key]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }

        [MaxLength]
        public string ObjectXML { get; set; }
        [MaxLength(400)]
        public string ObjectType { get; set; }//full name
        public int SubType { get; set; }
        public int JoinType { get; set; }//HeaderName = "Start Join", HeaderName = "Left Join", HeaderName = "Inner Join", HeaderName = "Right Join"

        [MaxLength(200)]
        public string Description { get; set; }
        [MaxLength(90)]
        public string UniqueID { get; set; }//random number generated for each item; this is used for joining
        public int EventID { get; set; }

        [ForeignKey("EventID")]
        public IntegrationWizardEvent Event { get; set; }
        /// <summary>
        /// Nullable, so rows without an explicit order keep null.
        /// </summary>
        public int? SortIndex { get; set; }

        /// <summary>
        /// ObjectType defaults to "System.String" and UniqueID to the placeholder "NA" until a
        /// caller supplies one; JoinType and EventID stay 0.
        /// </summary>
        public IntegrationWizardEventSubItem()
        {
            InsertDate = DateTime.Now;
            ObjectType = typeof(string).FullName;
            SubType = 79;//memo
            UniqueID = "NA";
            SortIndex = null;
        }
    }
}
