/*
 * Holds settings for running a batch; a new instance has an empty name, auto-batching off and a
 * start time of the moment it was built, while the helper and template override stay null.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using PELVAVIO.Shipping.BusinessObjects.Services;

    public class PELVAVIOBatchAdditionalSettings
    {
        public IBatchHelper BatchHelper { get; set; }
        public int? OverwriteTemplateID { get; set; }
        public bool AutoBatch { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }


        public PELVAVIOBatchAdditionalSettings()
        {
            this.Name = "";
            // DateTime.Now is local time including the time of day, not just the date.
            this.StartTime = DateTime.Now;
            this.AutoBatch = false;
        }
    }

}
