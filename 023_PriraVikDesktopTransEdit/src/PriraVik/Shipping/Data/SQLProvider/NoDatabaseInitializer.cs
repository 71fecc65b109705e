/*
 * An Entity Framework database initializer whose InitializeDatabase does nothing at all.
 */
using System.Data.Entity;

namespace PriraVik.Shipping.Data.SQLProvider 
{
    public class NoDatabaseInitializer<T> : IDatabaseInitializer<T> where T : System.Data.Entity.DbContext
    {
        public void InitializeDatabase(T context) { }
    }
}
