using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Extends IView, adding one integer DisplayIndex with a getter and setter.
    /// </summary>
    public interface ISmartPostDetailPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
