/*
 * Pairs a city search's criteria with the cities it returned, tagged with a new GUID string when
 * created. Caching keeps these and looks them up by their criteria.
 */
using System;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Location.DataProvider.Models
{
    internal class SearchCache
    {
        public City[] Cities { get; private set; }

        public string ID;
        public CitySearchCriteria SearchCriteria;

        public SearchCache(CitySearchCriteria searchCriteria, City[] cities)
        {
            SearchCriteria = searchCriteria;
            ID = Guid.NewGuid().ToString();
            Cities = cities;
        }
    }
}
