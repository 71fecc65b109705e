using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Per the XML note, the int is a group id, or -1 for no change.
    /// </summary>
    public class ReloadWizardIntegrationsEvent : CompositePresentationEvent<int>
    {
        /// <summary>
        /// Event for code to update the Wizard List Screen
        /// <para>id = the groupid or -1 for no change</para>
        /// </summary>
        public ReloadWizardIntegrationsEvent() {}
    }
}
