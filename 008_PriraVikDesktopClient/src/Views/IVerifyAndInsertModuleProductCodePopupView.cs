/*
 * Verify and insert module product code popup view contract: IView plus a settable DisplayIndex.
 */
namespace PriraVik.Desktop.Client.Views
{
    public interface IVerifyAndInsertModuleProductCodePopupView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
