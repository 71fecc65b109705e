/*
 * Prism event whose payload is a single LogicalMappingItem delivered to each subscriber.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Models;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class UpdateLogicalMappingEvent : CompositePresentationEvent<LogicalMappingItem>
    {

    }
}
