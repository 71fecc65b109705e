/*
 * Looks up city names for a country and falls back to an address-book or integration city when the
 * country has none. Callers set countryCode, IsSender and the two fallback strings, then await
 * LookupCityNames. It resolves the location provider on the calling thread, queries it on a
 * background task and leaves the results in cities and cityList. Exceptions are caught and stored
 * in Error.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Util;
using Unity;
using System.Threading.Tasks;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public class LookupCityNamesAsyncOperation :  IAsyncLookupCityNames
    {
        private IUnityContainer _Container;

        /// <summary>
        /// Only a fallback value is ever placed here; cities returned by the provider go into
        /// cities, not this list.
        /// </summary>
        private List<string> _cityList;
        public List<string> cityList
        {
            get { return _cityList; }
            set 
            {
                _cityList = value;
            }
        }

        public List<CityStateCountryPair> _cities;
        public List<CityStateCountryPair> cities
        {
            get { return _cities; }
            set { _cities = value; }
        }

        public string countryCode { get; set; }
        public bool IsSender { get; set; }
        /// <summary>
        /// Message of the last exception caught during LookupCityNames; calls do not clear it.
        /// </summary>
        public string Error { get; set; }  
        
        string _AddressBookORIntegrationCityState_Sender;
        string _AddressBookORIntegrationCityState;
       
        public string AddressBookORIntegrationCityState_Sender
        {
            get
            {
                return _AddressBookORIntegrationCityState_Sender;
            }

            set
            {
                _AddressBookORIntegrationCityState_Sender = value;
            }
        }

        public string AddressBookORIntegrationCityState
        {
            get
            {
                return _AddressBookORIntegrationCityState;
            }

            set
            {
                _AddressBookORIntegrationCityState = value;
            }
        }

        public LookupCityNamesAsyncOperation(IUnityContainer container)
        {
            _Container = container;

            #region CSM Intergration Address
            // Both fallbacks start empty, so nothing is inserted into cityList until a caller sets
            // one.
            AddressBookORIntegrationCityState = string.Empty;
            AddressBookORIntegrationCityState_Sender = string.Empty;
            #endregion
        }

        public async Task LookupCityNames()
        {
            ILocationProviderNonpostalAwareCityNames _NonPostalAwareCityNames = _Container.Resolve<ILocationProviderNonpostalAwareCityNames>();

            // Both result lists are replaced before the query, so results from a previous call
            // never remain alongside new ones.
            cityList = new List<string>();
            cities = new List<CityStateCountryPair>();

            await Task.Factory.StartNew(() =>
            {
                try
                {
                    cities = _NonPostalAwareCityNames.City_GetByCountry(countryCode);

                    //Integration Address City
                    if (cities.Count == 0)
                    {
                        // With no cities for the country, IsSender picks the fallback, which is
                        // used only if it is non-null and not blank after trimming. For example, a
                        // sender value "CityA, ST" makes cityList hold just that entry, while "
                        // " adds nothing. The stored value is not trimmed.
                        if (IsSender) //Sender Address
                        {
                            if (AddressBookORIntegrationCityState_Sender != null && AddressBookORIntegrationCityState_Sender.Trim() != string.Empty)
                            {
                                cityList.Insert(0, AddressBookORIntegrationCityState_Sender);                               
                            }
                         }
                        else
                        {
                            if (AddressBookORIntegrationCityState != null && AddressBookORIntegrationCityState.Trim() != string.Empty)
                            {
                                cityList.Insert(0, AddressBookORIntegrationCityState);                                
                            }
                        }                       
                    }
                }
                catch (Exception exe)
                {
                    Error = exe.Message.ToString();
                }
            });
        }
    }
}
