/*
 * Exposes one parameterless Show call for a consignment view.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IShowConsignmentView
    {
        void Show();
    }
}
