/*
 * A Prism publish/subscribe event whose subscribers receive a single string payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.NewInstallWizard.Events
{
    public class ChangeEULAEvent : CompositePresentationEvent<string>
    {
        
    }
}
