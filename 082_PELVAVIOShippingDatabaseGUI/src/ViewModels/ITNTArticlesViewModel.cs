using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    /// <summary>
    /// The view model of the PELVAVIO Articles screen, as the module registers it.
    /// </summary>
    public interface ITNTArticlesViewModel : IViewModel
    {
    }
}
