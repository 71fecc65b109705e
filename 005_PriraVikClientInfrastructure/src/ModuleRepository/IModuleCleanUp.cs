/*
 * One-call contract: CleanUp takes no arguments and returns nothing.
 */
namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    public interface IModuleCleanUp
    {
        void CleanUp();
    }
}
