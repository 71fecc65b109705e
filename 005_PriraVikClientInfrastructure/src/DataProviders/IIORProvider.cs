/*
 * Contract for ImporterOfRecord entries, read singly by id or as a list scoped by user, groups and
 * globals, and deleted in the same two ways.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IIORProvider
    {
        void Delete(int id);

        void Delete(int? User, int? Group, bool Global);

        ImporterOfRecord Get(int id);

        List<ImporterOfRecord> Get(int? User, List<int> Groups, bool returnGlobals);

        int Insert(ImporterOfRecord address, int? user, int? group);

        void Update(ImporterOfRecord address);
    }
}
