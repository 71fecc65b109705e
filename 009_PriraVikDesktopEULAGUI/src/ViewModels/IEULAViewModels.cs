// The view-model contracts of the two EULA popups.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.EULA.GUI.ViewModels
{
    public interface IAcceptEULAPopupViewModel : IViewModel { }

    public interface IViewEULAsPopupViewModel : IViewModel { }
}
