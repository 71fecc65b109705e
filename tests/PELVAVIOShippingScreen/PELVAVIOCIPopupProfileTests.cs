using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.ViewModels;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Unity.Lifetime;
using Xunit;
using DefaultShippingProfileProvider = PriraVik.Data.SQLProvider.UserProfile.DefaultShippingProfileProvider;
using ProfileItemProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider;
using ProfileProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileProvider;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// The commercial invoice popup applies the profile it selects and asks the shell for that
    /// profile's default sender.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOCIPopupProfileTests
    {
        class View : global::PELVAVIO.Shipping.GUI.Views.ICIPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void TheSelectedProfilesDefaultSenderIsRequested()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<IProfileProvider, ProfileProvider>();
            c.RegisterType<IProfileItemProvider, ProfileItemProvider>();
            c.RegisterType<IDefaultUserProfileProvider, DefaultShippingProfileProvider>();
            c.RegisterType<ILoadUserProfile, LoadUserProfile>();
            c.RegisterType<IProfileSettingsService, ProfileSettingsService>(new ContainerControlledLifetimeManager());
            c.RegisterInstance(Stand<IDispatcher>.Of(m => m.Args.OfType<Delegate>().First().DynamicInvoke()));
            c.RegisterInstance(Stand<ITNTAddressesProvider>.Of());
            c.RegisterInstance(Stand<ITNTTemplatesProvider>.Of());
            c.RegisterInstance(Stand<IAllowedServiceTypes>.Of(m => new List<PELVAVIOServiceOfferings>()));
            c.RegisterType<IModuleProfileItems, ShippingProfileItems>("ShippingUniqueName_20190709");
            c.RegisterInstance<global::PELVAVIO.Shipping.GUI.Views.ICIPopupView>(new View());
            c.RegisterInstance(Stand<IAdddressBookProvider2>.Of());
            c.RegisterInstance(Stand<ITNTShip>.Of());
            c.RegisterInstance(Stand<ICurrencyProvider>.Of(m => new List<CountryCurrency>()));
            c.RegisterInstance(Stand<IApplicationCommands>.Of());
            c.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>().UserName = "ann";
            int id = c.Resolve<IProfileProvider>().Insert(new Profile { Name = "Dock" });
            List<ProfileItem> items = c.Resolve<ILoadUserProfile>().CleanProfile;
            ProfileItem sender = items.Single(k => k.Key == "DefaultSenderID_22F3-4511-A779-07A51F4FB6E8");
            sender.Behaviour = Behaviours.OwnerLock;
            sender.Value = "HQ";
            foreach (ProfileItem item in items) { item.ProfileID = id; c.Resolve<IProfileItemProvider>().Insert(item); }
            var requested = new BlockingCollection<string>();
            c.Resolve<IEventAggregator>().GetEvent<ChangeSenderRequested>().Subscribe(requested.Add, true);

            // The popup loads the profiles and selects the only one.
            c.Resolve<CIPopupViewModel>();

            string name;
            Assert.True(requested.TryTake(out name, 20000));
            Assert.Equal("HQ", name);
        }
    }
}
