using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.Data;
using Unity;
using Xunit;
using DataProviderModule = PELVAVIO.Shipping.DataProvider.DataProviderModule;
using PELVAVIOArticlesBackupProvider = PELVAVIO.Shipping.DataProvider.Providers.PELVAVIOArticlesBackupProvider;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 048's customs articles, as its module registers them, on a local database file: the
    /// article list and the articles backup.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOArticlesTests
    {
        private static IUnityContainer Container()
        {
            string file = LocalDatabase.Create();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = new SqlCeCommand("CREATE TABLE [PELVAVIOArticles] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [Code] nvarchar(10) NOT NULL, [InvoiceDescription1] nvarchar(78), [InvoiceDescription2] nvarchar(78), [InvoiceDescription3] nvarchar(78), [UNNumber] nvarchar(4), [PackingGroup] nvarchar(5), [CommodityID] int NOT NULL, [UserID] int, [GroupID] int);", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<ICommodityProvider, PriraVik.Data.SQLProvider.CommodityProvider>();
            c.RegisterType<ISecurityProvider, PriraVik.Data.SQLProvider.RoleProvider>();
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IBackupRestoreRegistry, PriraVik.Desktop.Client.Services.BackupRegistry>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            new DataProviderModule(c).Initialize();
            return c;
        }

        private static PELVAVIOArticle Article(string code)
        {
            return new PELVAVIOArticle { Code = code, Description = code, OriginCountryCode = "GB", ItemValue = new PELVAVIOMoney() };
        }

        [Fact]
        public void TheListHoldsTheUsersAndTheGlobalArticles()
        {
            IUnityContainer c = Container();
            // A commodity of the main list shares the commodity table, so article and commodity
            // IDs differ from here on.
            c.Resolve<ICommodityProvider>().Insert(new Commodity { ID = "widget", Description = "Steel widget", NumberOfUnits = 1, CountryOfManufacture = "US" }, null, null);
            var articles = c.Resolve<ITNTArticlesProvider>();
            articles.Insert(Article("MINE"), 7, null);
            articles.Insert(Article("SHARED"), null, null);

            Assert.Equal(new[] { "MINE", "SHARED" }, articles.Get(7, null, true).Select(a => a.Code));
        }

        [Fact]
        public void ABackupOfNoArticlesRestoresNone()
        {
            IUnityContainer c = Container();
            var articles = c.Resolve<ITNTArticlesProvider>();
            articles.Insert(Article("OLD"), null, null);
            string folder = Path.Combine(Path.GetTempPath(), "PriraVikDataTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // As the backup screen hands it over: its folder with a trailing separator, the global (Global_) backup.
            var info = new BackupRestoreInformation { FolderPath = folder + "\\", JobID = "backup", Level = RestoreLevel.Group, RestoreType = RestoreAppendOverwriteType.Overwrite };
            var backup = c.Resolve<PELVAVIOArticlesBackupProvider>();
            Assert.False(backup.Backup(info).Error);

            articles.Delete(null, null, true);
            Assert.False(backup.Backup(info).Error);
            backup.Restore(info);

            Assert.Empty(articles.Get(null, null, true));
        }
    }
}
