using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    // The popup view model contracts the module registers; each popup view model implements one.
    public interface IMoveFileActionPopupViewModel : IViewModel { }
    public interface IFileExistInFolderLogicItemPopupViewModel : IViewModel { }
    public interface ICheckFileSizePopupViewModel : IViewModel { }
    public interface ICheckLastUpdateLogicPopupViewModel : IViewModel { }
    public interface IWatchFolderEventSettingsPopupViewModel : IViewModel { }
    public interface IExecuteBATActionPopupViewModel : IViewModel { }
}
