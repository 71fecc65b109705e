// The profile screens' own events, as they publish and subscribe them.
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.UserProfiles.GUI.Events
{
    /// <summary>
    /// A profile was added or cloned; the profile list reloads (the payload names the action).
    /// </summary>
    public class ReloadEditProfileListEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// The settings of the profile with this database ID were saved.
    /// </summary>
    public class ReloadProfileEvent : CompositePresentationEvent<int>
    {
    }
}
