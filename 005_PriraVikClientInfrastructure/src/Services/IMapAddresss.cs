/*
 * Performs one action on a single address and returns nothing.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IMapAddresss
    {
        void MapAddress(Address a);
    }
}
