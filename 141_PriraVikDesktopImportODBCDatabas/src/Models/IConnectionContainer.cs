/*
 * Declares a store of OdbcConnection objects keyed by string id, with existence checks, lookup,
 * adding, and removal that returns a bool.
 */
using System.Data.Odbc;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    public interface IConnectionContainer
    {
        bool ConnectionExists(string id);

        OdbcConnection GetConnection(string id);

        bool Remove(string id);

        void Add(string id, OdbcConnection con);
    }
}
