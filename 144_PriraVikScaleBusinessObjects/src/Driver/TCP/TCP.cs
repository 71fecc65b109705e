using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace PriraVik.Scale.BusinessObjects.Driver.TCP
{
    /// <summary>
    /// Sends a command to a networked scale and returns its reply. Failures come back as text
    /// starting with "Error:"; a failure to reach the scale is marked "Hard".
    /// </summary>
    public class TCP
    {
        private int _readTimeout = 10000;
        private int _writeTimeout = 10000;

        /// <summary>
        /// Timeouts in milliseconds; the read timeout also bounds the connect.
        /// </summary>
        public void ChangeTimeouts(int readTimeout, int writeTimeout)
        {
            _readTimeout = readTimeout;
            _writeTimeout = writeTimeout;
        }

        public string ReadScaleTCP(string address, int port, string stringToSend)
        {
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    // The connect waits on the socket itself, not on a pool thread that a busy
                    // program may not give it in time.
                    Socket socket = client.Client;
                    socket.Blocking = false;
                    try
                    {
                        socket.Connect(address, port);
                    }
                    catch (SocketException ex) when (ex.SocketErrorCode == SocketError.WouldBlock || ex.SocketErrorCode == SocketError.InProgress)
                    {
                    }
                    bool connected = socket.Poll(_readTimeout * 1000, SelectMode.SelectWrite) && socket.Connected;
                    socket.Blocking = true;
                    if (!connected)
                    {
                        return "Error: Hard. No connection to " + address + ":" + port + " within " + _readTimeout + " ms.";
                    }
                }
                catch (Exception ex)
                {
                    return "Error: Hard. " + ex.Message;
                }

                try
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = _readTimeout;
                    stream.WriteTimeout = _writeTimeout;
                    byte[] command = Encoding.ASCII.GetBytes(stringToSend);
                    stream.Write(command, 0, command.Length);

                    ScaleReply reply = new ScaleReply();
                    try
                    {
                        int b;
                        while ((b = stream.ReadByte()) >= 0 && !reply.Add((char)b))
                        {
                        }
                    }
                    catch (IOException)
                    {
                        // Read timeout: a reply without an end mark is taken as it stands.
                    }

                    if (reply.IsEmpty)
                    {
                        return "Error: no reply from " + address + ":" + port + " within " + _readTimeout + " ms.";
                    }
                    return reply.Text;
                }
                catch (Exception ex)
                {
                    return "Error: " + ex.Message;
                }
            }
        }
    }
}
