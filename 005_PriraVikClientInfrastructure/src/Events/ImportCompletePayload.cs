/*
 * Payload reporting a finished import: a job ID string and a list of message strings. Both start
 * non-null, so subscribers can enumerate Messages or read JobID without a null check.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ImportCompletePayload
    {
        #region Variables

        #endregion

        #region Properties
        #region Messages
        /// <summary>
        /// Property Messages
        /// </summary>
        public List<String> Messages { get; set; }
        #endregion

        #region JobID
        /// <summary>
        /// Property JobID
        /// </summary>
        public String JobID { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for ImportCompletePayload.
        /// </summary>
        public ImportCompletePayload()
        {
            JobID = "";
            // An empty list rather than null, so a publisher can add messages straight away and a
            // payload with no messages has a Count of 0.
            Messages = new List<string>();
        }

        #endregion

        #region Methods

        #endregion
    }
}
