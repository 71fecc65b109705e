/*
 * Contract for commodity records, shaped like the other owner-scoped providers: an int-returning
 * insert, an id lookup, a scoped list and two delete forms.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ICommodityProvider
    {
        void Delete(int id);
        void Delete(int? User, int? Group, bool Global);

        Commodity Get(int id);

        List<Commodity> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(Commodity address, int? user, int? group);

        void Update(Commodity address);



    }
}
