/*
 * Keeps one TCP connection to a server from a list of FSMS servers and exchanges ASCII
 * transactions over it. Assigning FSMSServers, including from the constructor, calls Connect.
 * Connect tries only the server at LastSocketServerIndex and advances that index on failure, so
 * repeated calls cycle through the list. TestConnection closes the current client and opens a new
 * TcpClient for each attempt. SendTransaction reconnects when needed, writes the request and reads
 * the reply up to its 99 record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using PriraVik.BusinessObjects;
using System.Net.NetworkInformation;
using System.Data;
using System.Timers;
using PriraVik.Client.Infrastructure;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TransEdit.Models
{
    public class SocketServer
    {
        /// <summary>
        /// Held in milliseconds, as seconds times 1000; TestConnection passes it to
        /// TcpClient.SendTimeout for each new client.
        /// </summary>
        private int _ConnectionTimeOut; //Default to 1 Second
        private TcpClient tcpClient;
        private List<FSMSServer> servers;
        private IUnityContainer _container;
        private ILogger _logger;
        private IEventAggregator _eventAggregator;

        public int ConnectionTimeOutInSeconds
        {
            get
            {
                try
                {
                    Convert.ToInt16(_ConnectionTimeOut / 1000);
                }
                catch (Exception ex)
                {
                }
                return 1;
            }
            set
            {
                try
                {
                    // Converts seconds to milliseconds, so 2 becomes 2000.
                    _ConnectionTimeOut = value * 1000;
                }
                catch (Exception ex)
                {
                    _ConnectionTimeOut = 1000;
                }
            }
        }
        private int LastSocketServerIndex { get; set; } // sticky so we try all socket servers effective if they are down

        public List<FSMSServer> FSMSServers
        {
            get
            {
                return servers;
            }
            set
            {
                servers = value;
                // Each assignment makes one connection attempt against the server at
                // LastSocketServerIndex. The result is discarded; SendTransaction connects again
                // when the client is not connected.
                Connect();
            }
        }

        bool socketConnected = false;

        public SocketServer(IUnityContainer container,
                            ILogger logger,
                            IEventAggregator eventAggregator,
                            List<FSMSServer> fsms)
        {
            _container = container;
            _logger = logger;
            _eventAggregator = eventAggregator;

            _WaitingTransactions = new List<string>();
            // tcpClient is still null here, so the Disconnect inside TestConnection returns early
            // and this first attempt can go ahead.
            FSMSServers = fsms;
            // Replaces any client the setter's Connect opened with a fresh unconnected one, so the
            // first SendTransaction sees Connected as false and connects again.
            tcpClient = new TcpClient();
            LastSocketServerIndex = 0;
            LastAttemptedConnectionName = "";
            ConnectionTimeOutInSeconds = 1;
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                if (this.tcpClient == null)
                {
                    socketConnected = false;
                }
                else
                {
                    String message = "";
                    bool newStatus = false;

                    try
                    {
                        NetworkStream stream = tcpClient.GetStream();
                        if (stream == null) { newStatus = false; }
                        else
                        {
                            stream.Write(new byte[0], 0, 0);
                            newStatus = stream.CanRead || stream.CanWrite;
                        }
                    }
                    catch (Exception ex)
                    {
                        message = "Socket Error: " + ex.Message.ToString();
                    }

                    if (newStatus != socketConnected)
                    {
                        socketConnected = newStatus;
                        message = "Server " + ConnectedTO + ":\n\n" + message;
                    }
                }
            }
            catch (Exception ex)
            {
                string q = ex.Message.ToString();
            }
        }

        public string ConnectedTO
        {
            get
            {
                // Any exception while reading the remote endpoint, for example from a closed or
                // unconnected client, falls through to "Unknown Server".
                try
                {
                    return tcpClient.Client.RemoteEndPoint.ToString();
                }
                catch (Exception ex)
                {
                }
                return "Unknown Server";
            }
        }

        /// <summary>
        /// Network errors come back as a status rather than an exception. tranOut is assigned only
        /// when a reply containing the 99 record was read, and otherwise keeps the caller's value.
        /// tranIn must be non-null because it is read before the try block.
        /// </summary>
        public NetworkStatus SendTransaction(FSMSTransaction tranIn, ref FSMSTransaction tranOut)
        {
            NetworkStatus status = new NetworkStatus(true, "Success");
            string dataIn = tranIn.FormattedTransaction;
            try
            {
                if (!tcpClient.Connected)
                {
                    // Connect without arguments tries just one server, so a failed attempt moves
                    // LastSocketServerIndex on and the next send tries the next server.
                    if (!Connect())
                    {
                        return new NetworkStatus(false, "Failure to connect to FSMS server.");
                    }
                }

                NetworkStream stream = tcpClient.GetStream();
                if (stream.CanRead && stream.CanWrite)
                {
                    Byte[] myWriteBuffer = Encoding.ASCII.GetBytes(dataIn);
                    stream.Write(myWriteBuffer, 0, myWriteBuffer.Length);

                    List<Byte> dataBytes = new List<Byte>();
                    // Each read appends only the bytes it received, and the reply is cut at the
                    // 99 record below.
                    Byte[] bytes = new byte[tcpClient.ReceiveBufferSize];
                    // The first Read blocks until some bytes arrive. The loop then continues only
                    // while more bytes are already buffered, so a reply split by a pause can end
                    // early and fail the 99 check below.
                    do
                    {
                        int bytesRead = stream.Read(bytes, 0, (int)bytes.Length);
                        dataBytes.AddRange(bytes.Take(bytesRead));
                    } while (stream.DataAvailable);

                    string dataOut = Encoding.ASCII.GetString(dataBytes.ToArray());
                    //Cut off everything after the 99 record
                    int pos = dataOut.IndexOf("99,\"\"");
                    // Without the marker the reply counts as incomplete, and tranOut is left
                    // unchanged.
                    if (pos < 0)
                    {
                        return new NetworkStatus(false, "Incomplete reply from FSMS server.");
                    }
                    // The marker 99,"" is five characters, so pos + 5 keeps it and drops anything
                    // after it, such as a trailing line break.
                    dataOut = dataOut.Substring(0, pos + 5);

                    tranOut = new FSMSTransaction(dataOut);
                }
                else //Some Kind of Failure
                {
                    // Reached only when CanRead or CanWrite is false; the status names the first
                    // capability that is missing.
                    if (!stream.CanRead)
                    {
                        status = new NetworkStatus(false, "Can not read data from FSMS network stream.");
                    }
                    else if (!stream.CanWrite)
                    {
                        status = new NetworkStatus(false, "Can not write data from FSMS network stream.");
                    }
                }
                return status;
            }
            catch (Exception ex)
            {
                // Any exception from the steps in the try block becomes a failed status carrying
                // its message.
                return new NetworkStatus(false, "Exception: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// With ConnectToAny, servers are tried in list order, the first success wins, and
        /// LastSocketServerIndex is left alone; otherwise exactly one server is tried. With three
        /// servers, a failure at index 2 moves the index to 3, and the next call resets it to 0.
        /// </summary>
        public bool Connect(bool ConnectToAny = false)
        {
            if (ConnectToAny)
            {
                foreach (FSMSServer fsms in FSMSServers)
                {
                    bool bConnected = false;
                    bConnected = TestConnection(fsms);
                    {
                        if (bConnected)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                if (FSMSServers.Count == 0)
                    return false;
                if (FSMSServers.Count <= LastSocketServerIndex)
                {
                    LastSocketServerIndex = 0;
                }
                bool bConnected = false;
                bConnected = TestConnection(FSMSServers[LastSocketServerIndex]);
                {
                    if (bConnected)
                    {
                        return true;
                    }
                }
                LastSocketServerIndex = LastSocketServerIndex + 1;
                return false;
            }
        }

        /// <summary>
        /// Closes the client but keeps the closed object in tcpClient; false is returned only if
        /// closing throws.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                string test = "";
                if (this.tcpClient == null)
                {
                    return true;
                }

                test = ConnectedTO;
                this.tcpClient.Close();
                this.socketConnected = false;
                return true;
            }
            catch (Exception ex)
            {
                string err = ex.Message.ToString();
                return false;
            }
        }

        public String LastAttemptedConnectionName { get; set; }

        /// <summary>
        /// Every attempt closes the current client and builds a new TcpClient, since a closed
        /// TcpClient cannot be reopened. LastAttemptedConnectionName is set before connecting, so
        /// it names the server even when the attempt fails. _ConnectedServer changes only on
        /// success.
        /// </summary>
        private bool TestConnection(FSMSServer s)
        {
            bool success = false;
            try
            {
                Disconnect();

                LastAttemptedConnectionName = s.Address;

                tcpClient = new TcpClient();
                tcpClient.SendTimeout = _ConnectionTimeOut;
                tcpClient.Connect(s.Address, s.Port);
                _ConnectedServer = s;
                socketConnected = true;
                success = true;
            }
            catch (Exception ex)
            {
                success = false;
            }
            return success;
        }
        private FSMSServer _ConnectedServer;
        /// <summary>
        /// The last server TestConnection connected to; it keeps that value after Disconnect or a
        /// later failed attempt.
        /// </summary>
        public FSMSServer ConnectedServer
        {
            get
            {
                return _ConnectedServer;
            }
        }
        /// <summary>
        /// Finds the server by Address and Port to set LastSocketServerIndex, then connects to it.
        /// With servers A, B, C and value B the index becomes 1. With no match it ends at 3, which
        /// Connect resets to 0, so A is tried.
        /// </summary>
        public bool SetConnectedServer(FSMSServer value)
        {
            Disconnect();
            LastSocketServerIndex = 0;
            foreach (FSMSServer f in FSMSServers)
            {
                if (f.Address == value.Address && f.Port == value.Port)
                {
                    break;
                }
                LastSocketServerIndex = LastSocketServerIndex + 1;
            }
            return Connect();
        }
        #region accountinQueue

        private List<String> _WaitingTransactions;

        #endregion
    }
}
