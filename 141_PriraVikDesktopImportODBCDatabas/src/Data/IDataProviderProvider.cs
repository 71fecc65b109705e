/*
 * Defines the data-access contract for DataProviderType records: fetch all, fetch one by numeric
 * ID or by string ProviderID, insert returning an int, update, and delete either one record or
 * all.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Database;
using PriraVik.Client.Infrastructure.Adapters.Database.Daos;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    public interface IDataProviderProvider
    {
        void Delete();
        void Delete(int ID);
        List<Models.DataProviderType> Get();
        Models.DataProviderType Get(int ID);
        Models.DataProviderType Get(string ProviderID);
        int Insert(Models.DataProviderType YourObject);
        void Update(Models.DataProviderType itemToUpdate);
    }
}
