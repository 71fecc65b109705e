using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.GUI.Views
{
    /// <summary>
    /// Represents the popup view for the event <see cref="Events.IModuleActiveLogicSetting"/>.
    /// </summary>
    /// <seealso cref="IView" />
    public interface IModuleActiveLogicSettingsPopupView : IView
    {
        /// <summary>
        /// Gets or sets a data display order.
        /// </summary>
        int DisplayIndex { get; set; }
    }
}
