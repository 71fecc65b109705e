using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the image table.
    /// </summary>
    public class ImageEntities : PriraVik.Database.BaseDBContext.BaseContext<ImageEntities>
    {
        public DbSet<Image> Images { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public ImageEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
