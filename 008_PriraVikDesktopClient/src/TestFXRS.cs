using System;
using System.Net.Sockets;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Client
{
    /// <summary>
    /// Tests an FSMS server before the shell switches to it: a TCP connection to its address and
    /// port within the server's time-out.
    /// </summary>
    public class TestFXRS
    {
        private readonly FSMSServer _server;
        private TcpClient _client;

        public TestFXRS(FSMSServer server)
        {
            if (server == null) throw new ArgumentNullException("server", "No FSMS server is selected.");
            _server = server;
        }

        public bool Test()
        {
            Disconnect();
            _client = new TcpClient();
            int timeout = _server.TimeOutInMilliSeconds > 0 ? _server.TimeOutInMilliSeconds : 5000;
            var connect = _client.ConnectAsync(_server.Address, _server.Port);
            return connect.Wait(timeout) && _client.Connected;
        }

        public void Disconnect()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }
    }
}
