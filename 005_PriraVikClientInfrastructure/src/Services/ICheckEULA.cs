/*
 * One-call contract: CheckEULAStatus takes no arguments and returns nothing.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface ICheckEULA
    {
        void CheckEULAStatus();
    }
}
