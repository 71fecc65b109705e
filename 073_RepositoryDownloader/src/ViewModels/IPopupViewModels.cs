// The view-model contracts that ModuleBootstrapper registers.
using PriraVik.Client.Infrastructure;

namespace RepositoryDownloader.ViewModels
{
    public interface IMainViewModel : IViewModel { }

    public interface IOfflineUpdatePopupViewModel : IViewModel { }

    public interface ISelectRepositoryPopupViewModel : IViewModel { }

    public interface IShellModuleUpdatePopupViewModel : IViewModel { }
}
