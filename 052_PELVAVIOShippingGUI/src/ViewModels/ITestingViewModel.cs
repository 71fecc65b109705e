using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The testing screen's view model, as the module registers it.
    /// </summary>
    public interface ITestingViewModel : IViewModel
    {
    }
}
