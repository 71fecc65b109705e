using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Import.MySQL.Events
{

    /// <summary>
    /// A example event that a module can publish to, or subscribe to.  This can be versioned, and updated
    /// appropriately as version updated occur.
    /// </summary>
    public class ExampleEvent : CompositePresentationEvent<ExampleEventPayload>
    {
    }
}
