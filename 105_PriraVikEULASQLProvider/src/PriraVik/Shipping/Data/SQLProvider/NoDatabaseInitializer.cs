/*
 * Initializer for any DbContext type whose database setup does nothing.
 */
using System.Data.Entity;


namespace PriraVik.Shipping.Data.SQLProvider
{

	public class NoDatabaseInitializer<T> : IDatabaseInitializer<T>
	where T:DbContext
	{

		public void InitializeDatabase(T context)
		{
		}
	}

}
