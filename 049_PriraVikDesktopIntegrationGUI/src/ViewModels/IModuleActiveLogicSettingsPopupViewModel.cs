using PriraVik.Client.Infrastructure;
using System;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Represents the wiev model for the popup <see cref="Views.IModuleActiveLogicSettingsPopupView"/>.
    /// </summary>
    /// <seealso cref="IViewModel" />
    /// <seealso cref="IDisposable" />
    public interface IModuleActiveLogicSettingsPopupViewModel : IViewModel, IDisposable
    {
        /// <summary>
        /// Shows the popup <see cref="Views.IModuleActiveLogicSettingsPopupView"/>.
        /// </summary>
        void Show();
    }
}
