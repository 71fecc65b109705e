using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.BackupRestore;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.ProductCodeBackup
{
    /// <summary>
    /// The shell's product-code backup item restored with Overwrite.
    /// </summary>
    public class ProductCodeRestoreTests
    {
        [Fact]
        public void AnOverwriteFromAFolderWithoutProductCodesKeepsTheStoredCodesAndReportsTheFailure()
        {
            var calls = new List<string>();
            var c = new UnityContainer();
            c.RegisterInstance(Stand<IProductCodeProvider>.Of(m =>
            {
                calls.Add(m.MethodName + m.ArgCount);
                return m.MethodName == "Get" ? new List<ProductCodes> { new ProductCodes { ModuleName = "Shipping" } } : null;
            }));
            var provider = new ProductCodeBackupRestoreProvider(new EventAggregator(), c, null, null);
            string folder = Path.Combine(Path.GetTempPath(), "ProductCodeBackup_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var status = provider.Restore(new BackupRestoreInformation { FolderPath = folder, RestoreType = RestoreAppendOverwriteType.Overwrite });

                Assert.DoesNotContain("Delete0", calls);
                Assert.True(status.Error);
                Assert.Contains("Restore Failure: Product Codes", status.Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
