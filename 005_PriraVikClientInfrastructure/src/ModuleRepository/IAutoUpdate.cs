/*
 * One-call contract: Update takes no arguments and returns nothing.
 */
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public interface IAutoUpdate
    {
        void Update();
    }
}
