/*
 * Holds process-wide, in-memory caches in static lists: recent city search results and a country
 * list. AddSearchCache appends a result set tagged with a fresh GUID, first dropping the oldest
 * entry once MaxSearchCacheCount entries are held, so the list behaves as a first-in, first-out
 * window of recent searches. GetSearchCache returns the first entry whose five criteria strings
 * exactly equal the query's. ClearCaches empties both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using System.Diagnostics;

namespace PELVAVIO.Location.DataProvider.Models
{
    /// <summary>
    /// ID is a fresh GUID string used only to label entries in the debug trace output.
    /// </summary>
    class SearchCache
    {
        public string ID;
        public CitySearchCriteria SearchCriteria;

        /// <summary>
        /// Holds the caller's array itself rather than a copy, so changes to that array show up in
        /// later cache hits.
        /// </summary>
        public City[] Cities { get; private set; }

        public SearchCache(CitySearchCriteria searchCriteria, City[] cities)
        {
            this.SearchCriteria = searchCriteria;
            this.ID = Guid.NewGuid().ToString();
            this.Cities = cities;
        }
    }

    static class Caching
    {
        /// <summary>
        /// Public and writable. Lowering it below the current count does not trim the list at once,
        /// because each AddSearchCache removes only one entry.
        /// </summary>
        public static int MaxSearchCacheCount = 40;

        /// <summary>
        /// Cache List of all searches made, last 40
        /// </summary>
        private static List<SearchCache> _SearchCaches = new List<SearchCache>();
        private static List<SearchCache> SearchCaches { get { return _SearchCaches; } set { _SearchCaches = value; } }

        /// <summary>
        /// Cache List of all countries, currencies
        /// </summary>
        private static List<Country> _countries = new List<Country>();
        public static List<Country> Countries { get { return _countries; } set { _countries = value; } }





        /// <summary>
        /// Compares CityName, CountryCode, PostalCode, StateProvinceCode and StateProvinceName with
        /// ordinal, case-sensitive string equality, where null equals null. Any other criteria
        /// properties play no part. Returns null when nothing matches.
        /// </summary>
        internal static SearchCache GetSearchCache(CitySearchCriteria searchCriteria)
        {
            SearchCache cache = SearchCaches
                .Where(s => s.SearchCriteria.CityName == searchCriteria.CityName)
                .Where(s => s.SearchCriteria.CountryCode == searchCriteria.CountryCode)
                .Where(s => s.SearchCriteria.PostalCode == searchCriteria.PostalCode)
                .Where(s => s.SearchCriteria.StateProvinceCode == searchCriteria.StateProvinceCode)
                .Where(s => s.SearchCriteria.StateProvinceName == searchCriteria.StateProvinceName)
                .FirstOrDefault();

            // return values must not be altered or it affects caching


            return cache;
        }


        /// <summary>
        /// Debug.WriteLine is conditional on DEBUG, so this trace and the ones in AddSearchCache
        /// produce nothing in release builds.
        /// </summary>
        private static void WriteSearchCaches()
        {
            Debug.WriteLine($"Start Cach Output", "CACHE");
            foreach (var cache in SearchCaches)
            {
                Debug.WriteLine($"Cache:  {cache.ID}", "CACHE");
            }
        }
        internal static void AddSearchCache(CitySearchCriteria searchCriteria, City[] cities)
        {
            Debug.WriteLine($"Cache contains {SearchCaches.Count} items", "CACHE");
            // For example, with the default of 40 entries held, adding a 41st removes index 0, the
            // oldest, before appending.
            if (SearchCaches.Count >= MaxSearchCacheCount)
            {
                Debug.WriteLine($"Removing Cache Item: {SearchCaches[0].ID} ", "CACHE");
                SearchCaches.RemoveAt(0);
            }
            SearchCache cache = new SearchCache(searchCriteria, cities);
            SearchCaches.Add(cache);
            Debug.WriteLine($"Adding To Cache Item: {cache.ID} ", "CACHE");
        }

        /// <summary>
        /// Empties both the search cache and the shared Countries list in place, so anyone holding
        /// a reference to that list sees it become empty.
        /// </summary>
        public static void ClearCaches()
        {
            SearchCaches.Clear();
            Countries.Clear();
        }
    }


}
