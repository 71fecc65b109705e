using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.DataProvider;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>The Link profile list (062) filtered by owner: a user's profiles and a group's profiles.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkProfileOwnerTests
    {
        private readonly SettingsFolderFixture _folder;

        public LinkProfileOwnerTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private IIntegrationProvider Profiles()
        {
            LocalDatabase.Create(_folder.Root, LinkBatchTests.Integrations);
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            new IntegrationWizardDataProviderModule(c).Initialize();
            var profiles = c.Resolve<IIntegrationProvider>();
            profiles.Insert(new PriraVik.Integration.Business.Integration { Name = "Ann orders", UserID = 1, IntegrationType = IntegrationTypes.Integration });
            profiles.Insert(new PriraVik.Integration.Business.Integration { Name = "Bob orders", UserID = 2, IntegrationType = IntegrationTypes.Integration });
            profiles.Insert(new PriraVik.Integration.Business.Integration { Name = "Sales orders", GroupID = 5, IntegrationType = IntegrationTypes.Integration });
            profiles.Insert(new PriraVik.Integration.Business.Integration { Name = "Stock orders", GroupID = 6, IntegrationType = IntegrationTypes.Integration });
            return profiles;
        }

        [Fact]
        public void AUserSeesOnlyTheProfilesThatUserOwns()
        {
            var names = Profiles().Get(1, new List<int>(), false, IntegrationTypes.Integration).Select(k => k.Name);

            Assert.Equal(new[] { "Ann orders" }, names);
        }

        [Fact]
        public void AGroupListShowsOnlyThoseGroupsProfiles()
        {
            var names = Profiles().Get(null, new List<int> { 5 }, false, IntegrationTypes.Integration).Select(k => k.Name);

            Assert.Equal(new[] { "Sales orders" }, names);
        }
    }
}
