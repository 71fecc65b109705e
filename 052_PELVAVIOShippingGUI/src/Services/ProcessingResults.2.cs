using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.DataProvider;
using System;

namespace PELVAVIO.Shipping.GUI.Services
{
    // Used to keep track of a shipment's progress, with respect to validation and processing 
    public class ProcessingResults
    {
        /// <summary>
        /// Was an error encountered during processing ie. did the shipment fail to get processed
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// If validation failed, then this is set to true, 
        /// if validation failed due to an error, then two conditions are met: Error = true and ValidationFailed = true
        /// </summary>
        public bool ValidationFailed { get; set; }

        /// <summary>
        /// Error messages that accumulate across all phases of processing
        /// </summary>
        public string ErrorMesssage { get; set; }

        /// <summary>
        /// Was the process cancelled
        /// </summary>
        public bool CanceledByLinkIntegration { get; set; }

        /// <summary>
        /// If there are multiple shipments to be processed, and one or more take too long then shipping can decide to cancel all of the remaining processes
        /// </summary>
        public bool CanceledBecauseOfTimeOut { get; set; }

        /// <summary>
        /// This is the actual Shipment that was processed, not to be confused with the shipment that was used to kick off the process
        /// </summary>
        public ShipmentReply Reply { get; set; }

        public ProcessingResults()
        {
            // Every flag starts false, meaning a new result reports no error, failed validation or
            // cancellation until processing sets one.
            Error = false;
            CanceledByLinkIntegration = false;
            ErrorMesssage = "";
            CanceledBecauseOfTimeOut = false;
            ValidationFailed = false;
            // Reply starts as an empty object rather than null, so readers can use it before
            // processing fills it in.
            Reply = new ShipmentReply();
        }

        /// <summary>
        /// Null or empty text is ignored, so no blank lines are added to the message.
        /// </summary>
        public void AppendError(string str)
        {
            if (String.IsNullOrEmpty(str)) return;

            // The first message is stored alone and later ones go on new lines, so the message
            // never begins with a line break.
            if (String.IsNullOrEmpty(ErrorMesssage))
                ErrorMesssage = str;
            else
                ErrorMesssage += Environment.NewLine + str;
        }



    }
}
