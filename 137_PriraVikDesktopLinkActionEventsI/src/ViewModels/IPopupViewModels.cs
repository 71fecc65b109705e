using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    // The setup popup view model contracts the module registers; each popup view model implements one,
    // and each is the ISubItemControl the Link editor opens.
    public interface IMoveFileActionPopupViewModel : IViewModel, ISubItemControl { }
    public interface IFileExistInFolderLogicItemPopupViewModel : IViewModel, ISubItemControl { }
    public interface ICheckFileSizePopupViewModel : IViewModel, ISubItemControl { }
    public interface ICheckLastUpdateLogicPopupViewModel : IViewModel, ISubItemControl { }
    public interface IWatchFolderEventSettingsPopupViewModel : IViewModel, ISubItemControl { }
    public interface IExecuteBATActionPopupViewModel : IViewModel, ISubItemControl { }
}
