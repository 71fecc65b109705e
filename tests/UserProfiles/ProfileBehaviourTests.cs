using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Tests.Data;
using Unity;
using Xunit;
using ProfileItemProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileItemProvider;
using ProfileProvider = PriraVik.Data.SQLProvider.UserProfile.ProfileProvider;

namespace PriraVik.Tests.UserProfiles
{
    /// <summary>
    /// A behaviour chosen for a profile item in the profile editor is stored as chosen, and the
    /// rates screen applies an item under the behaviours its rating items offer.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ProfileBehaviourTests
    {
        [Fact]
        public void AnItemSavedWithAnOfferedBehaviourReadsBackWithIt()
        {
            LocalDatabase.Create();
            var container = LocalDatabase.Container();
            container.RegisterType<IProfileProvider, ProfileProvider>();
            container.RegisterType<IProfileItemProvider, ProfileItemProvider>();
            int profile = container.Resolve<IProfileProvider>().Insert(new Profile { Name = "Dock" });
            var items = container.Resolve<IProfileItemProvider>();

            items.Insert(new ProfileItem { ProfileID = profile, Key = "SpecSvc-SignatureType-20170718", Name = "Select Signature Type", Value = "Direct", Behaviour = Behaviours.Visible });

            Assert.Equal(Behaviours.Visible, Assert.Single(items.GetProfile(profile)).Behaviour);
        }

        [Fact]
        public void AProfileValueWithTheRatingItemsOfferedBehaviourIsAppliedToTheRatesScreen()
        {
            var screen = new RatingScreenInformation();
            var profile = new List<ProfileItem> { new ProfileItem { Key = "General-DisableRateBreakdown-20160428", Behaviour = Behaviours.Editable, AllowedBehaviours = new[] { Behaviours.Visible, Behaviours.Editable }, Value = "True" } };
            var handler = new ProfileSettingsHandler(new UnityContainer(), new EventAggregator());
            handler.InitializeHandler(new ShipmentLite(), screen, profile, new RatingScreenComboBoxCollections());

            handler.ApplyGeneralProfileSettings(new ObservableCollection<RatingPackage>());

            Assert.True(screen.IsRateBreakdownDisabled);
        }
    }
}
