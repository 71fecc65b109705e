using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// The city/state lookup of the address screens, over the Cities table of the local database
    /// (the rows the city seeds and imports write through the location provider).
    /// </summary>
    public class CityService : ICityService
    {
        private ILocationProvider _LocationProvider;
        private ILocationProviderNonpostalAwareCityNames _NonpostalAwareCityNames;

        public CityService(ILocationProvider locationProvider, ILocationProviderNonpostalAwareCityNames nonpostalAwareCityNames)
        {
            _LocationProvider = locationProvider;
            _NonpostalAwareCityNames = nonpostalAwareCityNames;
        }

        /// <summary>
        /// A postal code is matched exactly (trimmed, upper case) within the country. Without one,
        /// as for countries that use none, the city names kept for the country are returned. A
        /// state code, where given, narrows either list.
        /// </summary>
        public List<BusinessObjects.City> Get(CitySearchCriteria search)
        {
            string country = (search.CountryCode ?? "").Trim().ToUpper();
            string postalCode = (search.PostalCode ?? "").Trim().ToUpper();
            string state = (search.StateProvinceCode ?? "").Trim();

            List<CityStateCountryPair> found = postalCode != ""
                ? _LocationProvider.City_GetByZip(postalCode, country)
                : _NonpostalAwareCityNames.City_GetByCountry(country);
            if (state != "")
                found = found.Where(k => string.Equals(k.State.Code, state, StringComparison.OrdinalIgnoreCase)).ToList();

            return found.Select(k => new BusinessObjects.City
            {
                ID = k.DatabaseID,
                CityName = k.CityName,
                PostalCode = k.PostalCode,
                CountryCode = k.Country.Code,
                CountryName = k.Country.Name,
                Country = k.Country,
                StateCode = k.State.Code,
                StateName = k.State.Name,
                StateID = k.State.DatabaseID,
                State = k.State
            }).ToList();
        }
    }
}
