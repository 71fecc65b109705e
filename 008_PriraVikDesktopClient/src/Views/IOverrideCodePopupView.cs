/*
 * Override code popup view contract: IView plus a settable integer DisplayIndex.
 */
namespace PriraVik.Desktop.Client.Views
{
    public interface IOverrideCodePopupView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
