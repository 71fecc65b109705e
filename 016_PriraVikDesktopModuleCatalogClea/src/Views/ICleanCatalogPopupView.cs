/*
 * View contract for the catalog-cleaning popup, adding a settable display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleCatalogCleaner.Views
{
    public interface ICleanCatalogPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
