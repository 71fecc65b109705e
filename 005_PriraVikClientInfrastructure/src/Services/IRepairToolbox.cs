/*
 * A single operation that repairs the toolbox.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IRepairToolbox
    {
        void Repair();
    }
}
