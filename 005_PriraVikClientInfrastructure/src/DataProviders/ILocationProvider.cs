/*
 * Contracts for the country, state and city catalog. City rows are CityStateCountryPair values
 * keyed by country, state and postal code, and a second, smaller interface covers city names held
 * without postal codes.
 */
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ILocationProvider
    {
        void PopulateInitialCatalog();
        /// <summary>
        /// A settable string property; the same property also appears on ISmartPostHubProvider.
        /// </summary>
        string JobUpdateGUID { get; set; }
        void Country_DeleteAll();
        void Country_Delete(string code);
        List<Country> Country_Get();
        void Country_Insert(Country c);
        void Country_Update(Country c);
        void State_Delete(string country);
        void State_DeleteAll();
        void State_Delete(int id);
        List<State> State_Get();
        List<State> State_Get(string country);
        void State_Insert(State s);
        void State_Update(State s);

        void City_Insert(CityStateCountryPair cscp);
        void City_Update(CityStateCountryPair cscp, int id);
        void City_DeleteAll();
        /// <summary>
        /// The City_DeleteAll overloads narrow step by step: all cities, then one country, then one
        /// state within it, then one zip.
        /// </summary>
        void City_DeleteAll(string country);
        void City_DeleteAll(string country, string state);
        void City_DeleteAll(string country, string sate, string zip);
        void City_Delete(int id);

        List<CityStateCountryPair> City_Get(int id);

        /// <summary>
        /// Marked Obsolete, so calls compile with a warning. The overload that also takes a country
        /// is the non-obsolete lookup.
        /// </summary>
        [Obsolete]
        List<CityStateCountryPair> City_GetByZip(string zipCode);

        List<CityStateCountryPair> City_GetByCountry(string country);
        List<CityStateCountryPair> City_GetByState(string country, string state);

        List<CityStateCountryPair> City_GetByZip(string zipCode, string country);

        List<CityStateCountryPair> City_Get(string country, string state, string postalCode);

    }

    /// <summary>
    /// Holds only the country listing and the insert for city names.
    /// </summary>
    public interface ILocationProviderNonpostalAwareCityNames
    {
        List<CityStateCountryPair> City_GetByCountry(string country);
        void City_Insert(CityStateCountryPair cscp);
    }
}
