/*
 * Contract for an asynchronous city lookup: callers set the country code, the sender flag and the
 * two fallback city strings, call LookupCityNames, then read the city lists.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public interface IAsyncLookupCityNames
    {
        string countryCode { get; set; }


        bool IsSender { get; set; }

        List<string> cityList { get; set; }

        List<CityStateCountryPair> cities { get; set; }

        string AddressBookORIntegrationCityState_Sender { get; set; }
        string AddressBookORIntegrationCityState { get; set; }

        Task LookupCityNames();
    }
}
