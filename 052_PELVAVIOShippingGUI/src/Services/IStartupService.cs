/*
 * Declares an empty class that has only a parameterless constructor and no other members.
 */
namespace PELVAVIO.Shipping.GUI.Services
{
    public class IStartupService
    {
        public IStartupService()
        { }
    }
}
