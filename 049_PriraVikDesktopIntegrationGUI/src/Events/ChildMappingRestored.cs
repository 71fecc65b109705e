/*
 * Declares a Prism aggregator event that carries one string payload. It adds nothing to
 * CompositePresentationEvent, so publishing and subscribing work exactly as in the base class.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class ChildMappingRestored : CompositePresentationEvent<string>
    {
        public ChildMappingRestored() : base() { }
    }
}
