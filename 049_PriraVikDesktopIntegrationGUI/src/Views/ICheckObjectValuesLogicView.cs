using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the view for the object <see cref="Events.ICObjectValues"/>.
    /// </summary>
    /// <seealso cref="IView" />
    public interface ICheckObjectValuesLogicView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
