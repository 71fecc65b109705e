// The view-model contracts of the three profile popups.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.UserProfiles.GUI.ViewModels
{
    public interface IProfilesPopupViewModel : IViewModel
    {
    }

    public interface IProfileAddClonePopupViewModel : IViewModel
    {
    }

    public interface IProfileSettingsPopupViewModel : IViewModel
    {
    }
}
