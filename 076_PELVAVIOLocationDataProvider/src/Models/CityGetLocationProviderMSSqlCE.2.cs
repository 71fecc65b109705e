/*
 * Answers location and currency queries by passing each call to an ISQLCELocationProvider that is
 * resolved lazily from the Unity container. Every query method first calls Initialize, which
 * resolves that provider once and keeps it in _DataSetProviderCE for later calls. The provider
 * reports failures through an out parameter rather than by throwing. Each method checks that
 * value, logs it and throws it, either wrapped in a new Exception with a short message or as it
 * is. DataLoadDate keeps the load time the provider returns and falls back to 1 January 1900 when
 * it cannot be read.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PELVAVIO.Location.DataProvider.Services;


namespace PELVAVIO.Location.DataProvider.Models
{
    /// <summary>
    /// PELVAVIO Implimentation of ILocationProvider
    /// </summary>
    public class CityGetLocationProviderMSSqlCE : ILocationProvider, ICurrencyProvider
    {
        /// <summary>
        /// Null until Initialize resolves it; if resolution fails it stays null, and the next call
        /// to Initialize tries again.
        /// </summary>
        ISQLCELocationProvider _DataSetProviderCE;

        private readonly IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IApplicationCommands _Commands;
        private IDispatcher _Dispatcher;

        /// <summary>
        /// Null until DataLoadDate first gets a value from the provider; once set, the getter
        /// returns it without asking the provider again.
        /// </summary>
        private DateTime? _DataLoadDateTime = null;

        /// <summary>
        /// Plain accessor over _GUID, which is declared further down; no other member of this class
        /// reads or writes it.
        /// </summary>
        public string JobUpdateGUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }

        public DateTime DataLoadDate
        {
            get
            {

                if (_DataLoadDateTime.HasValue)
                {
                    return _DataLoadDateTime.Value;
                }
                else
                {
                    try
                    {
                        if (_DataSetProviderCE == null)
                        {
                            Initialize();
                        }

                        // Initialize swallows resolution errors, so this second null check is how
                        // a failed resolve is detected here; it logs and returns the 1900-01-01
                        // sentinel.
                        if (_DataSetProviderCE == null)
                        {
                            _Logger.Log("Could not Load resolve 'ISQLCELocationProvider' for PELVAVIO Location Data DateTime", "PELVAVIO Location Provider", Priority.Medium, 0, TraceEventType.Error);
                            return new DateTime(1900, 1, 1);
                        }
                        string error;
                        // The provider signals failure through the error string rather than by
                        // throwing; any non-empty text counts as a failure.
                        _DataLoadDateTime = _DataSetProviderCE.GetLoadInformationDateTime(out error);
                        if (error.Length > 0)
                        {
                            _Logger.Log("Could not Load PELVAVIO Location Data DateTime: " + error, "PELVAVIO Location Provider", Priority.Medium, 0, TraceEventType.Error);
                            return new DateTime(1900, 1, 1);
                        }
                        return _DataLoadDateTime.Value;
                    }
                    catch (Exception ex)
                    {
                        // Any exception also turns into the 1900-01-01 sentinel, so callers must
                        // compare against that date rather than catch errors.
                        _Logger.Log("Could not Load PELVAVIO Location Data DateTime: " + ex.Message, "PELVAVIO Location Provider", Priority.Medium, 0, TraceEventType.Error);
                        return new DateTime(1900, 1, 1);
                    }

                }
            }
        }

        private string _GUID;

        /// <summary>
        /// Logger, commands, dispatcher and event aggregator are resolved here, but the location
        /// provider is left to Initialize.
        /// </summary>
        public CityGetLocationProviderMSSqlCE(IUnityContainer container)
        {
            _Container = container;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = _Container.Resolve<ILogger>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
        }


        /// <summary>
        /// Logs only the message of a non-null exception, as an error with medium priority and
        /// event ID 1.
        /// </summary>
        private void Log(Exception ex)
        {
            if (ex != null)
                Log(ex.Message, TraceEventType.Error, Priority.Medium, 1);
        }


        /// <summary>
        /// Writes only when a logger exists and reports logging as enabled. With the defaults, a
        /// plain call becomes an informational, low-priority entry with event ID 1. The direct
        /// _Logger.Log calls elsewhere in the class skip the LoggingEnabled check.
        /// </summary>
        private void Log(string msg, TraceEventType eventType = TraceEventType.Information, Priority priority = Priority.Low, int eventID = 1)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(msg, "PELVAVIO Location Provider", priority, eventID, eventType);
            }
        }

        /// <summary>
        /// Sends msg to the notification area through the application commands and swallows any
        /// exception, so a failed notification never reaches the caller.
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
            catch (Exception ex) { }
        }
        /// <summary>
        /// Can be called any number of times: it resolves ISQLCELocationProvider only while the
        /// field is null. After the first success each query pays just one null check, and a failed
        /// resolve is logged through the outer catch or simply left null.
        /// </summary>
        internal void Initialize()
        {
            string GUID = "";
            //
            // This method does not rely on the data being available so do not test for data existance
            // Only check for provider

            try
            {

                if (_DataSetProviderCE == null)
                {
                    try
                    {
                        // A resolution failure is caught here and the field reset to null, so the
                        // outer catch does not see it.
                        _DataSetProviderCE = _Container.Resolve<ISQLCELocationProvider>();
                    }
                    catch (Exception ext)
                    {
                        _DataSetProviderCE = null;
                    }
                }
                if (GUID.Length > 0) throw new Exception(GUID);



            }
            catch (Exception ex)
            {
                Log("Initialize: " + ex.Message, TraceEventType.Error, Priority.Medium, 1);

            }

        }


        #region Search functions

        /// <summary>
        /// Returns the states of one country in the order given by State's default comparison. A
        /// provider error is logged at Information level and thrown wrapped as "Failed to get
        /// states", with the original error as the inner exception.
        /// </summary>
        List<State> ILocationProvider.State_Get(string country)
        {
            Initialize();

            Exception ex2;
            List<PriraVik.BusinessObjects.State> result = _DataSetProviderCE.State_Get(country, out ex2);
            // Sorted in place; the overload for all countries below returns the provider's order
            // unchanged.
            result.Sort();


            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);

                throw new Exception("Failed to get states", ex2);
            }

            return result;

        }

        /// <summary>
        /// Same error contract as the per-country overload, but covers every state the provider
        /// returns, without sorting.
        /// </summary>
        List<State> ILocationProvider.State_Get()
        {
            Initialize();

            Exception ex2;
            List<PriraVik.BusinessObjects.State> result = _DataSetProviderCE.State_Get(out ex2);
            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get states", ex2);
            }
            return result;


        }


        /// <summary>
        /// Provider errors are logged and thrown wrapped with the message "Failed to get country
        /// with currency".
        /// </summary>
        List<Country> ILocationProvider.Country_Get()
        {
            Initialize();

            Exception ex2;
            List<PriraVik.BusinessObjects.Country> result = _DataSetProviderCE.Country_Get(out ex2);

            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get country with currency", ex2);
            }

            return result;
        }
        /// <summary>
        /// 
        /// Search for a City, returns a list of PriraVik.BusinessObjects.City
        /// 
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public List<City> GetCities(CitySearchCriteria search)
        {

            // The criteria object is changed in place, so the caller sees the normalized values.
            // For example, a CountryCode of " us " becomes "US" and a null PostalCode becomes "".
            // CityName and StateProvinceName are left as given, and a null search goes to the
            // provider unchanged.
            if (search != null)
            {
                // make sure the search is UPPER and TRIMMED
                search.CountryCode = (search.CountryCode ?? "").Trim().ToUpper();
                search.StateProvinceCode = (search.StateProvinceCode ?? "").Trim().ToUpper();
                search.PostalCode = (search.PostalCode ?? "").Trim().ToUpper();
            }



            Initialize();

            Exception ex2 = null;
            var resultarray = _DataSetProviderCE.City_Get(search, out ex2);

            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);
                // Unlike the state, country and currency lookups, this throws the provider's own
                // exception object rather than a wrapper.
                throw ex2;
            }
            return resultarray;
        }

        /// <summary>
        /// Asks the provider whether the country uses postal codes; any provider error is logged
        /// and thrown as it is, not wrapped.
        /// </summary>
        public bool IsPostalAware(string countryCode)
        {
            Initialize();

            // The the result will allways be a BOOL
            Exception ex2;
            var result = _DataSetProviderCE.IsPostalAware(countryCode, out ex2);

            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);
                throw ex2;
            }

            return result;

        }
        #endregion


        #region ICurrencyProvider Members
        /// <summary>
        /// Get information about available COUNTRIES and CURRENCIES
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        CountryCurrency ICurrencyProvider.Currency_GetByCountryCode(string countryCode)
        {
            Initialize();
            Exception ex2;

            // A provider error is logged and thrown wrapped as "Failed to get currency", with the
            // original as the inner exception.
            var result = _DataSetProviderCE.Currency_GetByCountry(countryCode, out ex2);
            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get currency", ex2);
            }


            return result;


        }

        List<CountryCurrency> ICurrencyProvider.Currency_Get()
        {
            Initialize();
            Exception ex2;
            // Same wrapping as the single-country lookup, using the same "Failed to get currency"
            // message.
            var result = _DataSetProviderCE.Currency_Get(out ex2);
            if (ex2 != null)
            {
                _Logger.Log(ex2.ToString(), "PELVAVIO Location Provider",
                    Priority.Medium, 0, TraceEventType.Information);
                throw new Exception("Failed to get currency", ex2);
            }
            return result;

        }

        #endregion


        /// <summary>
        /// Passes straight through to the provider. Errors come back in the exception out parameter
        /// and are neither logged nor thrown here, so the caller must check it.
        /// </summary>
        public Tuple<string,string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)

        {
            Initialize();
            return _DataSetProviderCE.EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out exception);

        }

        /// <summary>
        /// Calling it has no effect; the currency methods above query the provider on each call
        /// instead.
        /// </summary>
        public void LoadCurrencyDataAsync(string[] countryCodes)
        {
            // here for future compatibility.  This routine is not required for the PELVAVIO Location Provider
        }

        /// <summary>
        /// Older form that returns one formatted string plus the postal mask; errors come back in
        /// the out exception, exactly as in the newer overload.
        /// </summary>
        [Obsolete("Please use  'Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)'")]
        public string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception)
        {
            Initialize();

            return _DataSetProviderCE.EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out postalMask, out exception);

        }
    }


}
