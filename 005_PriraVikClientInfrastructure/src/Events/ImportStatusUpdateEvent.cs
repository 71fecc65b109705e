/*
 * Declares two import events. The status update carries a job ID and a message, and the cancel
 * event carries only a string. Both strings in the status payload start empty, never null.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ImportStatusUpdateEvent : CompositePresentationEvent<ImportStatusUpdatePayload>
    {
        public ImportStatusUpdateEvent() {}
    }

    public class ImportCanceledEvent : CompositePresentationEvent<String> // JobID
    {
        public ImportCanceledEvent() { }
    }

    public class ImportStatusUpdatePayload
    {
        #region Properties

        #region JobID
        /// <summary>
        /// Property JobID
        /// </summary>
        public String JobID { get; set; }
        #endregion JobID

        #region Message
        /// <summary>
        /// Property Message
        /// </summary>
        public String Message { get; set; }
        #endregion Message
        #endregion Properties

        #region Constructors

        public ImportStatusUpdatePayload()
        {
            // Empty strings rather than null, so subscribers can display or compare Message and
            // JobID even when the publisher sets neither.
            JobID = "";
            Message = "";
        }

        #endregion
    }
}
