/*
 * Prism event that carries additional-data results back to subscribers. Each result is tagged by a
 * GUID string and also holds the configuration used and a cancel flag.
 */
using PriraVik.Beacon.GUI.Models;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Beacon.GUI.Events
{
    public class AdditionalDataReturnedPayload
    {
        public string GUID { get; set; }
        public List<AdditionalData> Data { get; set; }
        public ConfigValues Configuration { get; set; }
        public bool Cancel { get; set; }

        /// <summary>
        /// The constructor gives GUID, Data and Cancel empty or false defaults but leaves
        /// Configuration null.
        /// </summary>
        public AdditionalDataReturnedPayload()
        {
            GUID = "";

            Data = new List<AdditionalData>();

            Cancel = false;
        }
    }

    public class AdditionalDataReturnedEvent : CompositePresentationEvent<AdditionalDataReturnedPayload>
    {
    }
}
