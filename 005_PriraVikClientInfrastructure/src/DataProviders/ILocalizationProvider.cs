/*
 * Contract for Localization records: an int-returning insert, an id lookup, a full list, and
 * deletion of one or all entries.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ILocalizationProvider
    {
        void Delete(int id);

        void Delete();

        Localization Get(int id);

        List<Localization> Get();

        int Insert(Localization locale);

        void Update(Localization locale);
    }
}
