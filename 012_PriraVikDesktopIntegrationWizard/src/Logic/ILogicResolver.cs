/*
 * Contract for a resolver that is displayed through a single Show call.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Logic
{
    public interface ILogicResolver
    {
        void Show();
    }
}
