/*
 * Prism event and payload that hand a set of imported records, optionally with their parsed source
 * file, to subscribers for processing.
 */
using PriraVik.Beacon.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Beacon.GUI.Events
{
    public class ProcessRecordSetEvent : CompositePresentationEvent<ProcessRecordSetPayload> { }

    public class ProcessRecordSetPayload
    {
        public List<ImportedRecord> Records { get; set; }
        public bool ImportOnly { get; set; }
        public ParsedFile File { get; set; }

        /// <summary>
        /// Defaults are an empty record list, ImportOnly false and a null File.
        /// </summary>
        public ProcessRecordSetPayload()
        {
            Records = new List<ImportedRecord>();
            ImportOnly = false;
            File = null;
        }
    }
}
