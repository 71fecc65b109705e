/*
 * Enumerates ODBC driver kinds, with SQL_SERVER, the sole member, explicitly 0.
 */
namespace ODBCMngr
{
    public enum ODBC_DRIVERS
    {
        SQL_SERVER = 0
    }
}
