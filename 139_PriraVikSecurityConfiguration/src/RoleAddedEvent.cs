using Microsoft.Practices.Prism.Events;
using PriraVik.Security.Configuration.Models;

namespace PriraVik.Security.Configuration
{
    /// <summary>
    /// I am the event for when a new role is added.
    /// </summary>
    public class RoleAddedEvent : CompositePresentationEvent<RoleModel>
    {
    }
}
