/*
 * Kinds of database connection an import can use: an ODBC data source name, an OLE DB connection
 * string or an ODBC connection string.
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
