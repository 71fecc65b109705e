/*
 * Country codes the EULA allows; CountrySupported tests a single code.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IEULAAllowedCountries
    {
        List<string> AllowedCountryCodes { get; }

        bool CountrySupported(string countryCode);
    }
}
