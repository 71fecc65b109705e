using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.Data;
using Unity;
using Unity.Lifetime;
using Xunit;
using DataProviderModule = PELVAVIO.Shipping.DataProvider.DataProviderModule;

namespace PriraVik.Tests.PELVAVIO
{
    /// <summary>
    /// 048's address book search, on a local database file, through the provider its module registers.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOAddressSearchTests
    {
        private const string Table =
            "CREATE TABLE [PELVAVIOAddresses] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [AddressID] nvarchar(50) NOT NULL, [AccountNumber] nvarchar(700), [VerificationCompleted] bit NOT NULL, [TaxID] nvarchar(70), [ContactID] int NOT NULL, [AddressType] nvarchar(10), [AccountType] nvarchar(30), [InjectionIndex] int, [UserID] int, [GroupID] int);";

        [Fact]
        public void AddressesAreFoundByTheirAccountNumber()
        {
            string file = LocalDatabase.Create();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = new SqlCeCommand(Table, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<IBackupRestoreRegistry, PriraVik.Desktop.Client.Services.BackupRegistry>(new ContainerControlledLifetimeManager());
            new DataProviderModule(c).Initialize();
            var addresses = c.Resolve<ITNTAddressesProvider>();
            addresses.Importing = true;
            foreach (var (id, account) in new[] { ("ACME", "123456"), ("HOME", "987654") })
            {
                var a = new PELVAVIOAddressItem { ID = id, AddressType = PELVAVIOAddressTypes.Receiver, AccountNumber = account };
                a.Address.Company = id; a.Address.Address1 = "1 High St"; a.Address.City = "London"; a.Address.Country = "GB";
                addresses.Insert(a, null, null);
            }

            var found = addresses.Get(new List<AddressSearchCriteria> { new AddressSearchCriteria(AddressSearchType.AccountNumber, SearchQualifier.Equal, "123456") }, PELVAVIOAddressTypes.NONE, null, null, true);
            var others = addresses.Get(new List<AddressSearchCriteria> { new AddressSearchCriteria(AddressSearchType.AccountNumber, SearchQualifier.NotEqual, "123456") }, PELVAVIOAddressTypes.NONE, null, null, true);

            Assert.Equal(new[] { "ACME" }, found.Select(k => k.ID));
            Assert.Equal(new[] { "HOME" }, others.Select(k => k.ID));
        }
    }
}
