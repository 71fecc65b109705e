using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider;
using PriraVik.Desktop.MIBEVIO.Events;
using PriraVik.Desktop.MIBEVIO.ViewModels;
using PriraVik.Desktop.MIBEVIO.Views;
using PriraVik.Rating.BusinessObjects.Profiles;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.Migration
{
    /// <summary>
    /// 149's migration, as 018's install wizard runs it (resolve IMigrationUIViewModel, call
    /// Migrate, wait for MIBEVIOMigrationCompletedEvent), from a legacy folder the test writes into
    /// a local database through 006's providers. No meters file, so the carrier's web services
    /// are not called.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class MigrationTests
    {
        [Fact]
        public void MigrateWritesAddressBookAccountsBoxesAndProfileSettings()
        {
            LocalDatabase.Create();
            IUnityContainer container = LocalDatabase.Container();
            container.RegisterType<IAddressBookProvider, AddressBookProvider>();
            container.RegisterType<IThirdPartyAccountProvider, ThirdPartyAccountProvider>();
            container.RegisterType<IBoxProvider, DimensionProvider>();
            container.RegisterType<ISettingsProvider, SettingsProvider>();
            container.RegisterType<IProfileProvider, PriraVik.Data.SQLProvider.UserProfile.ProfileProvider>();
            container.RegisterType<IProfileItemProvider, PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider>();
            container.RegisterType<IDefaultUserProfileProvider, PriraVik.Data.SQLProvider.UserProfile.DefaultShippingProfileProvider>();
            container.RegisterType<ILoadUserProfile, LoadUserProfile>();
            // The rating module's profile items read senders, hubs and locations.
            container.RegisterType<ISenderProvider, SenderProvider>();
            container.RegisterType<ISmartPostHubProvider, SmartPostProvider>();
            container.RegisterType<ILocationProvider, LocationProvider>();
            container.RegisterType<IModuleProfileItems, RatingProfileItems>("Rating");
            // The default profile is stored for the user who is logged in.
            container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>().UserName = "shipper";
            container.RegisterInstance<IMigrationUIView>(null);
            container.RegisterType<IMigrationUIViewModel, MigrationUIViewModel>();

            string folder = Path.Combine(Path.GetTempPath(), "PriraVikMigrationTests", Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // Two rows share an ID in another case: one entry is stored.
            File.WriteAllText(folder + "Addressbook.xml",
                "<AddressBook>" +
                "<Address><ID>acme</ID><Company>Acme Tools</Company><Contact>Ann</Contact><Address1>1 Main St</Address1><City>Memphis</City><State>TN</State><Zip>38116</Zip><Country>US</Country><Phone>9015550100</Phone><Residential>false</Residential></Address>" +
                "<Address><ID>ACME</ID><Company>Acme Again</Company><Contact>Bob</Contact><Address1>2 Main St</Address1><City>Memphis</City><State>TN</State><Zip>38116</Zip><Country>US</Country><Phone>9015550101</Phone></Address>" +
                "</AddressBook>");
            File.WriteAllText(folder + "account_numbers.xml",
                "<Accounts><Account><Name>Parts supplier</Name><Account>123456789</Account></Account></Accounts>");
            File.WriteAllText(folder + "products.xml",
                "<Products><Box><ID>Small</ID><Length>10</Length><Width>8</Width><Height>4</Height><Weight>1.5</Weight></Box></Products>");
            File.WriteAllText(folder + "settings.xml",
                "<Settings><RatePackage_DefaultResidential>True</RatePackage_DefaultResidential><RateRequireDimensions>False</RateRequireDimensions>" +
                "<RatePackage_ServiceType>PRIORITY_OVERNIGHT</RatePackage_ServiceType><RatePackage_PackageType>PRIRAVIK_BOX</RatePackage_PackageType>" +
                "<RatePackage_SpecialServices_SignatureOptions>ADULT</RatePackage_SpecialServices_SignatureOptions><RatePackage_SpecialServices_ReturnOptions>None</RatePackage_SpecialServices_ReturnOptions>" +
                "<RatePackage_DropOffType>Drop_Box</RatePackage_DropOffType><DefaultCurrencyType>USD</DefaultCurrencyType><Rate_BrokerType>NONE</Rate_BrokerType>" +
                "<RatePackage_DefaultLANNEVEL>False</RatePackage_DefaultLANNEVEL><RateSmartpost>False</RateSmartpost><RateSmartPostEndoresement>NONE</RateSmartPostEndoresement><RateSmartPostHubIDs></RateSmartPostHubIDs></Settings>");

            var vm = container.Resolve<IMigrationUIViewModel>();
            ((MigrationUIViewModel)vm).MIBEVIODatabasePath = folder;
            var done = new ManualResetEventSlim();
            container.Resolve<IEventAggregator>().GetEvent<MIBEVIOMigrationCompletedEvent>().Subscribe(s => done.Set(), true);
            vm.Migrate();
            Assert.True(done.Wait(TimeSpan.FromMinutes(2)));

            var book = container.Resolve<IAddressBookProvider>().Get(PriraVik.BusinessObjects.Enums.AddressType.Address, null);
            Assert.Equal("Acme Tools", Assert.Single(book).Address.Company);
            Assert.Equal("123456789", Assert.Single(container.Resolve<IThirdPartyAccountProvider>().Get(null, null, true)).AccountNumber);
            Assert.Equal(10, Assert.Single(container.Resolve<IBoxProvider>().Get(null, null, true)).Length);

            int profileId = container.Resolve<DefaultUserProfileEnabledSettings>().DefaultUserProfileName.Value;
            var items = container.Resolve<IProfileItemProvider>().GetProfile(profileId);
            Assert.Equal("PriorityOvernight", items.Single(k => k.Key == "General-DefaultServiceType-20150910").Value);
            Assert.True(items.Single(k => k.Key == "Pkg-DefaultResidential-20160407").ValueBool);
        }
    }
}
