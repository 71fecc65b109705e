using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.MySQL.ViewModels
{
    public interface IMySQLSetupPopupViewModel : IViewModel
    {
    }
}
