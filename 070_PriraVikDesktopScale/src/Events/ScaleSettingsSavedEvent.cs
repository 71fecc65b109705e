/*
 * Declares a Prism composite presentation event whose payload is a single string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Scale.Events
{

    public class ScaleSettingsSavedEvent : CompositePresentationEvent<string>
    {
    }
}
