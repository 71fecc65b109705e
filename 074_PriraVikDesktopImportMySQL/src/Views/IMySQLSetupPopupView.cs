using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.MySQL.Views
{
    public interface IMySQLSetupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
