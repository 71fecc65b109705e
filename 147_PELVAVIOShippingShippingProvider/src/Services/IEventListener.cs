using Unity;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    /// <summary>
    /// The module's one listener for shipping events raised elsewhere (delete requests), created at
    /// start-up so that it subscribes before they arrive.
    /// </summary>
    public interface IEventListener
    {
        IUnityContainer Container { get; }
    }
}
