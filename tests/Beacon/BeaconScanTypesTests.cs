using PriraVik.Beacon.BusinessObjects;
using Xunit;

namespace PriraVik.Tests.Beacon
{
    public class BeaconScanTypesTests
    {
        /// <summary>
        /// A record's applied scans are stored as AppliedScanTypes and read back through
        /// SetApplied: POD EDR must come back set.
        /// </summary>
        [Fact]
        public void StoredPodEdrScanIsReadBack()
        {
            var stored = new ImportedScanTypes { PODEDR = true };
            var read = new ImportedScanTypes();

            read.SetApplied(stored.AppliedScanTypes);

            Assert.True(read.PODEDR);
        }
    }
}
