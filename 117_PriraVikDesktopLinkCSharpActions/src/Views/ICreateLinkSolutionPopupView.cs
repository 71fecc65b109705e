using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.CSharpActions.Views
{
    /// <summary>
    /// Interface for carrier plugin action implementation popup window UI view.
    /// </summary>
    public interface ICreateLinkSolutionPopupView : IView
    {
        /// <summary>
        /// Dispaly index of the popup window
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
