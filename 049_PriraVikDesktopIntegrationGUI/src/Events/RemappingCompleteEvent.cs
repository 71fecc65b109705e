/*
 * Declares a Prism aggregator event whose payload wraps a single ImportMapping.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class RemappingCompleteEvent : CompositePresentationEvent<RemappingCompletePayload>
    {
        public RemappingCompleteEvent() : base() { }
    }

    public class RemappingCompletePayload
    {
        public ImportMapping Mapping { get; set; }
        /// <summary>
        /// Mapping starts null. Subscribers must check for null unless the publisher has assigned a
        /// mapping.
        /// </summary>
        public RemappingCompletePayload()
        {
            Mapping = null;
        }
    }
}
