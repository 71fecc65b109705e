// The view contracts the module registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.DatabaseCopy.Desktop.Views
{
    public interface IMainView : IView
    {
    }

    public interface IWizardPopupView : IView
    {
    }

    public interface IEditMappingsPopupView : IView
    {
    }
}
