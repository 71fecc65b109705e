/*
 * Entity Framework context that exposes user and group sets over a database connection the caller
 * supplies.
 */
using PriraVik.Database.BaseDBContext;
using System.Data.Entity;

namespace ToolboxCoreDatabase.Models
{
  public class CustomSQLProviderEntities : BaseContext<CustomSQLProviderEntities>
  {
    /// <summary>
    /// The connection comes from the caller rather than from a configured connection string.
    /// </summary>
    public CustomSQLProviderEntities(System.Data.Common.DbConnection con)
      : base(con, true)
    {
    }

    public DbSet<User> Users
    {
      get;
      set;
    }

    public DbSet<Group> Groups
    {
      get;
      set;
    }

  }
  
}
