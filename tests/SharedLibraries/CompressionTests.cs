using System;
using PriraVik.Compression;
using Xunit;

namespace PriraVik.Tests.SharedLibraries
{
    /// <summary>
    /// The compress/decompress round trip needs Windows paths (drive or UNC folders joined with
    /// backslashes), so under Mono only the check that guards both runs here.
    /// </summary>
    public class CompressionTests
    {
        [Fact]
        public void RefusesMissingNameOrAPathThatIsNoDriveOrUncFolder()
        {
            var manager = new CompressionManager();

            Assert.Throws<Exception>(() => manager.CompressFiles(@"C:\data\in", @"C:\data\out", ""));
            Assert.Throws<Exception>(() => manager.CompressFiles(@"data\in", @"C:\data\out", "backup"));
            Assert.Throws<Exception>(() => manager.DecompressFiles(@"C:\data\out", @"data\in", "backup.zip"));
        }
    }
}
