/*
 * Possible outcomes of a request to load postal data for a country code.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public enum LoadCountryDataReturnType
    {
        PostalDatasetIsLoading = 0,
        CountryCodeAlreadyLoaded = 1,
        Success = 2,
        Failed = 3
    }
}
