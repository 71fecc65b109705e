/*
 * Extends IView with an integer DisplayIndex that implementers can get and set.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.UserProfiles.GUI.Views
{
    public interface IProfilesPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
