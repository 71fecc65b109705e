/*
 * Declares two Prism aggregator events, one for editing and one for reloading, that share one
 * payload type. The payload carries an integration ID, a batch flag and a list of grouping IDs.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class EditIntegrationsEvent : CompositePresentationEvent<EditIntegrationPayload>
    {
        public EditIntegrationsEvent() : base() { }
    }

    public class ReloadIntegrationEvent : CompositePresentationEvent<EditIntegrationPayload>
    {
        public ReloadIntegrationEvent() : base() { }
    }

    public class EditIntegrationPayload
    {
        public int IntegrationID { get; set; }
        public bool Batch { get; set; }
        public System.Collections.Generic.List<string> GroupingIDs { get; set; }
        public EditIntegrationPayload()
        {
            // The ID defaults to -5, not 0, until a publisher sets it. Batch starts false, and
            // GroupingIDs starts as an empty list rather than null.
            IntegrationID = -5;
            Batch = false;
            GroupingIDs = new System.Collections.Generic.List<string>();
        }
    }
}
