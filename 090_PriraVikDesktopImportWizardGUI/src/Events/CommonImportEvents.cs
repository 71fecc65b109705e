/*
 * Declares Prism events used by the import wizard and the payload classes they carry; publishers
 * and subscribers find each other through the event aggregator by event type alone. The payload
 * constructors give each string, list and object a non-null value, so a subscriber can read an
 * unset field without a null check. EditIntegrationEvent and ReloadIntegrationEvent share one
 * payload type.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.ImportWizard.GUI.Models;

namespace PriraVik.Desktop.ImportWizard.GUI.Events
{
    public class ImportListSelectedEvent : CompositePresentationEvent<DialogBoxPayload>
    { }


    public class DialogBoxPayload
    {
        public string JobID { get; set; }
        public DatabaseType Database { get; set; }
        public bool Cancel { get; set; }
        public DialogBoxPayload()
        {
            JobID = "";
            Cancel = false;
            Database = new DatabaseType();
        }
    }
   
    public class EditColumnCompletedEvent : CompositePresentationEvent<EditColumnCompletedPayload> { }
    public class EditColumnCompletedPayload
    {
        public string ID {get;set;}
        public List<string> Columns {get;set;}
        public string SelectedColumn { get; set; }
        public EditColumnCompletedPayload()
        {
            ID = "";
            Columns = new List<string>();
            SelectedColumn = "";
        }
    }

    public class EditIntegrationEvent : CompositePresentationEvent<EditIntegrationPayload> { }
    public class ReloadIntegrationEvent : CompositePresentationEvent<EditIntegrationPayload> { }
    public class EditIntegrationPayload
    {
        public int IntegrationID { get; set; }
        public EditIntegrationPayload()
        {
            // IntegrationID starts at -5, not 0, until a caller assigns the id to edit or reload.
            IntegrationID = -5;
        }
    }


    public class ImportSavedEvent : CompositePresentationEvent<string> { }
    public class ImportSavedAdjustGrouping : CompositePresentationEvent<DatabaseType> { }
    public class ImportSavedMappingEvent : CompositePresentationEvent<ImportItemSavedPayload> { }
}
