using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using PriraVik.Desktop.TransEdit.ViewModels;
using Unity;
using Xunit;

namespace PriraVik.Tests.TransEdit
{
    /// <summary>
    /// The Trans Edit screen's send, when the FSMS server's reply stops before its end record.
    /// </summary>
    public class TransEditReplyTests
    {
        [Fact]
        public void ReplyWithoutEndRecord_IsReportedAsFailed()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            bool answered = false;
            var server = Task.Run(() =>
            {
                // The first connection is the wrapper's own connect; answer the one that sends.
                while (!answered)
                {
                    var stream = listener.AcceptTcpClient().GetStream();
                    stream.ReadTimeout = 2000;
                    int n;
                    try { n = stream.Read(new byte[4096], 0, 4096); } catch (IOException) { continue; }
                    if (n == 0) continue;
                    var reply = Encoding.ASCII.GetBytes("0,\"120\"1,\"REF\"29,\"7946");
                    stream.Write(reply, 0, reply.Length);
                    stream.Close();
                    answered = true;
                }
            });
            var vm = new TransEditViewModel(null, new Microsoft.Practices.Prism.Events.EventAggregator(), new UnityContainer(), null)
            {
                ServerAddress = "localhost",
                Port = ((IPEndPoint)listener.LocalEndpoint).Port,
                TransIn = "0,\"020\"1,\"REF\"99,\"\""
            };

            var status = vm.Send();
            Assert.True(server.Wait(5000));
            listener.Stop();

            Assert.False(status.Success);
            Assert.Equal("", vm.TransOut);
            Assert.Empty(vm.HistoryOut);
        }
    }
}
