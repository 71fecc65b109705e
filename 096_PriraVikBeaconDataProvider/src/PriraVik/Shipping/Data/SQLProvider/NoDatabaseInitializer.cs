using System.Data.Entity;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Database initializer that leaves the database untouched.
    /// </summary>
    /// <typeparam name="T">The context type.</typeparam>
    public class NoDatabaseInitializer<T> : IDatabaseInitializer<T> where T : DbContext
    {
        /// <summary>
        /// Does nothing with the database.
        /// </summary>
        /// <param name="context">The context.</param>
        public void InitializeDatabase(T context)
        {
        }
    }
}
