/*
 * Contract for freight line items stored with an optional user and group. Unlike most providers
 * here, its insert returns no value and it has no single-id read.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IFreightLineItemsProvider
    {
        void Delete(int? User, int? Group, bool Global);
        void Delete(int id);
        List<PriraVikFreightLineItem> Get(int? User, List<int> Groups, bool returnGlobals);
        void Insert(PriraVikFreightLineItem item, int? user, int? group);
        void Update(PriraVikFreightLineItem item);
    }
}
