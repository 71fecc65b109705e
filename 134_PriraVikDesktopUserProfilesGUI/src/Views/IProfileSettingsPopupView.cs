/*
 * Adds a settable integer DisplayIndex to the IView contract for settings popups.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    public interface IProfileSettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
