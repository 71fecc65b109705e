/*
 * Turns the country lookup popup into a blocking call. FindCountry tags the request with a new
 * GUID, queues the popup on the application dispatcher, then sleeps in 50 ms steps until
 * CountrySelected receives a CountrySelectedEvent carrying that GUID. The fields _JobID, _Wait and
 * _country carry the result between the event handler and the waiting caller.
 */
using System;
using PriraVik.Client.Infrastructure.Services;
using Unity;

using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;
using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.Database.GUI.ViewModels;
using PELVAVIO.Shipping.Database.GUI.Events;
namespace PELVAVIO.Shipping.Database.GUI.Services
{
    public class CountryLookupService : ICountryLookupService
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;
        private string _JobID;
        private bool _Wait;
        private Country _country;
 

        public CountryLookupService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._securityRegistry = securityRegistry;
            this._container = container;
            this._eventaggregator = eventaggregator;
            this._logger = logger;
            this._eventaggregator.GetEvent<CountrySelectedEvent>().Subscribe(CountrySelected);
        
        }

        private void CountrySelected(CountrySelectedPayload p)
        {
            // Payloads for other requests are ignored, and so are payloads that arrive after a
            // newer FindCountry has replaced _JobID.
            if (p.ID == _JobID)
            {
                _country = p.Country;
                _Wait = false;
            }
        }




        /// <summary>
        /// LookupCountry
        /// </summary>
        /// <returns>CountryLookupInformation</returns>
        public CountryLookupInformation FindCountry()
        {
            
            _country = null;
            CountryLookupInformation info = new CountryLookupInformation();
            _Wait = true;
            _JobID = Guid.NewGuid().ToString();
            // The caller must not be the dispatcher's own thread. The popup is only queued here,
            // and while that thread sleeps below the popup would never open and _Wait would stay
            // true.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                new Action(() => {

                    
                    CountryLookupPopupViewModel country = _container.Resolve<CountryLookupPopupViewModel>();
                    country.GUID = _JobID;
 
                    this._eventaggregator.GetEvent<OpenPopupWindow>().Publish(country); 


                }), null);


            //Block thread
            while (_Wait)
            {
                System.Threading.Thread.Sleep(50);
            }

            // A matching event whose Country is null is reported as a cancellation.
            if (_country == null)
                info.Canceled = true;
            else
            {
                info.Canceled = false;
                info.CountryCode = _country.Code;
                info.CountryName = _country.Name;
                // JobID is filled only when a country was chosen.
                info.JobID = _JobID;
            }

            return info;

        }
    }
}
