// The view-model contract of the SQLite migration popup.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleConfigurationRepair.ViewModels
{
    public interface ISQLiteMigrationViewModel : IViewModel { }
}
