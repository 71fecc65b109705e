/*
 * Exposes one parameterless, void Test operation.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IXPSTesting
    {
        void Test();
    }
}
