using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Models;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Result of a manifest close, holding the EDI upload and report print statuses.
    /// </summary>
    [Serializable]
    public class CloseReply : ICloneable
    {
        /// <summary>
        /// Getter and setter for the manifest ID.
        /// </summary>
        public string ManifestID { get; set; }
        /// <summary>
        /// Getter and setter for the EDI status file.
        /// </summary>
        public List<DropProviderUploadStatus> EDIStatus { get; set; }
        /// <summary>
        /// Getter and setter of the close reports.
        /// </summary>
        public List<CloseReportsPrintStatus> ReportsStatus;
        public CloseReply()
        {
            EDIStatus = new List<DropProviderUploadStatus>();
            ReportsStatus = new List<CloseReportsPrintStatus>();
            ManifestID = "";
        }
        public object Clone()
        {
            return CloneObject();
        }
        public CloseReply CloneObject()
        {
            CloseReply c = new CloseReply();
            c.ManifestID = this.ManifestID;
            // The lists are shared with the clone, not copied, so adding to one list shows up in
            // both objects.
            c.ReportsStatus = this.ReportsStatus;
            c.EDIStatus = this.EDIStatus;
            return c;
        }
    }
}
