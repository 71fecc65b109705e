using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Adds an integer DisplayIndex, both readable and writable, to IView's members.
    /// </summary>
    public interface IRatingView : IView
    {
        int DisplayIndex { get; set; }
    }
}
