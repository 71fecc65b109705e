using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using ProfileItemProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider;
using ProfileProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileProvider;
using GUIShipment = PELVAVIO.Shipping.GUI.Models.Shipment;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// A profile saved from the profile editor (134) holds every item of 052's list; 052's screen
    /// reads it back through 006, 005's LoadUserProfile and 113's ProfileSettingsService.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class PELVAVIOProfileTests
    {
        private const string Instructions = "DeliveryInstructions_22F3-4511-A779-07A51F4FB6E8";

        [Fact]
        public void AProfileWithOneItemSetLeavesTheCopiesAndTheDefaultSenderAsTheyWere()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<IProfileProvider, ProfileProvider>();
            c.RegisterType<IProfileItemProvider, ProfileItemProvider>();
            c.RegisterType<ILoadUserProfile, LoadUserProfile>();
            c.RegisterInstance(Stand<IDispatcher>.Of());
            c.RegisterInstance(Stand<ITNTAddressesProvider>.Of());
            c.RegisterInstance(Stand<ITNTTemplatesProvider>.Of());
            c.RegisterInstance(Stand<IAllowedServiceTypes>.Of(m => new List<PELVAVIOServiceOfferings>()));
            c.RegisterType<IModuleProfileItems, ShippingProfileItems>("ShippingUniqueName_20190709");
            int id = c.Resolve<IProfileProvider>().Insert(new Profile { Name = "Dock" });
            // As 134's Save writes them: every item, the others left at their starting behaviour.
            List<ProfileItem> items = c.Resolve<ILoadUserProfile>().CleanProfile;
            ProfileItem set = items.Single(k => k.Key == Instructions);
            set.Behaviour = Behaviours.OwnerLock;
            set.Value = "Ring the bell";
            foreach (ProfileItem item in items) { item.ProfileID = id; c.Resolve<IProfileItemProvider>().Insert(item); }
            var service = new ProfileSettingsService();
            service.SetProfileItems(c, new Profile { DatabaseID = id }, id);

            // The screen's clear applies the profile's documents to its new shipment.
            var screen = (MainViewModel)FormatterServices.GetUninitializedObject(typeof(MainViewModel));
            var shipment = new GUIShipment();
            typeof(MainViewModel).GetField("_Shipment", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, shipment);
            typeof(MainViewModel).GetField("_ProfileService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, service);
            typeof(MainViewModel).GetMethod("ApplyProfileDocuments", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);

            Assert.Equal(1, shipment.Documents.OutboundConsignmentNoteCopies);
            // ApplyProfileAddresses loads the profile's sender only where this says so.
            Assert.False(service.ProfileItemEnabled("DefaultSenderID_22F3-4511-A779-07A51F4FB6E8"));
            Assert.Equal("Ring the bell", service.ProfileGetString(Instructions));
        }
    }
}
