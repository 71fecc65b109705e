using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Represents the view model for the view <see cref="Views.IUserEntryLogicItemPopupView"/>.
    /// </summary>
    /// <seealso cref="IViewModel" />
    public interface IUserEntryLogicItemPopupViewModel : IViewModel
    {
        /// <summary>
        /// Shows the popup.
        /// </summary>
        void Show();
    }
}
