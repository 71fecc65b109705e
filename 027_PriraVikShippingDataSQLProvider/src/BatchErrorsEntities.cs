using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Context over the shipping batch error table, built on a connection the caller supplies.
    /// </summary>
    public class BatchErrorsEntities : BaseContext<BatchErrorsEntities>
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<ShippingBatchError> ShippingBatchErrors { get; set; }

        public BatchErrorsEntities(DbConnection con) : base(con, true)
        {
            System.Data.Entity.Database.SetInitializer<BatchErrorsEntities>(new NoDatabaseInitializer<BatchErrorsEntities>());
        }
    }
}
