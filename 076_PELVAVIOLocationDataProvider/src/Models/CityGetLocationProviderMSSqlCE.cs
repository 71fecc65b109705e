/*
 * Serves location and currency lookups (states, countries, cities, postal-code formats and
 * currencies) by passing each call to an ISQLCELocationProvider taken lazily from the Unity
 * container. Each lookup first calls Initialize, which resolves that provider only while the field
 * is still unset. The provider reports problems through an out exception. Most methods log it and
 * throw: state, country and currency calls wrap it in a new Exception, while city and
 * postal-awareness calls rethrow it unchanged. The data load date is read once and then kept for
 * the life of the instance.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PELVAVIO.Location.DataProvider.Services;
using PELVAVIO.Location.DataProvider.Models;

namespace PELVAVIO.Location.DataProvider.Models
{
    public class CityGetLocationProviderMSSqlCE : ILocationProvider,ICurrencyProvider
    {
        /// <summary>
        /// Category text attached to every log entry this class writes.
        /// </summary>
        private const string Subtitle = "PELVAVIO Location Provider";
        /// <summary>
        /// Null until Initialize resolves it, and still null if the container cannot supply it.
        /// </summary>
        private ISQLCELocationProvider _DataSetProviderCE;
        private readonly IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;
        
        /// <summary>
        /// Null means the load date has not been read yet. Once it is set, DataLoadDate returns it
        /// without asking the provider again.
        /// </summary>
        private Nullable<DateTime> _DataLoadDateTime;
        

        public DateTime DataLoadDate
        {
            // On any problem the getter returns 1 January 1900: the provider is unavailable, the
            // provider reports error text, or an exception occurs. The field is assigned before
            // the error text is checked, so whatever value the provider returned is cached even on
            // a call that logs an error.
            get
            {
                //Just use what is found when the BE runs...no need to go back to teh source
                if (_DataLoadDateTime.HasValue)
                {
                    return _DataLoadDateTime.Value;
                }

                try
                {
                    if (_DataSetProviderCE == null)
                    {
                        Initialize();
                    }
                    if (_DataSetProviderCE == null)
                    {
                        // Calls the logger directly rather than through Log, so this entry is
                        // written even when LoggingEnabled returns false.
                        _Logger.Log("Could not Load resolve 'ISQLCELocationProvider' for PELVAVIO Location Data DateTime", Subtitle, Priority.Medium, 0, TraceEventType.Error);
                        return new DateTime(1900, 1, 1);
                    }
                    string error;
                    _DataLoadDateTime=_DataSetProviderCE.GetLoadInformationDateTime(out error);
                    if (error.Length > 0)
                    {
                        _Logger.Log(string.Format("Could not Load PELVAVIO Location Data DateTime: {0}", error), Subtitle, Priority.Medium, 0, TraceEventType.Error);
                        return new DateTime(1900, 1, 1);
                    }
                        
                    
                    return _DataLoadDateTime.Value;
                }
                catch (Exception ex)
                {
                    _Logger.Log(string.Format("Could not Load PELVAVIO Location Data DateTime: {0}", ex.Message), Subtitle, Priority.Medium, 0, TraceEventType.Error);
                    return new DateTime(1900, 1, 1);
                }
            }
        }
        
        
        /// <summary>
        /// Resolves the event aggregator, logger, commands and dispatcher at construction. The
        /// location provider is resolved later, on first use, by Initialize.
        /// </summary>
        public CityGetLocationProviderMSSqlCE(IUnityContainer container)
        {
            _Container = container;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = _Container.Resolve<PriraVik.Client.Infrastructure.Adapters.Logging.ILogger>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
        }


        private void Log(Exception ex)
        {
            if (ex != null)
            {
                Log(ex.Message, eventType: TraceEventType.Error, priority: Priority.Medium, eventID: 1);
            }
        }
        /// <summary>
        /// Writes only when a logger exists and reports that logging is enabled. The defaults give
        /// a low-priority information entry with event id 1.
        /// </summary>
        private void Log(string msg, TraceEventType eventType = TraceEventType.Information, Priority priority = Priority.Low, int eventID = 1)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(msg, Subtitle, priority, eventID, eventType);
            }
        }
        /// <summary>
        /// Any exception raised while posting the message is caught and discarded, so the caller
        /// never sees it.
        /// </summary>
        private void DisplayNotification(string msg)
        {
            try
            {
                if (_Commands != null)
                {
                    _Commands.NotificationAreaMessage(msg);
                }
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Cheap to call before every lookup because it does nothing once the provider field is
        /// set. If resolution fails, the exception is dropped without logging and the field stays
        /// null.
        /// </summary>
        internal void Initialize()
        {
            string error = "";
            try
            {
                if (_DataSetProviderCE == null)
                {
                    try
                    {
                        _DataSetProviderCE = _Container.Resolve<ISQLCELocationProvider>();
                    }
                    catch (Exception) 
                    {
                        _DataSetProviderCE = null;
                    }
                }
                if (!string.IsNullOrEmpty(error))
                {
                    throw new Exception(error);
                }
            }
            catch (Exception ex)
            {
                Log("Initialize: " + ex.Message, TraceEventType.Error, Priority.Medium, 1);
            }
        }
        List<State> ILocationProvider.State_Get(string country)
        {
            Initialize();
            Exception e;
            var states = _DataSetProviderCE.State_Get(country, out e);
            // Sorts with the State type's default comparer. Only this overload sorts its result,
            // and it does so before checking the provider's exception.
            states.Sort();
            if (e != null)
            {
                _Logger.Log( e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                // The provider's exception is logged at Information level and kept as the
                // InnerException of the thrown one.
                throw new Exception("Failed to get states", e);
            }
            return states;
        }
        List<State> ILocationProvider.State_Get()
        {
            Initialize();
            Exception e;
            var states = _DataSetProviderCE.State_Get(out e);
            if (e != null)
            {
                _Logger.Log(e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get states", e);
            }
            return states;
        }
        List<Country> ILocationProvider.Country_Get()
        {
            Initialize();
            Exception e;
            var countries = _DataSetProviderCE.Country_Get(out e);
            if (e != null)
            {
                _Logger.Log(e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get country with currency", e);
            }

            return countries;
        }
        /// <summary>
        /// Changes the caller's criteria object in place: country, state and postal codes are
        /// trimmed and upper-cased, and null becomes an empty string (for example " gb " becomes
        /// "GB"). The city name and the state name are not changed. A null search is passed on as
        /// null.
        /// </summary>
        public List<City> GetCities(CitySearchCriteria search)
        {
            if (search != null)
            {
                search.CountryCode = (search.CountryCode ?? "").Trim().ToUpper();
                search.StateProvinceCode = (search.StateProvinceCode ?? "").Trim().ToUpper();
                search.PostalCode = (search.PostalCode ?? "").Trim().ToUpper();
            }
            Initialize();
            Exception e;
            List<City> cities = _DataSetProviderCE.City_Get(search, out e);
                
            if (e != null)
            {
                _Logger.Log(e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                // Rethrows the provider's own exception object. Using "throw e" resets its stack
                // trace to this line.
                throw e;
            }

            return cities;
        }
        public bool IsPostalAware(string countryCode)
        {
            Initialize();
            Exception e;
            bool isPostalAware= _DataSetProviderCE.IsPostalAware(countryCode, out e);
            if (e != null)
            {
                _Logger.Log(e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                throw e;
            }
            return isPostalAware;
        }
        CountryCurrency ICurrencyProvider.Currency_GetByCountryCode(string countryCode)
        {
            Initialize();
            Exception e;
            var country = _DataSetProviderCE.Currency_GetByCountry(countryCode, out e);
            if (e != null)
            {
                _Logger.Log(e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get currency", e);
            }
            return country;
        }
        List<CountryCurrency> ICurrencyProvider.Currency_Get()
        {
            Initialize();
            Exception e;
            var currency = _DataSetProviderCE.Currency_Get(out e);
            if (e != null)
            {
                _Logger.Log(e.ToString(), Subtitle, Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get currency", e);
            }
            return currency;
        }

        /// <summary>
        /// Neither logs nor throws. The provider's exception goes back to the caller through the
        /// out parameter.
        /// </summary>
        public Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)
        {
            Initialize();
            return _DataSetProviderCE.EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out exception);
        }

        public string JobUpdateGUID
        {
            get
            {
                return this._GUID;
            }
            set
            {
                this._GUID = value;
            }
        }

        private string _GUID;

        public void LoadCurrencyDataAsync(string[] countryCodes)
        {
            // here for future compatibility.  This routine is not required for the PELVAVIO Location Provider
        }

        /// <summary>
        /// Older overload that returns one formatted code and gives back the postal mask through an
        /// out parameter. It resolves the provider the same way as the newer overload.
        /// </summary>
        [Obsolete("Please use  'Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)'")]
        public string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception)
        {
            Initialize();
            return _DataSetProviderCE.EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out postalMask, out exception);
        }

    }
}
