/*
 * Declares raw SQL execution: a non-query returning an int, or rows returned as a DataTable.
 */
using System.Data;
using System.Data.SqlClient;

namespace PriraVik.Reporting.Service
{
    public interface ISQLConnection
    {
        int RunNonQuery(string SQL);
        DataTable GetRows(string SQL);
    }
}
