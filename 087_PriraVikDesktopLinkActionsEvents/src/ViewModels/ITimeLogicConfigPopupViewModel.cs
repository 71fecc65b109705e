using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.ViewModels
{
    /// <summary>
    /// The time condition popup's view model contract, as the module registers it.
    /// </summary>
    public interface ITimeLogicConfigPopupViewModel : IViewModel { }
}
