/*
 * Declares create, read, update and delete operations for global setting items, addressable by
 * integer ID or string key, with key checks and counting. Alongside it sits an enum of secured
 * tables with explicit values.
 */
using System.Collections.Generic;


namespace PriraVik.Data.SQLProvider
{
    public interface IGlobalPersistedDataStoreProvider
    {
        void Delete();
        void Delete(int ID);
        void Delete(string key);
        List<GlobalSettingItem> Get();
        GlobalSettingItem Get(int ID);
        GlobalSettingItem Get(string key);
        void Insert(GlobalSettingItem YourObject);
        void Update(GlobalSettingItem itemToUpdate);
        bool KeyExists(string key);
        int Count();
    }

    public enum SecuredTables
    { 
        AddressBook = 1,
        Dimensions = 3,
        References = 5
    }
}
