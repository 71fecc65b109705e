/*
 * Four outcomes of a country data load; Success is 2 and Failed is 3.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public enum LoadCountryDataReturnType
    {
        PostalDatasetIsLoading,
        CountryCodeAlreadyLoaded,
        Success,
        Failed
    }

}
