/*
 * Keeps ODBC connections keyed by a string ID, so callers register one with Add, fetch it with
 * GetConnection and close and dispose it with Remove. Duplicate IDs are rejected, and looking up
 * an unknown ID throws, so callers can check ConnectionExists first. The finalizer disposes
 * whatever connections are still held.
 */
namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    using System;
    using System.Collections.Generic;
    using System.Data.Odbc;

    public class ConnectionContainer : IConnectionContainer
    {
        private Dictionary<string, System.Data.Odbc.OdbcConnection> Connections { get; set; }
        public ConnectionContainer()
        {
            Connections = new Dictionary<string, OdbcConnection>();
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the container; the catch is inside the
        /// loop, so one connection failing to dispose does not stop the rest.
        /// </summary>
        ~ConnectionContainer()
        {
            if (Connections != null)
            {
                foreach (KeyValuePair<string,OdbcConnection> i in Connections)
                {
                    try
                    {
                        OdbcConnection con = i.Value;
                        con.Dispose();
                        con = null;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        public void Add(string id, OdbcConnection con)
        {

            // Throws rather than replacing, so a connection already registered under this ID is
            // never silently lost.
            if (ConnectionExists(id))
            {
                throw new System.Exception("A connection with this ID already exists.");
            }
            Connections.Add(id, con);
        }

        public bool ConnectionExists(string id)
        {
            // Recreates the dictionary if it is null, so Add, GetConnection and Remove can all
            // rely on it being present.
            if (Connections == null)
            {
                Connections = new Dictionary<string, OdbcConnection>();
            }
            return Connections.ContainsKey(id);
        }

        public OdbcConnection GetConnection(string id)
        {
            if (ConnectionExists(id))
            {
                return Connections[id];
            }
            else
            {
                throw new System.Exception("Connection is not open.  Open connection an add.");
            }
        }

        public bool Remove(string id)
        {
            if (ConnectionExists(id))
            {
                OdbcConnection con = GetConnection(id);
                // The entry is removed before Close and Dispose run, so the ID is already free
                // even if either of them throws.
                Connections.Remove(id);
                con.Close();
                con.Dispose();
                con = null;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
