/*
 * Declares two Prism CompositePresentationEvent types with a string payload and no added members;
 * callers obtain them from an IEventAggregator to publish or subscribe.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events
{
    public class CommoditySelectedEvent : CompositePresentationEvent<String>
    {
    }

    public class PackageSelectedEvent : CompositePresentationEvent<String>
    {
    }
}
