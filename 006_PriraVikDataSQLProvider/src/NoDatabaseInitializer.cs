using System.Data.Entity;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Does nothing on initialization, so a context never creates or changes the schema itself:
    /// the migrations (UpdateEntity) or the shipped database hold the tables.
    /// </summary>
    public class NoDatabaseInitializer<T> : IDatabaseInitializer<T>
        where T : DbContext
    {
        public void InitializeDatabase(T context)
        {
        }
    }
}
