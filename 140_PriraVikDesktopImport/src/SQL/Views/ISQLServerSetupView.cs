/*
 * Contract for a view that carries a settable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.SQL.Views
{
    public interface ISQLServerSetupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
