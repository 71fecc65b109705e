/*
 * Keeps open Oracle connections under string ids so other code can share them by id. Add registers
 * a connection and rejects an id that is already in use. GetConnection returns the connection or
 * throws, and Remove takes it out, closes it and disposes it. Connections still held when the
 * container is finalized are disposed at that point.
 */
using PriraVik.Desktop.Provider.Oracle.Container;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Provider.Oracle.Container
{
    public class OracleConnectionContainer : IOracleConnectionContainer
    {
        /// <summary>
        /// Uses the default case-sensitive string comparison, so "Main" and "main" are two entries,
        /// and a null id makes ContainsKey throw.
        /// </summary>
        Dictionary<string, OracleConnection> Connections { get; set; }
        public OracleConnectionContainer()
        {
            Connections = new Dictionary<string, OracleConnection>();
        }

        /// <summary>
        /// An exception from one connection is caught so that the remaining connections are still
        /// disposed.
        /// </summary>
        ~OracleConnectionContainer()
        {
            if (Connections != null)
            {
                foreach (KeyValuePair<string, OracleConnection> kvp in Connections)
                {
                    try
                    {
                        OracleConnection con = kvp.Value;
                        con.Dispose();
                        con = null;
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }
        public bool ConnectionExists(string id)
        {
            if (Connections == null)
            {
                Connections = new Dictionary<string, OracleConnection>();
            }
            return Connections.ContainsKey(id);
        }

        public OracleConnection GetConnection(string id)
        {
            if (ConnectionExists(id))
            {
                return Connections[id];
            }
            throw new Exception("Connection is not open.  Open connection an add.");
        }

        /// <summary>
        /// The entry leaves the dictionary before Close runs, so the id is gone even if closing
        /// throws; an unknown id returns false.
        /// </summary>
        public bool Remove(string id)
        {
            if (ConnectionExists(id))
            {
                OracleConnection con = GetConnection(id);
                Connections.Remove(id);
                con.Close();
                con.Dispose();
                con = null;
                return true;
            }
            return false;
        }

        public void Add(string id, OracleConnection con)
        {
            if (ConnectionExists(id))
            { throw new Exception("A connection with this ID already exists."); }

            Connections.Add(id, con);
        }
    }
}
