using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Database;
using PriraVik.Client.Infrastructure.Adapters.Database.Daos;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Microsoft.Practices.Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    /// <summary>
    /// Data access for provider definitions; the provider manager sorts the result of Get() by Name
    /// itself and deletes by DatabaseID.
    /// </summary>
    public interface IDataProviderProvider
    {
        void Delete();
        void Delete(int ID);
        List<DataProviderType> Get();
        DataProviderType Get(int ID);
        DataProviderType Get(string ProviderID);
        int Insert(DataProviderType YourObject);
        void Update(DataProviderType itemToUpdate);
    }
}
