/*
 * Contract for running SQL text, either as a command that returns an int or as a query returning a
 * DataTable.
 */
using System.Data;

namespace PriraVik.Desktop.BackupRestore.Services
{
    public interface ISQLConnection
    {
        int RunNonQuery(string SQL);
        DataTable GetRows(string SQL);
    }
}
