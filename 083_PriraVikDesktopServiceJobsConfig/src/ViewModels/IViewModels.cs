using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ServiceJobs.Configuration.ViewModels
{
  public interface IMainViewModel : IViewModel
  {
  }

  public interface IConfigurationPopupViewModel : IViewModel
  {
  }

  public interface IEditJobItemPopupViewModel : IViewModel
  {
  }

  public interface IExecutePopupViewModel : IViewModel
  {
  }
}
