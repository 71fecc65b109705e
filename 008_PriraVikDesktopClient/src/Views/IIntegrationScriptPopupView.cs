/*
 * Integration script popup view contract: IView plus a settable integer DisplayIndex.
 */
namespace PriraVik.Desktop.Client.Views
{
    public interface IIntegrationScriptPopupView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
