using System.Data.Entity;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Database initializer that does nothing, so Entity Framework never creates, drops or checks
    /// the schema of a context that uses it; the migrations of UpdateEntity keep the schema.
    /// </summary>
    public class NoDatabaseInitializer<T> : IDatabaseInitializer<T> where T : DbContext
    {
        public void InitializeDatabase(T context)
        {
        }
    }
}
