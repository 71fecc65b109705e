/*
 * Declares a Prism aggregator event whose payload bundles an ID, a list of column names and one
 * selected column.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Integration.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class EditColumnCompletedEvent : CompositePresentationEvent<EditColumnCompletedPayload>
    {
        public EditColumnCompletedEvent() : base() { }
    }

    public class EditColumnCompletedPayload
    {
        public string ID { get; set; }
        public System.Collections.Generic.List<string> Columns { get; set; }
        public string SelectedColumn { get; set; }

        /// <summary>
        /// Every member starts non-null: two empty strings and an empty list. Subscribers can read
        /// them without null checks unless a publisher assigns null.
        /// </summary>
        public EditColumnCompletedPayload()
        {
            ID = "";
            Columns = new System.Collections.Generic.List<string>();
            SelectedColumn = "";
        }
    }
}
