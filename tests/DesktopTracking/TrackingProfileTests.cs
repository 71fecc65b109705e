using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Tracking;
using PriraVik.Desktop.Tracking.Events;
using PriraVik.Desktop.Tracking.ViewModels;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using ProfileItemProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider;
using ProfileProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileProvider;

namespace PriraVik.Tests.DesktopTracking
{
    /// <summary>
    /// A profile saved from the profile editor (134) with a tracking item at the behaviour its box
    /// offers; the Tracking screen opens on that profile and reads it through 006.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class TrackingProfileTests
    {
        [Fact]
        public void TheProfilesDefaultTabOpensTheScreenOnBatch()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<IProfileProvider, ProfileProvider>();
            c.RegisterType<IProfileItemProvider, ProfileItemProvider>();
            c.RegisterType<ILoadUserProfile, LoadUserProfile>();
            c.RegisterType<IModuleProfileItems, MyUserProfile>("Traking_20160615");
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterType<ISettingsCollection, NetworkSettings>("Network");
            c.RegisterInstance<ICurrentSender>(new CurrentSenderService());
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "Country_Get" ? new List<Country> { new Country { Code = "US", Name = "United States" } } : null));
            int id = c.Resolve<IProfileProvider>().Insert(new Profile { Name = "Dock" });
            // As 134's Save writes them: every item, the default tab at the behaviour its box offers.
            List<ProfileItem> items = c.Resolve<ILoadUserProfile>().CleanProfile;
            ProfileItem tab = items.Single(k => k.Key == "Trk_DfltTab_20160712");
            tab.Behaviour = tab.AllowedBehaviours.Single(b => b != Behaviours.None);
            tab.Value = "Batch";
            foreach (ProfileItem item in items) { item.ProfileID = id; c.Resolve<IProfileItemProvider>().Insert(item); }
            var events = (EventAggregator)c.Resolve<IEventAggregator>();
            var loaded = new ManualResetEventSlim();
            events.GetEvent<ProfileChangedEvent>().Subscribe(e => loaded.Set(), true);

            // The screen opens on the first profile by name, the only one here.
            var screen = new TrackingViewModel(null, events, c, c.Resolve<ILogger>(), c.Resolve<IUserSecurityPermissions>());

            Assert.True(loaded.Wait(TimeSpan.FromSeconds(30)));
            Assert.True(screen.TabBatchSelected);
        }
    }
}
