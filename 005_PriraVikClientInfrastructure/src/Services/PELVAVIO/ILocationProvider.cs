/*
 * Location lookups: formatting a postal code for a country, searching cities, listing countries,
 * and listing states for one country or all. It also reports when the data was loaded.
 * ILocationProvider2 adds a per-country check of whether postal codes apply.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services.PELVAVIO
{
    public interface ILocationProvider
    {
        /// <summary>
        /// Alongside the result, returns the postal mask and any exception through out parameters,
        /// which C# requires the implementation to assign before returning.
        /// </summary>
        string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask,
                                               out Exception exception);

        List<City> GetCities(CitySearchCriteria search);

        List<Country> Country_Get();

        List<State> State_Get(string countryCode);

        List<State> State_Get();

        DateTime DataLoadDate { get; }
    }

    public interface ILocationProvider2 : ILocationProvider
    {
        bool IsPostalAware(string countryCode);
    }
}
