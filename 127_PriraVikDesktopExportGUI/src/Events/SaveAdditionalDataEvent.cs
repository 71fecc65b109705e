/*
 * Prism event carrying a list of additional fields to save.
 */
using AdditionalField = PriraVik.Integration.Business.AdditionalField;
using System.Collections.Generic;
using PriraVik.Desktop.Export.GUI.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Export.GUI.Events
{
    public class SaveAdditionalDataEvent : CompositePresentationEvent<SaveAdditionalDataPayload> { }

    public class SaveAdditionalDataPayload
    {
        public List<AdditionalField> Fields { get; set; }

        /// <summary>
        /// Fields starts as an empty list, so subscribers can enumerate it without a null check.
        /// </summary>
        public SaveAdditionalDataPayload()
        {
            Fields = new List<AdditionalField>();
        }
    }
}
