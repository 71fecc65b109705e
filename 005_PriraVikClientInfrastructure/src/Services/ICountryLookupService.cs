namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Works out country information.
    /// </summary>
    public interface ICountryLookupService
    {
        /// <summary>
        /// Finds the country.
        /// </summary>
        /// <returns></returns>
        CountryLookupInformation FindCountry();
    }
}
