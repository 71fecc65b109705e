// The view-model contracts of the install wizard and its popups.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.NewInstallWizard.ViewModels
{
    public interface IInstallViewModel : IViewModel { }

    public interface IInstallPopupViewModel : IViewModel { }

    public interface IProductCodePopupViewModel : IViewModel { }

    public interface ICreateAccountPopupViewModel : IViewModel { }

    public interface IFSMSPopupViewModel : IViewModel { }
}
