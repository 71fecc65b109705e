/*
 * Contract for product codes, listed in full or by module id, fetched by id, and deleted singly or
 * all at once. Insert returns nothing.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface IProductCodeProvider
    {
        void Delete(int id);

        void Delete();

        List<ProductCodes> Get(string moduleID);
        ProductCodes Get(int id);

        List<ProductCodes> Get();

        void Insert(ProductCodes code);

        void Update(ProductCodes code);
    }
}
