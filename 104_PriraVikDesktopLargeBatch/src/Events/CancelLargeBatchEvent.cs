/*
 * Declares the Prism events used for large-batch notifications. Two cancellation events and a
 * dialog-message event carry plain strings. The job-list-change and batch-completed events carry
 * payload classes that start every field at zero or an empty string.
 */
using PriraVik.Desktop.LargeBatch.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.LargeBatch.Events
{
    public class CancelLargeBatchEvent : CompositePresentationEvent<string>
    {
      
    }

    public class CancelLargeBatchProcessEvent : CompositePresentationEvent<string>
    {

    }

    public class JobListChangeEvent : CompositePresentationEvent<JobListChangePayload>
    {
    }

    /// <summary>
    /// A job count of 0 and an empty database text are the defaults, so subscribers get defined
    /// values for anything the publisher leaves unset.
    /// </summary>
    public class JobListChangePayload
    {
        public int NumberOfJobs { get; set; }
        public string JobDatabases { get; set; }

        public JobListChangePayload()
        {
            this.NumberOfJobs = 0;
            this.JobDatabases = "";
        }
    }

    public class LargeBatchCompletedEvent : CompositePresentationEvent<LargeBatchCompletedPayload>
    {
       
    }

    public class LargeBatchCompletedPayload
    {
        public string UniqueID { get; set; }
        public string DatabasePath { get; set; }

        public LargeBatchCompletedPayload()
        {
            this.UniqueID = "";
            this.DatabasePath = "";
        }
    }

    public class UpdateBatchDialogMessage : CompositePresentationEvent<string>
    {

    }
}
