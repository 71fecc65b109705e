// The view-model contracts that ModuleManagerModule registers.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    public interface IAddIntegrationPopupViewModel : IViewModel { }

    public interface IBlockedModuleUpdatePopupViewModel : IViewModel { }

    public interface IHelpPopupViewModel : IViewModel { }

    public interface IIntegrationPopupViewModel : IViewModel { }

    public interface IManagedProjectsPopupViewModel : IViewModel { }

    public interface IModuleManagerPopupViewModel : IViewModel { }

    public interface IOfflinePackagePopupViewModel : IViewModel { }

    public interface IPackagesPopupViewModel : IViewModel { }

    public interface IShellModuleUpdatePopupViewModel : IViewModel { }

    public interface IShellsPopupViewModel : IViewModel { }

    public interface ITestOnlineCatalogPopupViewModel : IViewModel { }
}
