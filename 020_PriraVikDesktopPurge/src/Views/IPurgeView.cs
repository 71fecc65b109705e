/*
 * Declares a view contract that adds a settable DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Purge.Views
{
    public interface IPurgeView : IView
    {
        int DisplayIndex
        {
            get;
            set;
        }
    }
}
