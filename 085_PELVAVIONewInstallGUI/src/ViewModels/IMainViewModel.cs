using PriraVik.Client.Infrastructure;

namespace PELVAVIO.NewInstall.GUI.ViewModels
{
    /// <summary>
    /// The first-run wizard's view model, as the module registers it and NewInstallListener opens it.
    /// </summary>
    public interface IMainViewModel : IViewModel
    {
    }
}
