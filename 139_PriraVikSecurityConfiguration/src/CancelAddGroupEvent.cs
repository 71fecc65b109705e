/*
 * Prism event with a string payload; the group popup publishes "Cancel" on it.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Security.Configuration
{
    public class CancelAddGroupEvent : CompositePresentationEvent<string>
    {
    }
}
