using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Shipping.LormeVik;
using Xunit;

namespace Tests.FsmsEngine
{
    /// <summary>
    /// 028's transaction engine: IPD shipment charges added up from the package replies, fields
    /// changed in a transaction before it is sent, and the server's reply read from the socket.
    /// </summary>
    public class FsmsEngineTests
    {
        private static PackageReply Package(params Discount[] discounts)
        {
            var p = new PackageReply();
            p.Charges.ListCharge.Discounts = discounts.ToList();
            p.Charges.NetCharge.Discounts = discounts.Select(d => new Discount { Type = d.Type, Amount = d.Amount / 2 }).ToList();
            p.Charges.NetCharge.Surcharges = new List<Surcharge> { new Surcharge(1m, Surcharges.RESIDENTIAL_PICKUP, "") };
            return p;
        }

        [Fact]
        public void IpdShipmentChargesAddUpThePackageDiscountsAndSurcharges()
        {
            var reply = new ShipmentReply();
            reply.Packages.Add(Package(new Discount { Type = DiscountType.Earned, Amount = 2m }));
            reply.Packages.Add(Package(new Discount { Type = DiscountType.Earned, Amount = 4m }, new Discount { Type = DiscountType.Base, Amount = 6m }));

            new OpenShip(null, null, null).SumCharges(ref reply);

            Assert.Equal(new[] { 6m, 6m }, reply.Charges.ListCharge.Discounts.Select(d => d.Amount));
            Assert.Equal(new[] { 3m, 3m }, reply.Charges.NetCharge.Discounts.Select(d => d.Amount));
            Assert.Equal(2m, reply.Charges.NetCharge.Surcharges.Single().Amount);
            Assert.Equal(2m, reply.Packages[0].Charges.ListCharge.Discounts.Single().Amount);
        }

        [Fact]
        public void AReplyArrivingInTwoPiecesIsReadWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    stream.Read(new byte[4096], 0, 4096);
                    foreach (string piece in new[] { "0,\"120\"1,\"REF\"", "29,\"794\"99,\"\"" })
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(piece);
                        stream.Write(bytes, 0, bytes.Length);
                        Thread.Sleep(300);
                    }
                }
            });
            var fsms = new FSMSServer { IP = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port, TimeoutInSeconds = 5, TimeoutInMilliSeconds = 5000 };
            var reply = new FSMSTransaction();

            bool sent = new SocketServer(null, null, new EventAggregator(), fsms, false).SendTransaction(new FSMSTransaction("0,\"020\"1,\"REF\"99,\"\""), ref reply);
            Assert.True(server.Wait(5000));
            listener.Stop();

            Assert.True(sent);
            Assert.Equal("794", TransactionFunctions.GetField(reply.FSMSTransacation, "29"));
        }

        [Fact]
        public void ChangingAFieldLeavesALongerFieldWithTheSameEndingAlone()
        {
            string trans = "0,\"020\"1,\"A\"11,\"A\"99,\"\"";

            Assert.Equal("0,\"020\"1,\"B\"11,\"A\"99,\"\"", TransactionFunctions.FieldModification(trans, "1", "B"));
            Assert.Equal("0,\"020\"11,\"A\"99,\"\"", TransactionFunctions.FieldModification(trans, "1"));
        }
    }
}
