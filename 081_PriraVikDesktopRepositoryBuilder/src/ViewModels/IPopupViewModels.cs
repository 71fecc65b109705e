// The view-model contracts of the repository builder's screens.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public interface IRepositoryBuilderViewModel : IViewModel { }

    public interface ISelectRepositoryPopupViewModel : IViewModel { }

    public interface ISelectOfflinePackagesPopupViewModel : IViewModel { }
}
