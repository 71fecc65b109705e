using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PriraVik.Scale.BusinessObjects.Driver.TCP;
using Xunit;

namespace PriraVik.Tests.BusinessObjects
{
    /// <summary>
    /// The network scale driver that 063 reads through: one command out, one reply back, and
    /// failures as "Error:" text, "Hard" only when the scale cannot be reached.
    /// </summary>
    public class ScaleDriverTests
    {
        private static readonly string Host = IPAddress.Loopback.ToString();

        /// <summary>
        /// A scale that takes one command and answers it with reply, or stays silent when reply is
        /// null; the task gives the command it received.
        /// </summary>
        private static Task<string> ServeOnce(byte[] reply, out int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buffer = new byte[64];
                    int n = stream.Read(buffer, 0, buffer.Length);
                    if (reply != null) stream.Write(reply, 0, reply.Length);
                    else System.Threading.Thread.Sleep(8000);
                    listener.Stop();
                    return Encoding.ASCII.GetString(buffer, 0, n);
                }
            });
        }

        [Fact]
        public void ReadsOneReplyFromANetworkScale()
        {
            var received = ServeOnce(Encoding.ASCII.GetBytes("\u000212.5,30,20,10\r\nnext"), out int port);
            var driver = new TCP();
            driver.ChangeTimeouts(5000, 5000);

            Assert.Equal("12.5,30,20,10", driver.ReadScaleTCP(Host, port, "W\r"));
            Assert.Equal("W\r", received.Result);

            string refused = driver.ReadScaleTCP(Host, port, "W\r");
            Assert.StartsWith("Error:", refused);
            Assert.Contains("Hard", refused);
        }

        [Fact]
        public void ASilentScaleIsAnErrorButNotAHardOne()
        {
            var received = ServeOnce(null, out int port);
            var driver = new TCP();
            driver.ChangeTimeouts(5000, 5000);

            string result = driver.ReadScaleTCP(Host, port, "W");

            Assert.StartsWith("Error:", result);
            Assert.DoesNotContain("Hard", result);
            received.Wait();
        }
    }
}
