/*
 * Adds a settable DisplayIndex to the shared view contract for the setup view.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.SQLCompact.Views
{
    public interface ISQLCompactSetupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
