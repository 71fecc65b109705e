using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Desktop.ObjectSetter.GUI.Events
{
    /// <summary>
    /// Published once when the "Edit Object Mapping" popup is saved or cancelled.
    /// </summary>
    public class SaveCompletedEvent : CompositePresentationEvent<SaveEventPayload>
    {
    }

    /// <summary>
    /// UniqueID names the popup that ended; Mappings is set only when Save is true.
    /// </summary>
    public class SaveEventPayload
    {
        public bool Save { get; set; }
        public string UniqueID { get; set; }
        public List<ImportMapping> Mappings { get; set; }
    }
}
