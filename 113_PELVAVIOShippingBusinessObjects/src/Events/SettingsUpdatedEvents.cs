/*
 * Two Prism event types, one for reload and one for loaded, each carrying only a string payload.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class ConfigurationItemsReload : CompositePresentationEvent<string> { }
    public class ConfigurationItemsLoaded : CompositePresentationEvent<string> { }
}
