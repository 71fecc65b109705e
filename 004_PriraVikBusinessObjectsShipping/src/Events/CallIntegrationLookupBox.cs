using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Shipping.Events
{
    /// <summary>
    /// Asks the integration wizard to open its lookup box, e.g. once the shipping screen has
    /// been cleared. The payload names the screen.
    /// </summary>
    public class CallIntegrationLookupBox : CompositePresentationEvent<string>
    {
    }
}
