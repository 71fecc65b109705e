using System;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Windows;
using IOPath = System.IO.Path;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// The first six values are powers of two (1, 2, 4, 8, 16), with Closed as 0. NotCreated and
    /// Unknown sit well outside that range, so they cannot clash with the other values.
    /// </summary>
    public enum DatabaseConnectionState
    {
        /// <summary>
        /// The connection is closed.
        /// </summary>
        Closed = 0,
        /// <summary>
        /// The connection is open.
        /// </summary>
        Open = 1,
        /// <summary>
        /// The connection object is connecting to the data source.
        /// </summary>
        Connecting = 2,
        /// <summary>
        /// The connection object is executing a command. (This value is reserved for future versions of the product.)
        /// </summary>
        Executing = 4,
        /// <summary>
        /// The connection object is retrieving data. (This value is reserved for future versions of the product.)
        /// </summary>
        Fetching = 8,
        /// <summary>
        /// The connection to the data source is broken. This can occur only after the connection has been opened. A connection in this state may be closed and then re-opened. (This value is reserved for future versions of the product.)
        /// </summary>
        Broken = 16,
        /// <summary>
        /// This is not a database object
        /// </summary>
        NotCreated = 4242,
        /// <summary>
        /// unknown state has been returned
        /// </summary>
        Unknown = 5656,
    }

    /// <summary>
    /// Tells whether a connection is built from a DSN or from a connection string.
    /// </summary>
    public enum DatabaseConnectionType
    {
        /// <summary>
        /// Object is associated with a DSN
        /// </summary>
        DSN,
        /// <summary>
        /// Object is associated with a Connection String
        /// </summary>
        ConnectionString
    }
}
