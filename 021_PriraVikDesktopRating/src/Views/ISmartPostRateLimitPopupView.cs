using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Adds a read-write integer DisplayIndex, its only member beyond those of IView.
    /// </summary>
    public interface ISmartPostRateLimitPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
