/*
 * Declares the main view, adding a settable integer display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.LargeBatch.Views
{
    public interface IMainView : IView
    {
        int DisplayIndex { get; set; }
    }
}
