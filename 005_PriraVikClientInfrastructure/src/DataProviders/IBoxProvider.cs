/*
 * Contract for box items, stored with an optional user or group owner and read back with group and
 * global scoping.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IBoxProvider
    {
        void Delete(int? User, int? Group, bool Global);
        void Delete(int id);
        List<BoxItem> Get(int? User, List<int> Groups, bool returnGlobals);
        /// <summary>
        /// This overload takes a nullable id alongside the scope arguments.
        /// </summary>
        List<BoxItem> Get(int? id, int? User, List<int> Groups, bool returnGlobals);

        void Insert(BoxItem item, int? user, int? group);

        void Update(BoxItem item);



    }
}
