/*
 * Defines a table of export requests and the context that reaches it, opened only on a connection
 * the caller supplies. Each ExportOnDemand row records its integration, a serialized set of field
 * values, an object type and a tracking key. It also carries flags for whether it has been
 * exported or deleted.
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
    public class ExportOnDemandEntities : BaseContext<ExportOnDemandEntities>
    {
        public DbSet<ExportOnDemand> ExportOnDemands { get; set; }
        public ExportOnDemandEntities(DbConnection con) : base(con, true) { }
    }

    public class ExportOnDemand
    {      
        [Required, Key]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }
        /// <summary>
        /// MaxLength with no number marks the column as the provider's largest text type, so
        /// FieldValues has no length cap, unlike the 100- and 400-character columns below.
        /// </summary>
        [MaxLength]
        public string FieldValues { get; set; }    
        public int IntegrationID { get; set; }
        public bool Exported { get; set; }        
        public DateTime? LastExportedTime { get; set; }        
        public bool Deleted { get; set; }

        [MaxLength(100)]
        public string UniqueIDOrTrackingNumber { get; set; }
        [MaxLength(400)]
        public string ObjectType { get; set; }


        /// <summary>
        /// New rows start with IntegrationID -1 until a caller assigns one, empty strings rather
        /// than nulls in the text columns, and InsertDate taken from local time, not UTC.
        /// </summary>
        public ExportOnDemand()
        {
            InsertDate = DateTime.Now;
            FieldValues = "";
            IntegrationID = -1;
            Exported = false;
            Deleted = false;
            UniqueIDOrTrackingNumber = "";
            LastExportedTime = null;
            ObjectType="";
        }
    }
}
