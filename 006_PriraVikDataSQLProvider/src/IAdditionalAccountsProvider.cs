/*
 * Contract for deleting, reading, inserting and updating additional accounts, either all at once
 * or by integer ID.
 */
namespace PriraVik.Data.SQLProvider
{
    public interface IAdditionalAccountsProvider
    {
        void Delete();
        void Delete(int ID);
        System.Collections.Generic.List<AdditionalAccount> Get();
        AdditionalAccount Get(int ID);
        void Insert(AdditionalAccount YourObject);
        void Update(AdditionalAccount itemToUpdate);
    }
}
