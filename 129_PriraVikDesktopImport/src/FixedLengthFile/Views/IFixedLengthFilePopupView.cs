/*
 * View contract for the fixed-length file popup, which adds a settable display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.FixedLengthFile.Views
{
    public interface IFixedLengthFilePopupView : IView
    {
        int DisplayIndex { get; set; }

    }
}
