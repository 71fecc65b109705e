using System;
using System.Collections.Generic;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Reflection;
using System.Security;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Settings;
using AddressBookProvider = PriraVik.Data.SQLProvider.AddressBookProvider;
using AlternateSenderAddress = PriraVik.Data.SQLProvider.Migrations.AlternateSenderAddress;
using DataSourceSettingsFileProvider = PriraVik.Data.SQLProvider.DataSourceSettingsFileProvider;
using RoleProvider = PriraVik.Data.SQLProvider.RoleProvider;
using SenderProvider = PriraVik.Data.SQLProvider.SenderProvider;
using SettingsProvider = PriraVik.Data.SQLProvider.SettingsProvider;
using Unity;
using Xunit;

namespace PriraVik.Tests.Data
{
    /// <summary>
    /// 006's providers (the classes its module registers for these interfaces) on a database file
    /// the test makes.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class DataProviderTests
    {
        private static AddressBookItem Address(string id, string company)
        {
            var item = new AddressBookItem { ID = id, AccountNumber = "123456789" };
            item.Address.Company = company;
            item.Address.Address1 = "1 Main St";
            item.Address.City = "Memphis";
            item.Address.State = "TN";
            item.Address.PostalCode = "38116";
            item.Address.Country = "US";
            return item;
        }

        internal static Sender NewSender(string name)
        {
            var sender = new Sender { Name = name, AccountNumber = "510087020", Company = "Acme", Address1 = "1 Main St", City = "Memphis", State = "TN", PostalCode = "38116", Country = "US" };
            sender.PhoneNumber.PhoneNumber = "9015550100";
            return sender;
        }

        private static SecureString Secure(string s)
        {
            var secure = new SecureString();
            foreach (char c in s) secure.AppendChar(c);
            return secure;
        }

        [Fact]
        public void AddressBookStoresReadsAndSearchesEntries()
        {
            LocalDatabase.Create();
            var book = LocalDatabase.Container().Resolve<AddressBookProvider>();

            // Imported: an interactive insert ends by publishing through the WPF dispatcher, which
            // Mono does not implement.
            book.Import(Address("acme1", "Acme Tools"), null, null);
            book.Import(Address("bolt1", "Bolt Supply"), null, 7);

            AddressBookItem read = book.Get(book.Get(AddressType.Address, null, null, true).Single().DatabaseID.Value);
            Assert.Equal("ACME1", read.ID);
            Assert.Equal("123456789", read.AccountNumber);
            Assert.Equal(new[] { "ACME1" }, book.Get(AddressType.Address, null, null, true).Select(k => k.ID));
            Assert.Equal(2, book.Get(AddressType.Address, null, new List<int> { 7 }, true).Count);
            var search = new List<AddressSearchCriteria> { new AddressSearchCriteria(AddressSearchType.Company, SearchQualifier.Like, "supply") };
            Assert.Equal("BOLT1", book.Get(search, AddressType.Address, null, new List<int> { 7 }, true).Single().ID);
            Assert.Throws<Exception>(() => book.Import(Address("ACME1", "Acme Again"), null, null));
        }

        [Fact]
        public void SendersAreStoredWithTheirExtendedInformation()
        {
            LocalDatabase.Create();
            var senders = LocalDatabase.Container().Resolve<SenderProvider>();
            var sender = NewSender("Main Dock");
            sender.SenderExtendedInformation.Add(new KeyValuePair<string, string>("Dock", "4"));

            int id = senders.Insert(sender, 3, null);

            Sender read = senders.Get(id);
            Assert.Equal("Main Dock", read.Name);
            Assert.Equal("510087020", read.AccountNumber);
            Assert.Contains(new KeyValuePair<string, string>("Dock", "4"), read.SenderExtendedInformation);
            Assert.Single(senders.Get(3, null, false));
            Assert.Empty(senders.Get(4, null, true));
        }

        [Fact]
        public void SettingsAreAddedThenUpdatedInPlace()
        {
            LocalDatabase.Create();
            var settings = LocalDatabase.Container().Resolve<SettingsProvider>();
            var item = new SettingItem { Key = "K1", Name = "Printer", ModuleName = "Labels", Value = "P1", SettingImplementationLevel = SettingsImplementationLevel.Global, SettingImplementationLevelID = "" };

            int id = settings.AddUpdate(item);
            item.Value = "P2";
            Assert.Equal(id, settings.AddUpdate(item));

            Assert.Equal("P2", settings.GetItem("labels", SettingsImplementationLevel.Global).Single().Value);
            item.SettingImplementationLevel = SettingsImplementationLevel.User;
            Assert.Throws<Exception>(() => settings.AddUpdate(item));
        }

        [Fact]
        public void DataSourceSettingWithoutSubtypeIsFoundByGetItems()
        {
            LocalDatabase.Create();
            var files = LocalDatabase.Container().Resolve<DataSourceSettingsFileProvider>();

            int id = files.Insert(new DatabaseDataSourceSettingFile { Name = "Orders", SettingType = "Import", SettingSubType = "", XML = "<?xml version=\"1.0\"?><a/>" });

            DatabaseDataSourceSettingFile found = files.GetItems("Import", "", null, null, true).Single();
            Assert.Equal(id, found.DatabaseID);
            Assert.Equal("PD94bWwgdmVyc2lvbj0iMS4wIj8+PGEvPg==", found.XML);
            Assert.Equal("<?xml version=\"1.0\"?><a/>", files.GetItem(id).XML);
        }

        [Fact]
        public void AlternateContactColumnIsAddedWithoutAValueForExistingSenders()
        {
            var migration = new AlternateSenderAddress();
            migration.Up();
            var operations = (IEnumerable<MigrationOperation>)typeof(DbMigration).GetProperty("Operations", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(migration);

            string add = new SqlServerMigrationSqlGenerator().Generate(operations, "2008").Select(k => k.Sql).Single(k => k.Contains("ADD [AlternateContactID]"));

            Assert.DoesNotContain("NOT NULL", add);
        }

        [Fact]
        public void UsersAreAddedAndAuthenticatedByPassword()
        {
            LocalDatabase.Create();
            var security = LocalDatabase.Container().Resolve<RoleProvider>();

            int id = security.User_Add("ann", Secure("pw-1"), "Ann Lee");

            var ok = security.AuthenticateUser("ann", Secure("pw-1"));
            Assert.True(ok.Authenicated);
            Assert.Equal(id, ok.User.UserId);
            Assert.False(security.AuthenticateUser("ann", Secure("pw-2")).Authenicated);
            Assert.Throws<Exception>(() => security.User_Add("ann", Secure("pw-3")));
        }
    }
}
