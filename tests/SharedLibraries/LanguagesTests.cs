using PriraVik.Languages.Resources;
using Xunit;

namespace PriraVik.Tests.SharedLibraries
{
    public class LanguagesTests
    {
        [Fact]
        public void ResourceStringsAreReadThroughTheirClasses()
        {
            Assert.Equal("Add", DBCore.Add);
            // 048 formats this one with the provider name and the error.
            Assert.Equal("Addresses backup or restore error: disk full",
                string.Format(PELVAVIODatabaseProvider.BackupRestoreError2Parameters, "Addresses", "disk full"));
        }
    }
}
