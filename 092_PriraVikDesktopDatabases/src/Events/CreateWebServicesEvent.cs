using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary>
    /// Occurs when web services profiles are created from senders.
    /// </summary>
    public class CreateWebServicesEvent : CompositePresentationEvent<Sender>
    {
    }
}
