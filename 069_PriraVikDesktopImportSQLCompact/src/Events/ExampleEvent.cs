/*
 * Defines a Prism event whose payload carries one string property, which starts empty rather than
 * null.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Import.SQLCompact.Events
{
    public class ExampleEvent : CompositePresentationEvent<ExampleEventPayload>
    {

    }

    public class ExampleEventPayload
    {
        public string YourProperty { get; set; }
        public ExampleEventPayload()
        {
            YourProperty = "";
        }
    }
}
