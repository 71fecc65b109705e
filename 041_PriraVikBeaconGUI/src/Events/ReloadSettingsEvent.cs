using Microsoft.Practices.Prism.Events;

/*
 * Use this class if you want the datacontext of controls/view to be re-acquired.
 * Use if you view settings change by an external user/process.
 */

namespace PriraVik.Beacon.GUI.Events
{
    /// <summary>
    /// Carries only a string payload.
    /// </summary>
    public class ReloadSettingsEvent : CompositePresentationEvent<string>
    {
    }
}
