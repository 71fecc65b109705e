/*
 * Two Prism events for sending scans, each with a payload that also carries configuration values.
 * ProcessScansEvent carries imported shipments to upload, and ReprocessScansEvent carries imported
 * records instead. Each payload constructor fills both members with new, empty objects, so
 * subscribers can read them without null checks.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Beacon.GUI.Events
{
    public class ProcessScansEvent : CompositePresentationEvent<ProcessScansPayload> { }

    public class ReprocessScansEvent : CompositePresentationEvent<ReprocessScansPayload> { }

    public class ProcessScansPayload
    {
        public ConfigValues Configuration { get; set; }

        public List<ImportedShipment> ShipmentsToUpload { get; set; }

        public ProcessScansPayload()
        {
            Configuration = new ConfigValues();

            ShipmentsToUpload = new List<ImportedShipment>();
        }
    }

    /// <summary>
    /// Same shape as ProcessScansPayload, but the upload list holds ImportedRecord items.
    /// </summary>
    public class ReprocessScansPayload
    {
        public ConfigValues Configuration { get; set; }

        public List<ImportedRecord> ShipmentsToUpload { get; set; }

        public ReprocessScansPayload()
        {
            Configuration = new ConfigValues();

            ShipmentsToUpload = new List<ImportedRecord>();
        }
    }
}
