/*
 * Lists EU countries as EUCountry entries.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services.PELVAVIO
{
    public interface IEUCountries
    {
        List<EUCountry> Countries { get; }
    }
}
