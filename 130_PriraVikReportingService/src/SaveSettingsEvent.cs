/*
 * Prism event type whose payload is a Settings object.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Reporting.Service
{
    public class SaveSettingsEvent : CompositePresentationEvent<Settings>
    {
        
    }
}
