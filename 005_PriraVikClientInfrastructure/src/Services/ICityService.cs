using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Returns the cities that match the search criteria.
    /// </summary>
    public interface ICityService
    {
        /// <summary>
        /// Gets the specified search.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns></returns>
        List<City> Get(CitySearchCriteria search);
    }
}
