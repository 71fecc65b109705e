/*
 * Declares the storage contract for translation items: listing all or by owner, fetching one by
 * integer ID, inserting with an int result, updating, and three delete overloads.
 */
using System.Collections.Generic;


namespace PriraVik.DataSourceTranslation.BusinessObjects.DataProviders
{
    public interface IDataSourceTranslationProvider
    {
        List<TranslationItem> Get();
        List<TranslationItem> Get(string Owner);
        TranslationItem Get(int ID);
        int Insert(TranslationItem YourObject);
        void Update(TranslationItem itemToUpdate);
        void Delete();
        void Delete( int ID);
        void Delete(string OwnerName);
    }
}
