using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    /// <summary>
    /// Event when the Import File Mapping has its Type changed or set.  
    /// </summary>
    public class EditMappingTypeEvent : CompositePresentationEvent<EditMappingTypePayload>
    {
        public EditMappingTypeEvent() : base() { }
    }

    /// <summary>
    /// Payload naming one mapping and the type it was changed or set to.
    /// </summary>
    public class EditMappingTypePayload
    {
        /// <summary>
        /// Which mapping by its unique mapping id
        /// </summary>
        public string MappingUniqueMappingID { get; set; }

        /// <summary>
        /// The new type when changed or set
        /// </summary>
        public EditMappingTypes NewType { get; set; }
        public EditMappingTypePayload()
        {
            // An empty ID means no mapping has been named yet.
            MappingUniqueMappingID = "";
            // Defaults to None, so a payload published without a type carries no change.
            NewType = EditMappingTypes.None;
        }
    }
}
