using System.Collections.Generic;
using System.Linq;
using PriraVik.LargeBatch.BusinessObjects.SALM;
using PriraVik.ListManager.WebService;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class ListManagerTests
    {
        [Fact]
        public void AReferenceUploadSendsOneTypeForEachFlagAndReadsTheServiceReply()
        {
            // The account's gateway is a loopback host that answers the SOAP call.
            const string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                "<ReferenceMaintenanceReply xmlns=\"http://priravik.com/ws/epp/v1\"><HighestSeverity>WARNING</HighestSeverity>" +
                "<Notifications><Severity>WARNING</Severity><Code>12</Code><Message>Reference replaced</Message></Notifications>" +
                "</ReferenceMaintenanceReply></s:Body></s:Envelope>";
            using (var service = new LoopbackHttps(r => new[] { "200 OK", "text/xml; charset=utf-8", soap }))
            {
                var host = new EngineHost(gateway: "https://127.0.0.1:" + service.Port + "/web-services");
                host.Sender.SenderExtendedInformation = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("SALM_UUID", "uuid-7"),
                    new KeyValuePair<string, string>("SALM_CUSTID", "cust-42"),
                };
                var reference = new Reference { ReferenceID = "PO-881", ReferenceDescription = "Spring order", InvoiceNumber = true, PONumber = true, Status = "U" };

                ListManagerData result = new ListManagerService(host.Events, host.Container, host.Logger, null).UploadReference(reference);

                Assert.False(result.ErrorFlag, result.ErrorMessage);
                string sent = service.Requests.Single().Body;
                Assert.Contains("<Id>PO-881</Id>", sent);
                Assert.Contains("<Name>INVOICE_NUMBER</Name>", sent);
                Assert.Contains("<Name>PURCHASE_ORDER_NUMBER</Name>", sent);
                Assert.DoesNotContain("YOUR_REFERENCE", sent);
                Assert.Contains("<CompanyId>cust-42</CompanyId>", sent);
                Assert.Contains("<Value>uuid-7</Value>", sent);
            }
        }
    }
}
