/*
 * Prism event asking to start a batch. Its payload names the file, batch, batch module, batch type
 * GUID and job ID, all starting as empty strings.
 */
using System;
using Microsoft.Practices.Prism.Events; 

namespace PriraVik.Client.Infrastructure.Events
{
    public class StartBatchEvent : CompositePresentationEvent<StartBatchPayload>
    {
    }

    public class StartBatchPayload
    {
        public string FileName { get; set; }
        public string BatchName { get; set; }
        public string BatchModuleName { get; set; }
        /// <summary>
        /// Null by default, which keeps it distinct from an ID of zero.
        /// </summary>
        public Nullable<Int32> IntegrationParentID { get; set; }
        public string BatchTypeGUID { get; set; }
        public string UniqueJobID { get; set; }


        public StartBatchPayload()
        {
            FileName = "";
            BatchName = "";
            BatchModuleName = "";
            IntegrationParentID = null;
            BatchTypeGUID = "";
            UniqueJobID = "";
        }
    }
}
