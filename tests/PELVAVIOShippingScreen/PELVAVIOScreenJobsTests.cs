using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.GUI.Services;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.Infrastructure;
using PriraVik.Tests.PELVAVIO;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Unity.Lifetime;
using Xunit;
using AddressBookProvider = PriraVik.Data.SQLProvider.AddressBookProvider;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's screens fed by the module's own parts: the EDI viewer by 089's EDI generation, the
    /// templates popup by the templates provider when it opens, the ship and history screens'
    /// address lists by the module's start-up service.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOScreenJobsTests
    {
        private readonly SettingsFolderFixture _folder;

        public PELVAVIOScreenJobsTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void AGeneratedEDIRecordReachesTheViewer()
        {
            // The viewer takes records on the UI thread: a plain context stands for it here.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            IUnityContainer c = PELVAVIOEDITests.Modules();
            var viewer = new EDIConsoleViewModel(null, c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>(), null);
            var shipment = PELVAVIOEDITests.Shipment();

            string edi = c.Resolve<IEDIProvider>().GenerateEDI(shipment);

            Assert.True(SpinWait.SpinUntil(() => viewer.ShippingHistory.Count > 0, 10000));
            EDICreatedPayload record = Assert.Single(viewer.ShippingHistory);
            Assert.Same(shipment, record.Shipment);
            Assert.Equal(edi, record.EDIRecord);
        }

        [Fact]
        public void TheTemplatesPopupListsTheSavedTemplatesOnOpen()
        {
            // 048's templates table holds an ntext column, which the SQLite stand-in cannot map.
            var saved = new DatabaseMessage<List<TemplateItem>> { Status = true, Result = new List<TemplateItem> { new TemplateItem { Name = "WEEKLY", DatabaseID = 3 } } };
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterInstance(Stand<ITNTTemplatesProvider>.Of(m => m.MethodName == "GetAsync" ? Task.FromResult(saved) : null));

            var popup = new ShippingTemplatesPopupViewModel(null, c.Resolve<IEventAggregator>(), c, new EnterpriseLibraryLoggerAdapter(), null);

            Assert.True(SpinWait.SpinUntil(() => popup.Templates != null, 10000));
            Assert.Equal("WEEKLY", Assert.Single(popup.Templates).Name);
        }

        [Fact]
        public void TheAddressReloadRequestIsAnsweredFromTheAddressBook()
        {
            Data.LocalDatabase.Create();
            IUnityContainer c = Data.LocalDatabase.Container();
            c.RegisterType<IAddressBookProvider, AddressBookProvider>();
            c.RegisterType<ISharedAddressBook, SharedAddressBook>(new ContainerControlledLifetimeManager());
            var sender = new AddressBookItem { ID = "HQ", PELVAVIOAddressType = PELVAVIOAddressTypes.Sender };
            sender.Address.Company = "Acme";
            sender.Address.Country = "GB";
            sender.Address.Address1 = "1 High St";
            sender.Address.City = "London";
            c.Resolve<AddressBookProvider>().Import(sender, null, null);
            var events = c.Resolve<IEventAggregator>();
            string completed = null;
            events.GetEvent<PELVAVIOAddressesReloadCompleted>().Subscribe(r => completed = r);

            c.Resolve<StartupService>();
            events.GetEvent<PELVAVIOAddressesReloadRequested>().Publish("PELVAVIO Load");

            Assert.Equal("PELVAVIO Load", completed);
            AdressBookLookupItem loaded = c.Resolve<ISharedAddressBook>().Addresses.Single();
            Assert.Equal(PELVAVIOAddressTypes.Sender, loaded.PELVAVIOAddressType);
            Assert.Equal("Acme", loaded.Company);
        }
    }
}
