using PriraVik.Desktop.Databases.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary>
    /// Occurs when a sender is to be added.
    /// </summary>
    public class AddSenderEvent : CompositePresentationEvent<DatabaseItem>
    {
    }
}
