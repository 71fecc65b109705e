/*
 * Prism event with a string payload; the role popup publishes "Cancel" on it.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Security.Configuration.Models;

namespace PriraVik.Security.Configuration
{
    public class RoleCancel : CompositePresentationEvent<string>
    {
    }
}
