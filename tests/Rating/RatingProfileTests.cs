using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Rating.BusinessObjects.Models;
using PriraVik.Rating.BusinessObjects.Profiles;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;

namespace PriraVik.Tests.Rating
{
    /// <summary>
    /// The rates screen with no profile chosen reads the rating module's items as they start (as
    /// 134 also saves the items a user leaves alone); an untouched item changes nothing.
    /// </summary>
    public class RatingProfileTests
    {
        [Fact]
        public void TheUntouchedBrokerTypeLeavesBrokerSelectOff()
        {
            var c = new UnityContainer();
            c.RegisterInstance(Stand<ISmartPostHubProvider>.Of(m => new List<SmartPostHub>()));
            c.RegisterType<IModuleProfileItems, RatingProfileItems>("Rating");
            var lite = new ShipmentLite();
            var handler = new ProfileSettingsHandler(c, new EventAggregator());
            handler.InitializeHandler(lite, new RatingScreenInformation(), new LoadUserProfile(c).CleanProfile, new RatingScreenComboBoxCollections());

            handler.ApplyProfileToRatingScreen(null);

            Assert.False(lite.ShipmentSpecialServices.BrokerSelect);
        }
    }
}
