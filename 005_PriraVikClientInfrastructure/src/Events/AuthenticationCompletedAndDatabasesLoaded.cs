/*
 * Declares a Prism event whose payload is a single string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class AuthenticationCompletedAndDatabasesLoaded : CompositePresentationEvent<string>
    {
    }
}
