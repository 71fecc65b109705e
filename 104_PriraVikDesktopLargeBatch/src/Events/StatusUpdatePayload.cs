/*
 * Carries a status message, an identifier, a processed count and elapsed time; both strings start
 * empty rather than null.
 */
using System;

namespace PriraVik.Desktop.LargeBatch.Events
{
    public class StatusUpdatePayload
    {
        public string Message { get; set; }
        public string UniqueID { get; set; }
        public int Processed { get; set; }
        public TimeSpan TimeSpent { get; set; }

        public StatusUpdatePayload()
        {
            Message = "";
            UniqueID = "";
        }
    }
}
