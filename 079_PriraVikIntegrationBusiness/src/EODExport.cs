using System;
using System.Collections.Generic;

namespace PriraVik.Integration.Business
{
    /// <summary>
    /// A record of the EXPORTS performed that can be seen in the Dashboard
    /// </summary>
    public class EODExport
    {
        /// <summary>
        /// Will include deleted or not
        /// </summary>
        public int? DatabaseID { get; set; }
        /// <summary>
        /// Was it deleted (not saved to database) can delete before it is saved to a physical file
        /// </summary>
        public bool Deleted { get; set; }
        /// <summary>
        /// The fields that were exported and the values (name, value)
        /// </summary>
        public Dictionary<string, string> ExportFields { get; set; }
        /// <summary>
        /// Tracking number is used to identify this export for users (reverse confidence)
        /// </summary>
        public string TrackingNumberOrUniqueID { get; set; }
        /// <summary>
        /// time of export
        /// </summary>
        public DateTime ProcessTime { get; set; }
        /// <summary>
        /// Can set this object to exported, and save the object so system does not continue to retry the export
        /// </summary>
        public bool Exported { get; set; }
        /// <summary>
        /// Time fields Were exported (sent to )
        /// </summary>
        public DateTime? ExportedTime { get; set; }
        /// <summary>
        /// Export profile used to get this information for export (there could be many, currently FTP and Executable methods only)
        /// </summary>
        public int IntegrationProfileID { get; set; }
        /// <summary>
        /// For informational purpose only, type of object being exported
        /// </summary>
        public string ObjectType { get; set; }


        /// <summary>
        /// Deleted and Exported both start false and ExportedTime starts null, so a new record has
        /// not been sent.
        /// </summary>
        public EODExport()
        {
            //Exports Deleted default settings
            Deleted = false;
            ExportFields = new Dictionary<string, string>();
            TrackingNumberOrUniqueID = "";
            // ProcessTime uses local time at construction, not the time of any later save or send.
            ProcessTime = DateTime.Now;
            Exported = false;
            // IntegrationProfileID starts at -1 rather than 0 until a profile is assigned.
            IntegrationProfileID = -1;
            // DatabaseID stays null until the record is given a database identity.
            DatabaseID = null;
            ExportedTime = null;
            ObjectType = "";
        }
    }
}
