/*
 * Export and import connection view contract: IView plus a settable integer DisplayIndex.
 */
namespace PriraVik.Desktop.Client.Views
{
    public interface IExportImportConnectionView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
