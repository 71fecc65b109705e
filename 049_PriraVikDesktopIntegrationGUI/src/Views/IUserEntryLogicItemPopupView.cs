using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup for entering data by user.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IUserEntryLogicItemPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
