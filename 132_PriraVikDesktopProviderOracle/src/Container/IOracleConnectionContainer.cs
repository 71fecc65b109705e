/*
 * Contract for keeping Oracle connections keyed by a string ID, with lookup, existence check, add
 * and remove.
 */
using Oracle.ManagedDataAccess.Client;

namespace PriraVik.Desktop.Provider.Oracle.Container
{
    public interface IOracleConnectionContainer
    {
        bool ConnectionExists(string id);
        OracleConnection GetConnection(string id);
        bool Remove(string id);
        void Add(string id, OracleConnection con);
    }
}
