using System.Data.Common;
using System.Data.Entity;
using PriraVik.Database.BaseDBContext;

namespace PriraVik.Pickups.Data.SQLProvider.Entities
{
    /// <summary>
    /// Context over the pickup batch error table, built on a connection the caller supplies.
    /// </summary>
    public class BatchErrorsEntities : BaseContext<BatchErrorsEntities>
    {
        public DbSet<PickupBatchError> PickupBatchErrors { get; set; }

        public BatchErrorsEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
