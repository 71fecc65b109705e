/*
 * Asks the user to pick a country and blocks until they do. FindCountry tags the request with a
 * new GUID and opens a CountryLookupPopupViewModel through OpenPopupWindow on the application's
 * dispatcher. It then sleeps in 50 ms steps until a CountrySelectedEvent with that GUID arrives.
 * The subscribed CountrySelected handler stores the country and clears _Wait, which ends the loop.
 */
using System;
using System.Data.SqlClient;
using PriraVik.Data.SQLProvider;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;
using Microsoft.Practices.Prism;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.BusinessObjects;
using Country = PriraVik.BusinessObjects.Country;
using System.Threading;
using PriraVik.Desktop.Databases.Events;
namespace PriraVik.Desktop.Databases.Services
{
    public class CountryLookupService : ICountryLookupService
    {
        IEventAggregator _eventaggregator;
        IUnityContainer _container;
        ILogger _logger;
        IUserSecurityPermissions _securityRegistry;
        bool _Wait;
        Country _country;
        string _JobID;

        public CountryLookupService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _securityRegistry = securityRegistry;
            _container = container;
            _eventaggregator = eventaggregator;
            _logger = logger;
            _eventaggregator.GetEvent<PriraVik.Desktop.Databases.Events.CountrySelectedEvent>().Subscribe(CountrySelected);
        }
        /// <summary>
        /// Events for other jobs are ignored. A matching event with a null Country still ends the
        /// wait, and the lookup is then reported as canceled.
        /// </summary>
        private void CountrySelected(CountrySelectedPayload p)
        {
            if (p.ID == _JobID)
            {
                _country = p.Country;
                _Wait = false;

            }
        }
        public CountryLookupInformation FindCountry()
        {
            // Resetting _country first keeps an earlier lookup's country from being reported for
            // this one.
            _country = null;
            CountryLookupInformation returnValue = new CountryLookupInformation();
            _Wait = true;
            _JobID = Guid.NewGuid().ToString();
            System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {

                CountryLookupPopupViewModel vm = _container.Resolve<CountryLookupPopupViewModel>();
                vm.GUID = _JobID;
                _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }));

            // There is no timeout, so this thread stays here until a CountrySelectedEvent with
            // this job's GUID is published.
            while (_Wait)
            {
                Thread.Sleep(50);
            }
            // A null country yields Canceled true, with code, name and JobID left unset. Otherwise
            // all three are filled in and Canceled is false.
            if (_country == null)
                returnValue.Canceled = true;
            else
            {
                returnValue.Canceled = false;
                returnValue.CountryCode = _country.Code;
                returnValue.CountryName = _country.Name;
                returnValue.JobID = _JobID;
            }
            return returnValue;
        }

    }
}
