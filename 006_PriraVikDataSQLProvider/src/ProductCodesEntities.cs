using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the product code table.
    /// </summary>
    public class ProductCodesEntities : PriraVik.Database.BaseDBContext.BaseContext<ProductCodesEntities>
    {
        public DbSet<ProductCode> ProductCodes { get; set; }

        public ProductCodesEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
