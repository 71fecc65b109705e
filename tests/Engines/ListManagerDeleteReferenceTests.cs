using PriraVik.LargeBatch.BusinessObjects.SALM;
using PriraVik.ListManager.WebService;
using Xunit;

namespace PriraVik.Tests.Engines
{
    public class ListManagerDeleteReferenceTests
    {
        [Fact]
        public void ADeleteForASenderWithNoMeterIsReportedInTheResult()
        {
            var host = new EngineHost();
            host.Sender.AccountNumber = "999999999";

            ListManagerData result = new ListManagerService(host.Events, host.Container, host.Logger, null).DeleteReference("PO-881");

            Assert.True(result.ErrorFlag);
            Assert.Contains("unable to find a matching meter", result.ErrorMessage);
            Assert.Equal("PO-881", result.Reference.ReferenceID);
        }
    }
}
