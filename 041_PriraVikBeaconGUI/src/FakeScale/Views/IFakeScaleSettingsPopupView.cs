/*
 * View contract for the mock scale settings popup, adding DisplayIndex.
 */
namespace PriraVik.Beacon.GUI.FakeScale.Views
{
    public interface IFakeScaleSettingsPopupView : PriraVik.Client.Infrastructure.IView
    {
        int DisplayIndex { get; set; }
    }
}
