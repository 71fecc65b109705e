using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using Unity;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// Checks a city, state and postal code against the cities that the city service found for
    /// that postal code.
    /// </summary>
    public static class CityStZipCheck
    {
        /// <summary>
        /// True when one of the cities has the same name (any case, surrounding blanks ignored)
        /// and, where a state is given, the same state code. An empty list finds nothing.
        /// </summary>
        public static bool CityStateZipFound(List<City> cities, string city, string state, string zip, IUnityContainer container, bool batch)
        {
            if (cities == null || cities.Count == 0) return false;
            string c = (city ?? "").Trim();
            string s = (state ?? "").Trim();
            return cities.Any(x => string.Equals((x.CityName ?? "").Trim(), c, StringComparison.OrdinalIgnoreCase)
                && (s == "" || string.Equals((x.StateCode ?? "").Trim(), s, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
