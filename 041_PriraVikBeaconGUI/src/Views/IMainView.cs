/*
 * View contract for the main view, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Beacon.GUI.Views
{
    public interface IMainView : IView
    {
        int DisplayIndex { get; set; }
    }
}
