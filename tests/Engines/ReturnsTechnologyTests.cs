using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PriraVik.BusinessObjects.ReturnsTechnology.Enums;
using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Transaction.ReturnsTechnology.Services;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class ReturnsTechnologyTests
    {
        [Fact]
        public async Task TheItemIsPostedAsJsonToTheSandboxAndARefusedPostIsAFailedReply()
        {
            // The machine's proxy is a loopback host that refuses every tunnel, so the token and
            // upload requests both come back 403 without leaving this machine.
            using (var proxy = new LoopbackHttps(proxy: true, reply: r => new[] { "403 Forbidden", "text/plain", "" }))
            {
                var host = new EngineHost(proxyPort: proxy.Port);
                host.Sender.SenderExtendedInformation = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("RT_USERNAME", "returns-user"),
                    new KeyValuePair<string, string>("RT_PASSWORD", "returns-password"),
                };
                var item = new ReturnsTechnologyUploadItem();
                item.item.name = "Blue Kettle";
                item.item.sku = "KT-100";
                item.item.battery = true;

                ReturnsTechUploadReply reply = await new UploadRequestService(host.Events, host.Container, host.Logger, null).UploadReturnRequest(item);

                Assert.True(reply.Error);
                Assert.Equal(UploadStatus.Failed, reply.Status);
                Assert.Equal("Error Posting JSON: Forbidden", reply.Message);
                Assert.All(proxy.Requests, r => Assert.StartsWith("api-sandbox.", r.Path));
                Assert.Equal(2, proxy.Requests.Count);
                Assert.Contains("Blue Kettle", host.Sent(TransacationType.Request, "name"));
                Assert.Contains("KT-100", host.Sent(TransacationType.Request, "sku"));
                Assert.Contains("true", host.Sent(TransacationType.Request, "battery"));
                Assert.Empty(host.Sent(TransacationType.Request, "shelfLife"));
            }
        }
    }
}
