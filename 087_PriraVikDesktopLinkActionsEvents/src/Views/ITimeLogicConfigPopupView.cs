/*
 * A popup view contract that adds a read-write display index to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Views
{
    public interface ITimeLogicConfigPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
