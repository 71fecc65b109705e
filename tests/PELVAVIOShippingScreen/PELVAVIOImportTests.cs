using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;
using DataProviderModule = PELVAVIO.Shipping.DataProvider.DataProviderModule;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 044's migration popup importing an address book and an article file (pipe-separated, as the
    /// old program exports them) into the PELVAVIO tables through the providers 048's module registers,
    /// on a local database file.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOImportTests
    {
        private const string Tables =
            "CREATE TABLE [PELVAVIOAddresses] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [AddressID] nvarchar(50) NOT NULL, [AccountNumber] nvarchar(700), [VerificationCompleted] bit NOT NULL, [TaxID] nvarchar(70), [ContactID] int NOT NULL, [AddressType] nvarchar(10), [AccountType] nvarchar(30), [InjectionIndex] int, [UserID] int, [GroupID] int);" +
            "CREATE TABLE [PELVAVIOArticles] ([ID] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [Code] nvarchar(10) NOT NULL, [InvoiceDescription1] nvarchar(78), [InvoiceDescription2] nvarchar(78), [InvoiceDescription3] nvarchar(78), [UNNumber] nvarchar(4), [PackingGroup] nvarchar(5), [CommodityID] int NOT NULL, [UserID] int, [GroupID] int);";

        private class PlainView : IMultiselectPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>The shell's commands: records the messages shown and signals each one.</summary>
        private class Shell : RealProxy
        {
            public readonly List<string> Messages = new List<string>();
            public readonly AutoResetEvent Shown = new AutoResetEvent(false);

            public Shell() : base(typeof(IApplicationCommands)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "DisplayMessage")
                {
                    lock (Messages) Messages.Add((string)call.Args[1]);
                    Shown.Set();
                }
                return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AddressBookAndArticlesAreImportedAndKnownArticlesUpdated()
        {
            string file = LocalDatabase.Create();
            using (var connection = new SqlCeConnection("Data Source=" + file))
            using (var command = new SqlCeCommand(Tables, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            IUnityContainer c = LocalDatabase.Container();
            var shell = new Shell();
            var commands = (IApplicationCommands)shell.GetTransparentProxy();
            c.RegisterInstance(commands);
            // The module adds its backup entries to the registry that the program registers first.
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IBackupRestoreRegistry, PriraVik.Desktop.Client.Services.BackupRegistry>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            new DataProviderModule(c).Initialize();
            var articles = c.Resolve<ITNTArticlesProvider>();
            articles.Insert(new PELVAVIOArticle { Code = "A1", Description = "Old", OriginCountryCode = "GB", ItemValue = new PELVAVIOMoney() }, null, null);

            string folder = Path.Combine(Path.GetTempPath(), "PriraVikImportTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Contacts of one company (the second is the preferred one), then a sender.
            File.WriteAllLines(Path.Combine(folder, "AddressBook.csv"), new[]
            {
                "NadID|ShortName|ContactName|ContactPrefered|AccountNumber|AddressTypeDescription|AccountType|Address1|Address2|Town|CompanyName|LocatedCountry|Postcode|County|Email|ContactEmail|ContactDialCode|ContactTelephone|DialCode|Telephone|VAT",
                "1|ACME|Ann|0||Receiver|TNTUKNationalGL|1 High St||London|Acme Ltd|GB|EC1A 1BB||info@acme.example|ann@acme.example|||+44|20 7946 0000|",
                "2|ACME|Bob|1||Receiver|TNTUKNationalGL|1 High St||London|Acme Ltd|GB|EC1A 1BB||info@acme.example||+44|20 7946 0001|||",
                // A third contact of the company, not preferred: imported under its own ID too.
                "4|ACME|Cid|0||Receiver|TNTUKNationalGL|1 High St||London|Acme Ltd|GB|EC1A 1BB||info@acme.example||||+44|20 7946 0002|",
                "3|HOME||0|123456789|Sender|TNTUKNationalGL|2 Low Rd||Leeds|Home Co|GB|LS1 1AA||||||+44|113 496 0000|GB123",
            });
            File.WriteAllLines(Path.Combine(folder, "Articles.csv"), new[]
            {
                "ArticleCodeTX|DescriptionTX|ExportLicenseTX|TariffCodeTX|InvoiceDescription1TX|InvoiceDescription2TX|InvoiceDescription3TX|ValueNR|WeightNR|CountryOfOriginTX|PackingGroupTX|UNNumberTX",
                "A1|Bolts|||||Bolts|3|2|GB||",
                "A2|Nuts|||||Nuts|4|1|DE||",
            });

            var vm = new MultiselectPopupViewModel(new PlainView(), c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>(), c.Resolve<IUserSecurityPermissions>(), commands, null);
            vm.ImportPath = folder;
            // The account type of the file's first row is preselected.
            Assert.Equal(PELVAVIOAccountType.UK_National, vm.SelectedAccountType);
            Assert.Equal(new[] { "Addresses", "Articles" }, vm.ImportData.Select(i => i.Name));

            vm.ImportCommand.Execute(null);
            Assert.True(shell.Shown.WaitOne(TimeSpan.FromSeconds(60)));

            Assert.Contains("Addresses: Success-4 Failed-0", vm.LogEntries.Select(e => e.Message));
            Assert.Contains("Articles: Success-2 Failed-0", vm.LogEntries.Select(e => e.Message));
            var addresses = c.Resolve<ITNTAddressesProvider>();
            var receivers = addresses.Get(PELVAVIOAddressTypes.Receiver, null, null, true);
            Assert.Equal(new[] { "ACME_ANN", "ACME_BOB", "ACME_CID" }, receivers.Select(a => a.ID).OrderBy(k => k));
            Assert.Equal("ann@acme.example", receivers.Single(a => a.ID == "ACME_ANN").Email.Address);
            Assert.Equal("+44 20 7946 0001", receivers.Single(a => a.ID == "ACME_BOB").PhoneNumber.PhoneNumber);
            var sender = addresses.Get(PELVAVIOAddressTypes.Sender, null, null, true).Single();
            Assert.Equal("123456789", sender.AccountNumber);
            Assert.Equal(PELVAVIOAccountType.UK_National, sender.AccountType);

            var stored = articles.Get(null, null, true);
            Assert.Equal(new[] { "A1", "A2" }, stored.Select(a => a.Code));
            Assert.Equal("Bolts", stored[0].Description);
            Assert.Equal("DE", stored[1].OriginCountryCode);
        }
    }
}
