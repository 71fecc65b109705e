using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Context over the open ship index table, built on a connection the caller supplies.
    /// </summary>
    public class OpenShipIndexEntities : BaseContext<OpenShipIndexEntities>
    {
        public DbSet<OpenShipIndexItem> OpenShipIndexItems { get; set; }

        public OpenShipIndexEntities(DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<OpenShipIndexEntities>(new NoDatabaseInitializer<OpenShipIndexEntities>());
        }
    }

    /// <summary>
    /// One handed-out open ship index: its ID is the database part of a workstation's index, and
    /// the row keeps which machine asked for it and when.
    /// </summary>
    public class OpenShipIndexItem
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(200)]
        public string MachineName { get; set; }

        public DateTime CreateDate { get; set; }
    }
}
