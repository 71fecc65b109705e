/*
 * Prism event carrying a CountryDataLoadResult, which bundles a return status, any exception
 * raised and the loaded country codes.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class CountryDataLoadCompleted : CompositePresentationEvent<CountryDataLoadResult> {  }

    public class CountryDataLoadResult {

        public LoadCountryDataReturnType LoadCountryDataResult { get; set; }
        public System.Exception LoadCountryDataException { get; set; }
        public string[] CountryCodes { get; set; }

        /// <summary>
        /// A new result reports Success with no exception and an empty, non-null code array, so
        /// readers can iterate CountryCodes without a null check.
        /// </summary>
        public CountryDataLoadResult() {
            LoadCountryDataResult = LoadCountryDataReturnType.Success;
            LoadCountryDataException = null;
            CountryCodes = new string[0];
        }
    }
}
