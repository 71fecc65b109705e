using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Location.DataProvider.Services
{
    /// <summary>
    /// The lookups over the local location database (PELVAVIOLocationData.sdf), as
    /// CityGetLocationProviderMSSqlCE calls them; dataSetProviderCE implements it.
    /// </summary>
    public interface ISQLCELocationProvider
    {
        DateTime? GetLoadInformationDateTime(out string errorMessage);
        List<State> State_Get(string countryCode, out Exception exception);
        List<State> State_Get(out Exception exception);
        bool IsPostalAware(string countryCode, out Exception exception);
        CountryCurrency Currency_GetByCountry(string countryCode, out Exception exception);
        List<CountryCurrency> Currency_Get(out Exception exception);
        List<Country> Country_Get(out Exception exception);
        List<City> City_Get(CitySearchCriteria search, out Exception exception);
        Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception);
        string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception);
    }
}
