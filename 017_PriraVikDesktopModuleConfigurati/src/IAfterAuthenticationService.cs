/*
 * A contract with a single parameterless repair operation that returns nothing.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair
{
    public interface IAfterAuthenticationService
    {
        void repair();
    }
}
