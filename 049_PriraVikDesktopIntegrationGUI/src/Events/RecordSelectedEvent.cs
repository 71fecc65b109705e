/*
 * Declares two Prism aggregator events, one for selecting a record and one for sorting, that carry
 * the same payload: a unique ID and a DataTable.
 */
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class RecordSelectedEventEvent : CompositePresentationEvent<RecordSelectedEventPayload>
    {
        public RecordSelectedEventEvent() : base() { }
    }

    public class RecordSortEvent : CompositePresentationEvent<RecordSelectedEventPayload>
    {
        public RecordSortEvent() : base() { }
    }

    public class RecordSelectedEventPayload
    {
        public string UniqueID { get; set; }
        public System.Data.DataTable Table { get; set; }
        /// <summary>
        /// Table starts as an empty DataTable rather than null. UniqueID starts as "NoSet", not
        /// empty, so an unassigned ID reads as that text.
        /// </summary>
        public RecordSelectedEventPayload()
        {
            Table = new System.Data.DataTable();
            UniqueID = "NoSet";
        }
    }
}
