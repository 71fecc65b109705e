using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// Contract for the FSMCafe view model, as the module registers and resolves it.
    /// </summary>
    public interface IFSMCafeViewModel : IViewModel
    {
    }
}
