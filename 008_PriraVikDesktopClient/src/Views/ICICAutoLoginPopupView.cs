/*
 * CIC auto login popup view contract: IView plus a settable integer DisplayIndex.
 */
namespace PriraVik.Desktop.Client.Views
{
    public interface ICICAutoLoginPopupView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
