/*
 * A view contract that adds a readable and writable integer DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleConfigurationRepair.Views
{
    public interface ISQLiteMigrationView : IView
    {
        int DisplayIndex { get; set; }
    }
}
