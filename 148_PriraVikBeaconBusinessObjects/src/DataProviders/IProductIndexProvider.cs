/*
 * Declares CRUD access to ProductIndexMapping entries, looked up by integer ID or string search
 * key.
 */
namespace PriraVik.Beacon.BusinessObjects.DataProviders
{
    using System.Collections.Generic;

    public interface IProductIndexProvider
    {
        void Delete();

        void Delete(int ID);

        List<ProductIndexMapping> Get();

        ProductIndexMapping Get(int ID);

        List<ProductIndexMapping> Get(string searchKey);

        void Insert(ProductIndexMapping productIndex);

        void Update(ProductIndexMapping productIndex);

        /// <summary>
        /// Has the same parameter and return types as Get(string searchKey).
        /// </summary>
        List<ProductIndexMapping> GetByProductIndex(string searchKey);
    }
}
