/*
 * Two contracts: a purge service, and named items that can each be purged.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IPurgeService
    {
        void Purge();
    }

    public interface IPurgeServiceItem
    {
        string PurgeItemName { get; }

        void PurgeItem();
    }
}
