/*
 * View contract for the additional-data popup, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IAdditionalDataPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
