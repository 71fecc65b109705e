/*
 * Sends FSMS transaction strings over a TCP connection and returns the raw reply text.
 * SendTransaction reconnects through Connect and TestConnection whenever the socket is missing or
 * closed by the peer, writes the request and reads until the reply holds the 99,"" terminator.
 * tcpClient and the socketConnected flag are shared by these methods, and TestConnection replaces
 * tcpClient on every connect.
 */
using System;
using System.Net.Sockets;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Databases.Models
{
    public class SocketServer
    {
        TcpClient tcpClient;
        FSMSServer _ConnectedFSMS;

        private bool socketConnected = false;

        /// <summary>
        /// The TcpClient made here is not connected and socketConnected starts false, so the first
        /// SendTransaction connects.
        /// </summary>
        public SocketServer(PriraVik.BusinessObjects.FSMSServer activeFSMS)
        {
            tcpClient = new TcpClient();
            _ConnectedFSMS = activeFSMS;
        }

        public FSMSServer ConnectedFSMS
        {
            get
            {
                return _ConnectedFSMS;
            }
            set
            {
                _ConnectedFSMS = value;
            }
        }

        public string SendTransaction(string tranIn)
        {
            string strResult = "";

            // Poll reporting readable while nothing is available means the peer has closed the
            // connection, so that case also forces a reconnect.
            if (!socketConnected || !tcpClient.Connected
                || (tcpClient.Client.Poll(0, SelectMode.SelectRead) && tcpClient.Client.Available == 0))
            {
                if (!Connect())
                {
                    throw new Exception("cannot connect to FSMS.");
                }
            }

            NetworkStream networkStream = tcpClient.GetStream();

            if (networkStream.CanRead && networkStream.CanWrite)
            {

                // The request goes out as UTF-8, while the reply is decoded as ASCII below.
                byte[] sendBytes = Encoding.UTF8.GetBytes(tranIn);

                networkStream.Write(sendBytes, 0, sendBytes.Length);

                List<byte> mutableBuffer = new List<byte>();
                byte[] readBuffer = new byte[tcpClient.ReceiveBufferSize];

                try
                {
                    do
                    {
                        // Reading ends when the reply end marker has arrived or the server
                        // closes the stream. A 500 ms read timeout makes a silent server throw
                        // instead of blocking.
                        networkStream.ReadTimeout = 500;
                        int bytesRead = networkStream.Read(readBuffer, 0, readBuffer.Length);
                        mutableBuffer.AddRange(new ArraySegment<byte>(readBuffer, 0, bytesRead));
                        if (bytesRead == 0) break;

                    } while (networkStream.DataAvailable || System.Text.Encoding.ASCII.GetString(mutableBuffer.ToArray()).IndexOf("99,\"\"") < 0);
                }
                catch (Exception)
                {

                    // Any read error, including the 500 ms timeout, is rethrown with this fixed
                    // message.
                    throw new Exception("Unable to read the reply stream from the FSMS");
                }
                // The reply is returned unparsed; TestServer, for one, builds an FSMSTransaction
                // from it.
                string r = System.Text.Encoding.ASCII.GetString(mutableBuffer.ToArray());

                strResult = r;

            }

            else
            {
                if (!networkStream.CanRead)
                {
                    throw new Exception("Cannot read data from FSMS network stream.");
                }
                if (!networkStream.CanWrite)
                {
                    throw new Exception("Cannot write data from FSMS network stream.");
                }
            }

            return strResult;
        }

        /// <summary>
        /// Opens a fresh connection to ConnectedFSMS, closing any existing one; returns false
        /// without trying when no server is set.
        /// </summary>
        public bool Connect()
        {
            if (ConnectedFSMS == null) return false;

            bool ser = false;

            {
                ser = TestConnection(ConnectedFSMS);
                return ser;
            }
        }

        /// <summary>
        /// Returns true when there is nothing to close, and false only if Close throws.
        /// </summary>
        public bool Disconnect()
        {
            try
            {
                if (tcpClient == null || !tcpClient.Connected)
                {
                    return true;
                }

                tcpClient.Close();
                socketConnected = false;
                return true;

            }
            catch (Exception ex)
            {
                Debug.Print("SocketServer - Disconnect: " + ex.Message);
                string s = ex.Message.ToString();
                return false;
            }

        }

        /// <summary>
        /// Waits up to 10 seconds for the connection; on timeout or any connect error it returns
        /// false rather than throwing.
        /// </summary>
        private bool TestConnection(FSMSServer s)
        {
            bool connectedOK = false;


            try
            {

                Disconnect();

                tcpClient = new TcpClient();

                // A send that stalls longer than 500 ms throws.
                tcpClient.SendTimeout = 500;

                IAsyncResult result = tcpClient.BeginConnect(s.Address, s.Port, null, null);

                connectedOK = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10));

                if (!connectedOK)
                {
                    throw new TimeoutException("Failed to connect to the FSMS");
                }

                // EndConnect raises a connection error such as a refused port, which the catch
                // turns into false.
                tcpClient.EndConnect(result);

                ConnectedFSMS = s;
                socketConnected = true;
                connectedOK = true;

            }
            catch (Exception)
            {
                connectedOK = false;

            }


            return connectedOK;


        
        }
    }
}
