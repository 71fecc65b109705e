using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RateValidation.ViewModels
{
    // The view-model contracts that ModuleBootstrapper registers; the screens reach their view
    // models only through IView.ViewModel, so each adds nothing to IViewModel.
    public interface IMainViewModel : IViewModel { }
    public interface IConfiguratonPopupViewModel : IViewModel { }
    public interface IJobConfigViewModelPopupViewModel : IViewModel { }
    public interface IRateDownloadJobPopupViewModel : IViewModel { }
    public interface ITaaSMeterDownloadConfigPopupViewModel : IViewModel { }
    public interface ITasSFSMSRateDownloadConfigPopupViewModel : IViewModel { }
}
