using Microsoft.SqlServer.Management.Common;

namespace PriraVik.DatabaseCopy.Data
{
    /// <summary>
    /// The served SMO package talks to SQL Server through Microsoft.Data.SqlClient, while this
    /// library's connections are System.Data.SqlClient ones: SMO gets its own connection with the
    /// same connection string. Encryption stays off unless the string asks for it, as with
    /// System.Data.SqlClient.
    /// </summary>
    internal static class SmoConnection
    {
        internal static ServerConnection For(System.Data.SqlClient.SqlConnection connection)
        {
            var builder = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(connection.ConnectionString);
            if (!new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connection.ConnectionString }.ContainsKey("Encrypt"))
                builder.Encrypt = false;
            return new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(builder.ConnectionString));
        }
    }
}
