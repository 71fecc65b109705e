/*
 * Prism aggregator event whose subscribers receive a TreeGroupViewModel payload.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Security.Configuration.ViewModels;

namespace PriraVik.Security.Configuration
{
    public class DeleteGroupEvent : CompositePresentationEvent<TreeGroupViewModel>
    {
    }
}
