using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.LargeBatch.Events
{
    public class StatusUpdateEvent : CompositePresentationEvent<StatusUpdatePayload>
    {
    }
#if OTHER_VERSION // a repeat of StatusUpdatePayload.cs, which is built (README)

    /// <summary>
    /// Every string member starts empty, never null, so subscribers can read fields a publisher
    /// left unset without a null check. BatchStatus starts at 0, the int default.
    /// </summary>
    public class StatusUpdatePayload
    {
        public string ID { get; set; }
        public string originalID { get; set; }
        public string Status { get; set; }

        public string SublineText { get; set; }
        public string SublineText2 { get; set; }
        public string SublineText3 { get; set; }
        public string SublineText4 { get; set; }

        public string JobDBPath { get; set; }

        public string DateStarted { get; set; }
        public string DateCompleted { get; set; }

        public string AccountNumber { get; set; }

        public int BatchStatus{ get; set; }

        public string SpecialServices { get; set; }

        public string UniqueID { get; set; }

        public StatusUpdatePayload()
        {
            this.ID = "";
            this.originalID = "";
            this.Status = "";
            this.SublineText = "";
            this.SublineText2 = "";
            this.SublineText3 = "";
            this.SublineText4 = "";
            this.JobDBPath = "";
            this.DateStarted = "";
            this.DateCompleted = "";
            this.AccountNumber = "";
            this.SpecialServices = "";
            this.UniqueID = "";
        }
    }
#endif
}
