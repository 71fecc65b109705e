using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the freight line items.
    /// </summary>
    public class LTLItemsEntities : PriraVik.Database.BaseDBContext.BaseContext<LTLItemsEntities>
    {
        public DbSet<LTLItem> LTLItems { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public LTLItemsEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
