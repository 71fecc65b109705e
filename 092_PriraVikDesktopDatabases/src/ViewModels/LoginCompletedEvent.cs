/*
 * Prism event type carrying a LoginCompletedPayload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.ViewModels
{
    public class LoginCompletedEvent : CompositePresentationEvent<LoginCompletedPayload>
    {
    }
}
