using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Databases.Models;
using Xunit;

namespace PriraVik.Tests.Databases
{
    /// <summary>092's Test on a server in the FSMS list: the server's reply comes in two packets.</summary>
    public class SocketServerReplyTests
    {
        [Fact]
        public void TheServerTestReadsAReplySentInTwoPackets()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.Read(new byte[4096], 0, 4096);
                    foreach (string piece in new[] { "0,\"050\"1,\"test fxrs server\"", "1000,\"27.1\"99,\"\"" })
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(piece);
                        stream.Write(bytes, 0, bytes.Length);
                        Thread.Sleep(300);
                    }
                }
            });

            string result = TestServer.Test(new FSMSServer { Address = "127.0.0.1", Port = port });
            Assert.True(server.Wait(5000));
            listener.Stop();

            Assert.Equal("A server was found on version 27.1 at 127.0.0.1:" + port, result);
        }
    }
}
