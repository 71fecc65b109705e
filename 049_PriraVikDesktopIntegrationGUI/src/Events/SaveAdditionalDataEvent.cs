/*
 * Prism event carrying a batch of AdditionalField items. The payload starts with an empty list, so
 * readers can enumerate it unless a publisher sets Fields to null.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Integration.Business;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class SaveAdditionalDataEvent : CompositePresentationEvent<SaveAdditionalDataPayload>
    {}
    public class SaveAdditionalDataPayload
    {
        public List<AdditionalField> Fields { get; set; }

        public SaveAdditionalDataPayload()
        {
            this.Fields = new List<AdditionalField>();
        }
    }
}
