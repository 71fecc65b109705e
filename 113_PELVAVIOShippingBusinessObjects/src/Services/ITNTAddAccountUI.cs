/*
 * Exposes a single parameterless, void AddSender operation.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTAddAccountUI
    {
        void AddSender();
    }
}
