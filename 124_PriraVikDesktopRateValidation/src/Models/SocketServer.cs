using System;
using System.Net.Sockets;
using System.Text;

namespace PriraVik.Desktop.RateValidation.Models
{
    /// <summary>
    /// Class to send transactions to FACTOR via SOCKET.
    /// </summary>
    internal class SocketServer
    {
        //socket; need port and ip address
        //ip address = "127.0.0.1"
        //port = 2000

        private string _ipAddress = string.Empty;
        private int _port = -1;

        /// <summary>
        /// Initializes the new instance of the class.
        /// </summary>
        /// <param name="ipAddress">IPv4 address pointing to the socket server.</param>
        /// <param name="port">Port number that the socket operates.</param>
        internal SocketServer(string ipAddress, int port)
        {
            // Rejects a blank address or a non-positive port at construction, before any connect
            // is tried.
            if (string.IsNullOrWhiteSpace(ipAddress) || port <= 0)
            {
                throw new Exception("Missing Required Socket IP Address/Port Number Information!");
            }

            _ipAddress = ipAddress; _port = port;
        }

        /// <summary>
        /// One request and one reply, both ASCII, so non-ASCII characters turn into '?'. Any socket
        /// error returns "".
        /// </summary>
        internal string SendTransaction(string transaction)
        {
            string propertyReply = String.Empty;

            Socket socket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(_ipAddress, _port);

                // Encode the data string into a byte array.
                byte[] msg = System.Text.Encoding.ASCII.GetBytes(transaction);

                // Send the data through the socket.
                int bytesSent = socket.Send(msg);

                // Receive the response from the remote device.
                int recv = 0;
                byte[] data = new byte[4096];
                // A single Receive returns only what has arrived so far, up to 4096 bytes. A
                // longer reply is cut at that point.
                recv = socket.Receive(data);
                propertyReply = Encoding.ASCII.GetString(data, 0, recv);
            }
            catch (Exception)
            {
                if (socket.Connected)
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Close();
                }
                return propertyReply;
            }
            finally
            {
                socket.Close();
            }

            return propertyReply;
        }
    }
}
