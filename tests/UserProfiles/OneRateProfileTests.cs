using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.UserProfiles.GUI.ViewModels;
using PriraVik.Desktop.UserProfiles.GUI.Views;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using PriraVik.Tests.Data;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using ProfileItemProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider;
using ProfileProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileProvider;

namespace PriraVik.Tests.UserProfiles
{
    /// <summary>
    /// One Rate is the rating module's profile item, which the rates screen (021) and the shipping
    /// screen (022) both read; the profile editor (134) shows it in the rating tab alone.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class OneRateProfileTests
    {
        private const string OneRate = "Pkg-IsOneRateEnabled-20150910";

        class View : IProfileSettingsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void OneRateSetInTheEditorReachesTheRatesAndShippingScreens()
        {
            LocalDatabase.Create();
            IUnityContainer c = LocalDatabase.Container();
            c.RegisterType<IProfileProvider, ProfileProvider>();
            c.RegisterType<IProfileItemProvider, ProfileItemProvider>();
            c.RegisterType<ILoadUserProfile, LoadUserProfile>();
            c.RegisterInstance(Stand<ISmartPostHubProvider>.Of(m => new List<SmartPostHub>()));
            // As 021's and 022's modules register their items.
            c.RegisterType<IModuleProfileItems, RatingProfileItems>(Desktop.Rating.Models.ModuleName.Name);
            c.RegisterType<IModuleProfileItems, Desktop.Shipping.Models.ShippingProfileItems>("ShippingUniqueName_20150623");
            int id = c.Resolve<IProfileProvider>().Insert(new Profile { Name = "Dock" });

            // The editor lays out a tab a module; every item is saved, One Rate set, the others as
            // they start.
            var editor = new ProfileSettingsPopupViewModel(new View(), c.Resolve<IEventAggregator>(), c, null, null);
            typeof(ProfileSettingsPopupViewModel).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, null);
            List<ProfileItem> shown = editor.Items.SelectMany(g => g.SubCollections).SelectMany(s => s.Settings).ToList();
            ProfileItem oneRate = shown.Single(k => k.Key == OneRate);
            Assert.Equal(Behaviours.Editable, oneRate.Behaviour);
            oneRate.ValueBool = true;
            // The save then posts the reload through WPF's application, which the tests lack.
            Record.Exception(() => editor.Save(id, shown));

            var rates = new Desktop.Rating.Models.RatingScreenInformation();
            var handler = new ProfileSettingsHandler(c, new EventAggregator());
            handler.InitializeHandler(new ShipmentLite(), rates, c.Resolve<ILoadUserProfile>().LoadedProfile(id), new Desktop.Rating.Models.RatingScreenComboBoxCollections());
            handler.ApplyProfileToRatingScreen(null);
            Assert.True(rates.IsOneRateEnabled);

            var shipping = new PriraVik.BusinessObjects.Shipping.ProfileSettingsService();
            shipping.SetProfileItems(c, new Profile { DatabaseID = id }, id);
            Assert.True(shipping.ProfileGetBool(OneRate));
        }
    }
}
