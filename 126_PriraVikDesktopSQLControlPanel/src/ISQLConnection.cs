/*
 * Declares SQL execution: a non-query returning an int, and a query returning a DataTable.
 */
using System.Data;


namespace PriraVik.Desktop.SQLControlPanel
{
  public interface ISQLConnection
  {
    int RunNonQuery(string SQL);
    DataTable GetRows(string SQL);
  }
}
