// The view-model contracts the module registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.DatabaseCopy.Desktop.ViewModels
{
    public interface IMainViewModel : IViewModel
    {
    }

    public interface IWizardPopupViewModel : IViewModel
    {
    }

    public interface IEditMappingsPopupViewModel : IViewModel
    {
    }
}
