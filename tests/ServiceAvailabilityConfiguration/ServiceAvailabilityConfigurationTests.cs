using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using PriraVik.Tests.Data;
using Unity;
using Xunit;

namespace PriraVik.Tests.ServiceAvailabilityConfiguration
{
    /// <summary>031's "Availability Config" popups over 006's location provider on a local database.</summary>
    [Collection("Infrastructure settings folder")]
    public class ServiceAvailabilityConfigurationTests
    {
        private class PlainView : IEditSpecialServiceConstraintsPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        [Fact]
        public void SpecialServiceConstraintsAddTheChosenCountryToTheListItsButtonNames()
        {
            LocalDatabase.Create();
            var c = LocalDatabase.Container();
            c.RegisterType<ILocationProvider, PriraVik.Data.SQLProvider.LocationProvider>();
            foreach (string code in new[] { "CA", "US" })
                c.Resolve<ILocationProvider>().Country_Insert(new Country { Code = code, Name = code });
            var popup = c.Resolve<EditSpecialServiceConstraintsPopupViewModel>(new Unity.Resolution.DependencyOverride<IEditSpecialServiceConstraintsPopupView>(new PlainView()));

            popup.AddCountryCommand.Execute("DOMESTIC");
            popup.CountrySelected = popup.CountryList.Single(k => k.Code == "CA");
            popup.AddCountryCommand.Execute("INTL");

            Assert.Equal("US", popup.DomesticCountries.Single().Code);
            Assert.Equal("CA", popup.InternationalCountries.Single().Code);
        }
    }
}
