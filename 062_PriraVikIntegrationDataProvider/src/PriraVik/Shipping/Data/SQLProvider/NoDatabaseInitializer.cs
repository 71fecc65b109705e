/*
 * Provides a database initializer for any DbContext whose InitializeDatabase does nothing, leaving
 * database creation and schema changes to other code.
 */
using System.Data.Entity;
using System.Data.SqlClient;

namespace PriraVik.Shipping.Data.SQLProvider
{
       public class NoDatabaseInitializer<T> : IDatabaseInitializer<T>
        where T : DbContext
    {
        // Methods
        public void InitializeDatabase(T context)
        {
            
        }
    }
}
