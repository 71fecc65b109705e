/*
 * Holds process-wide in-memory caches: a bounded list of earlier city searches with their results,
 * and a list of countries. A lookup matches a stored search only when all five criteria fields are
 * equal. Adding to a full list drops the oldest entry first, so the list works as a first-in,
 * first-out queue.
 */
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PELVAVIO.Location.DataProvider;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;

namespace PELVAVIO.Location.DataProvider.Models
{ 
    internal static class Caching
    {
        /// <summary>
        /// With the default of 40, adding a 41st search removes index 0 before appending, so the
        /// count stays at 40.
        /// </summary>
        public static int MaxSearchCacheCount = 40;
        static List<SearchCache> _SearchCaches = new List<SearchCache>();

        static List<SearchCache> SearchCaches 
        { 
            get { return _SearchCaches; }
            set { _SearchCaches = value; }
        }
        
        static List<Country> _countries = new List<Country>();
        public static List<Country> Countries
        {
            get { return _countries; }
            set { _countries = value; }
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality, and a null field matches only null.
        /// Returns the first match, or null when no stored search matches.
        /// </summary>
        internal static SearchCache GetSearchCache(CitySearchCriteria searchCriteria)
        {
            return SearchCaches.Where(s =>
                s.SearchCriteria.CityName == searchCriteria.CityName
                &&
                s.SearchCriteria.CountryCode == searchCriteria.CountryCode
                &&
                s.SearchCriteria.PostalCode == searchCriteria.PostalCode
                &&
                s.SearchCriteria.StateProvinceCode == searchCriteria.StateProvinceCode
                &&
                s.SearchCriteria.StateProvinceName == searchCriteria.StateProvinceName).FirstOrDefault();
        }

        private static void WriteSearchCaches()
        {
            foreach (SearchCache sc in SearchCaches)
            {
            }
        }

        internal static void AddSearchCache(CitySearchCriteria searchCriteria, City[] cities)
        {
            //Remove the very first entry.
            if (SearchCaches.Count >= MaxSearchCacheCount)
            {
                // Index 0 holds the oldest entry because entries are only ever appended at the
                // end.
                SearchCaches.RemoveAt(0);
            }

            //Now create a new entry to the end of the queue.
            SearchCache sc = new SearchCache(searchCriteria, cities);
            SearchCaches.Add(sc);
        }

        /// <summary>
        /// Empties both the search list and the country list.
        /// </summary>
        public static void ClearCaches()
        {
            SearchCaches.Clear();
            Countries.Clear();
        }
    }
}
