/*
 * Prism event carrying a TreeGroupViewModel; the group popup publishes each newly created node.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Security.Configuration.ViewModels;

namespace PriraVik.Security.Configuration
{
    public class AddGroupEvent : CompositePresentationEvent<TreeGroupViewModel>
    {
    }
}
