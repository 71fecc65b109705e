/*
 * Ways to reach a database source: an ODBC DSN, an OLEDB connection string or an ODBC connection
 * string; ODBC is the default.
 */
using System;
using System.ComponentModel;

namespace PriraVik.DataHelper.ImportSource
{
    public enum DatabaseConnectionType
    {
        [Description("ODBC DSN")]
        ODBC,

        [Description("OLEDB Connection String")]
        OLEDB,

        [Description("ODBC Connection String")]
        ODBCConnectionString
    }
}
