/*
 * Declares a data-access contract over VerbItem records: each read and delete works on all
 * records, one record by integer ID, or a provider's records, and Insert returns an int.
 */
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using System.Collections.Generic;

namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    public interface IDataProviderVerbProvider
    {
        void Delete();
        void Delete(int ID);
        List<VerbItem> Get();
        VerbItem Get(int ID);
        List<VerbItem> GetProvider(int id);
        int Insert(VerbItem verb);
        void Update(VerbItem verb);
        void DeleteProvider(int ID);
    }
}
