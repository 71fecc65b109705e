/*
 * Declares a Prism aggregator event with a string payload. It has no behaviour of its own, and
 * publishers and subscribers find it by its type.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class CloseLinkCoreScreenEvent : CompositePresentationEvent<string>
    {
        public CloseLinkCoreScreenEvent() : base() { }

    }
}
