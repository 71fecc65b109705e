using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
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
using City = PriraVik.BusinessObjects.City;
using Country = PriraVik.BusinessObjects.Country;
using ILocationProvider = PriraVik.Client.Infrastructure.Services.PELVAVIO.ILocationProvider;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's address popup looks up the cities of a postal code in the background and fills the
    /// form with them through the screen's dispatcher.
    /// </summary>
    public class PELVAVIOEditAddressCityLookupTests
    {
        [Fact]
        public void TheLookedUpCityIsWrittenOnTheDispatcherThread()
        {
            var queued = new BlockingCollection<Delegate>();
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterInstance(Stand<IDispatcher>.Of(m => { queued.Add(m.Args.OfType<Delegate>().First()); return null; }));
            c.RegisterInstance(Stand<ISharedAddressBook>.Of());
            c.RegisterInstance(Stand<IAdddressBookProvider2>.Of());
            c.RegisterInstance(Stand<ITNTShipmentValidation>.Of());
            c.RegisterInstance(Stand<ILocationProvider>.Of(m => m.MethodName == "GetCities"
                ? (object)new List<City> { new City { CityName = "LEEDS", StateCode = "" } }
                : new List<Country> { new Country { Code = "GB" } }));
            var popup = new EditAddressPopupViewModel(null, c.Resolve<IEventAggregator>(), c, new EnterpriseLibraryLoggerAdapter(), null);
            int cityThread = 0;
            popup.Address.PropertyChanged += (s, e) => { if (e.PropertyName == "City") cityThread = Thread.CurrentThread.ManagedThreadId; };

            // A city typed before the postal code that the lookup does not list gives way to the listed one.
            popup.LookupCitySate("York");
            // This thread stands for the screen's: it runs what is handed to the dispatcher.
            for (DateTime end = DateTime.Now.AddSeconds(10); Volatile.Read(ref cityThread) == 0 && DateTime.Now < end;)
                if (queued.TryTake(out Delegate d, 50)) d.DynamicInvoke();

            Assert.Equal("LEEDS", popup.Address.City);
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, cityThread);
        }
    }
}
