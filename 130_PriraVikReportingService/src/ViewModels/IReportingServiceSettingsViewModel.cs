using PriraVik.Client.Infrastructure;

namespace PriraVik.Reporting.Service.ViewModels
{
    public interface IReportingServiceSettingsViewModel : IViewModel
    {
    }
}
