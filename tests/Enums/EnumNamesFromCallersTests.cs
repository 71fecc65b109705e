using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.GUI.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Xunit;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using Country = PriraVik.BusinessObjects.Country;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;

namespace PriraVik.Tests.Enums
{
    /// <summary>
    /// Names of another version judged by their callers: the shipping screen opens its
    /// alternate delivery address as Delivery, which 052's address popup knows as AlternateDelivery.
    /// </summary>
    public class EnumNamesFromCallersTests
    {
        [Fact]
        public void TheDeliveryAddressPopupLocksItsCountryAndShowsItsTypesFields()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterInstance(Stand<IDispatcher>.Of());
            c.RegisterInstance(Stand<ISharedAddressBook>.Of());
            c.RegisterInstance(Stand<IAdddressBookProvider2>.Of());
            c.RegisterInstance(Stand<ITNTShipmentValidation>.Of());
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => new List<Country> { new Country { Code = "GB" } }));
            var popup = new EditAddressPopupViewModel(null, c.Resolve<IEventAggregator>(), c, new EnterpriseLibraryLoggerAdapter(), null);
            // As the shipping screen's Delivery address button hands it over (MainViewModel.EditAddress),
            // and as SetAddress puts it on the form.
            popup.CanEdit = true;
            var delivery = new AddressBookItem { PELVAVIOAddressType = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery };
            delivery.Address.Country = "GB";
            popup.Address = new Address(delivery);

            popup.Address.City = "Leeds";

            Assert.False(popup.CountryEnabled);
            Assert.True(popup.ShowMobilePhone || popup.ShowMobilePhone2);
            Assert.Contains(Languages.Resources.Resources.AddressType_AlternateDelivery, popup.Caption);
        }
    }
}
