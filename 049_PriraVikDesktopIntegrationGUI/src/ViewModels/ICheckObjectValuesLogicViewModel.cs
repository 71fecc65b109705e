using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Represents the view model for the view <see cref="Views.ICheckObjectValuesLogicView"/>.
    /// </summary>
    /// <seealso cref="IViewModel" />
    public interface ICheckObjectValuesLogicViewModel : IViewModel
    {
        /// <summary>
        /// Shows the data.
        /// </summary>
        void Show();
    }
}
