using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    /// <summary>
    /// The module's start-up hook: registered as a single instance and built while the module
    /// initializes. It holds no state and runs no work.
    /// </summary>
    public class LoadAfterStartService : ILoadItemsAfterStart
    {
        public LoadAfterStartService()
        {
        }
    }
}
