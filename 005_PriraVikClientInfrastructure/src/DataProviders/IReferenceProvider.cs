/*
 * Contract for reference items stored per user, per group or globally; insert returns an int.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IReferenceProvider
    {
        void Delete(int? User, int? Group, bool Global);
        void Delete(int id);

        /// <summary>
        /// Narrows the scoped list to one ReferenceType.
        /// </summary>
        List<ReferenceItem> Get(ReferenceType referenceType, int? User, List<int> Groups, bool returnGlobals);

        List<ReferenceItem> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(ReferenceItem item, int? user, int? group);

        void Update(ReferenceItem item);
    }
}
