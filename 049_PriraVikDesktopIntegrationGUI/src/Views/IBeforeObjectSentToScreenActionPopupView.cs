using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the view for the action <see cref="Actions.ActionTypes.BeforeObjectSentToScreen"/>.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IBeforeObjectSentToScreenActionPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
