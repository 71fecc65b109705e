using System;
using System.Linq;
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Becaon.WebServices;
using PriraVik.Client.Infrastructure.Events;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class BeaconUploadTests
    {
        [Fact]
        public void ABarcodeIsUploadedAsOneDecodeScanAndTheReplyParametersFillTheDecodedBarcode()
        {
            // The account's gateway is a loopback host that answers the upload with the decoded
            // fields as notification parameters.
            const string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<UploadScanResponse xmlns=\"http://priravik.com/ws/uploadscan/v1\"><HighestSeverity>NOTE</HighestSeverity>" +
                "<Notifications><Severity>NOTE</Severity><Source>scan</Source><Code>0</Code><Message>Decoded</Message>" +
                "<MessageParameters><Id>trackingNbr</Id><Value>794837196281</Value></MessageParameters>" +
                "<MessageParameters><Id>destPostal</Id><Value>38117</Value></MessageParameters>" +
                "<MessageParameters><Id>movementDays</Id><Value>2</Value></MessageParameters>" +
                "</Notifications></UploadScanResponse></s:Body></s:Envelope>";
            using (var service = new LoopbackHttps(r => new[] { "200 OK", "text/xml; charset=utf-8", soap }))
            {
                var host = new EngineHost(gateway: "https://127.0.0.1:" + service.Port + "/web-services");
                var request = new DecodeBarcodeRequest { ASTRABarcode = "1001901781100120080400794837196281", DeviceID = "DEV7", LocationCode = "MEMH", EmployeeID = "4411", TrackDate = new DateTime(2021, 3, 4) };

                DecodedBarcodeReply reply = new DecodeBarcode(host.Events, host.Container, host.Logger, null, null).Decode(request);

                Assert.Equal(SeverityType.NOTE, reply.HighestSeverity);
                Assert.Equal("794837196281", reply.TrackingNumber);
                Assert.Equal("38117", reply.DestinationPostalCode);
                Assert.Equal(2, reply.NumberOfDaysInMovement);
                Assert.Equal(3, reply.Message.Single().Fields.Count);
                Assert.Contains("90", host.Sent(TransacationType.CallbacksOut, "track-type"));
                Assert.Contains("1001901781100120080400794837196281", host.Sent(TransacationType.CallbacksOut, "track-item-number"));
                Assert.Contains("20210304", host.Sent(TransacationType.CallbacksOut, "track-date"));
                Assert.Contains("DEV7", host.Sent(TransacationType.CallbacksOut, "device-id"));
                Assert.Contains("1001901781100120080400794837196281", service.Requests.Single().Body);
            }
        }
    }
}
