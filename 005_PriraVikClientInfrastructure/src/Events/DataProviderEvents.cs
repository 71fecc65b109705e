/*
 * Declares an edit event and an edit-completed event, both Prism events that share one payload
 * naming a module and a database provider.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class EditDataProviderEvent : CompositePresentationEvent<EditDataProviderPayload>
    {
    }

    public class EditDataProviderCompletedEvent : CompositePresentationEvent<EditDataProviderPayload>
    {
    }

    public class EditDataProviderPayload
    {
        public string ModuleID { get; set; }
        public int DatabaseProviderID { get; set; }
        /// <summary>
        /// DatabaseProviderID starts at -1 rather than 0 until a publisher sets it.
        /// </summary>
        public EditDataProviderPayload()
        {
            ModuleID = "";
            DatabaseProviderID = -1;
        }
    }
}
