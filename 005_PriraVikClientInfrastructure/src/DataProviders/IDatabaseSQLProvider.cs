/*
 * Runs one raw SQL statement and returns an int result.
 */
namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IDatabaseSQLProvider
    {
        int RunNonQuery(string SQL);
    }
}
