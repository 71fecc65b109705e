using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Entity Framework context over the address groups and their links to the address book.
    /// </summary>
    public class AddressGroupEntities : PriraVik.Database.BaseDBContext.BaseContext<AddressGroupEntities>
    {
        public DbSet<AddressGroup> AddressGroups { get; set; }
        public DbSet<AddressGroupMapping> AddressGroupMappings { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Group> Groups { get; set; }

        public AddressGroupEntities(DbConnection con) : base(con, true)
        {
        }
    }
}
