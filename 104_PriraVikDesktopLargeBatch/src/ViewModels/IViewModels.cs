using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.LargeBatch.ViewModels
{
    public interface IMainViewModel : IViewModel
    {
    }

    public interface ISettingsPopupViewModel : IViewModel
    {
    }

    public interface IExportTypePopupViewModel : IViewModel
    {
    }

    public interface ILargeBatch_TaaSJobConfiguration_PopupViewModel : IViewModel
    {
    }
}
