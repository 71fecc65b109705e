/*
 * Defines the data passed between batch components for a batch request, a run, its completion and
 * its status, plus one Prism event for status updates. A BatchRequestEvent names either a grouping
 * or a set of allowed batch IDs. BatchRunEventArgs carries what one run needs and draws a fresh
 * job ID for each instance. BatchCompleteEventArgs and BatchStatusUpdateArgs each report back with
 * a JobID. Most constructors start strings empty and lists new, so readers seldom need null
 * checks; the exceptions are noted below.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.ImportTemplate;
using System.ComponentModel.Composition;
using PriraVik.Client.Infrastructure.BatchService;

namespace PriraVik.Client.Infrastructure.Events
{
    public class BatchRequestEvent
    {
        public List<string> AllowedBatchIDs { get; set; }
        public string BatchGroupingId { get; set; }
        public string JobGUID { get; set; }
        public object AdditionalSettings { get; set; }
        public BatchRequestEvent()
        {
            BatchGroupingId = "";
            JobGUID ="";
            AdditionalSettings = null;
            AllowedBatchIDs = new List<string>();
        }
        /// <summary>
        /// Restricts the request to one grouping by ID and leaves the allowed-batch list empty.
        /// </summary>
        public BatchRequestEvent(string s)
        {
            BatchGroupingId = s;
            JobGUID = "";
            AdditionalSettings = null;
            AllowedBatchIDs = new List<string>();
        }
        /// <summary>
        /// Copies the given IDs into a new list, so later changes to the array don't reach it.
        /// BatchGroupingId is not assigned here and stays null. A null array makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public BatchRequestEvent(string[] s)
        {
            JobGUID = "";
            AdditionalSettings = null;
            AllowedBatchIDs = new List<string>();
            AllowedBatchIDs.AddRange(s);
        }
        
    }
    public class BatchRunEventArgs
    {
        public IIntegrationWizardEngine WizardMappings
        {
            get;
            set;
        }

        public object AdditionalSettings
        {
            get;
            set;
        }
        public string BatchGroupingID { get; set; }
        public string FileName { get; set; }
        public BatchServiceItem Batch { get; set; }
        public BatchTemplate Template { get; set; }

        public bool BlockingStatusDialogBox { get; set; }

        public string BatchTypeGUID { get; set; }

        public bool BatchDisplayStatus { get; set; }

        public string UniqueJOBId { get; set; }
        /// <summary>
        /// Each new instance draws its own GUID for UniqueJOBId, so runs built separately carry
        /// distinct IDs. WizardMappings is left null, and both status flags start true.
        /// </summary>
        public BatchRunEventArgs()
        {
            AdditionalSettings = null;
            BatchGroupingID = "";
            FileName = "";
            Batch = null;
            Template = null;
            BlockingStatusDialogBox = true;
            BatchTypeGUID = "";
            BatchDisplayStatus = true;
            UniqueJOBId = Guid.NewGuid().ToString();
        }
    }
    public class BatchCompleteEventArgs
    {
        public string JobID { get; set; }
        public string BatchTypeGUID { get; set; }
        public string BatchGroupingID { get; set; }
        public List<string> Messages { get; set; }
        public int RowCount { get; set; }
        public int Failures { get; set; }
        public int Successes { get; set; }
        public string Message { get; set; }
        public BatchCompleteEventArgs()
        {
            JobID = "";
            BatchTypeGUID = "";
            BatchGroupingID = "";
            Message = "";
            Messages = new List<string>();
        }
    }

    public class BatchStatusUpdateEvent : CompositePresentationEvent<BatchStatusUpdateArgs>
    {
    }

    public class BatchStatusUpdateArgs
    {
        public string JobID { get; set; }
        public string Message { get; set; }
        public BatchStatusUpdateArgs()
        {
            JobID = "";
            Message = "";
        }
    }
}
