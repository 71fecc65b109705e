/*
 * Supplies currency data by country: one country's currency, the full list, or a load for given
 * country codes. LoadCurrencyDataAsync returns void, so callers cannot await its completion.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects.PELVAVIO;

namespace PriraVik.Client.Infrastructure.Services.PELVAVIO
{
    public interface ICurrencyProvider
    {
        CountryCurrency Currency_GetByCountryCode(string countryCode);

        void LoadCurrencyDataAsync(string[] countryCodes);

        List<CountryCurrency> Currency_Get();
    }
}
