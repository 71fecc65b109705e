/*
 * Prism event raised when additional data fields have been chosen; its payload carries the
 * selected fields, a status and an identifying string.
 */
using AdditionalField = PriraVik.Integration.Business.AdditionalField;
using PriraVik.Desktop.Export.GUI.Models;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Desktop.Export.GUI.Events
{
    public class AdditionalDataSelectionMadeEvent : CompositePresentationEvent<AdditionalDataSelectionMadePayload> { }

    public class AdditionalDataSelectionMadePayload
    {
        public List<AdditionalField> Fields { get; set; }
        public Status Status { get; set; }
        public string GUID { get; set; }

        /// <summary>
        /// Defaults give subscribers an empty list, Status.NotSet and the "notSet" GUID rather than
        /// nulls.
        /// </summary>
        public AdditionalDataSelectionMadePayload()
        {
            Fields = new List<AdditionalField>();
            Status = PriraVik.Desktop.Export.GUI.Events.Status.NotSet;
            GUID = "notSet";
        }
    }
}
