/*
 * Serializable bundle of string-keyed integration item values, together with the IDs that place
 * them: an integration GUID, a job ID, a data type, and child and parent mapping IDs.
 */
using System.Collections.Generic;

namespace PriraVik.Integration.Business.Models
{
    [System.Serializable]
    public class ExportLaterData
    {
        public Dictionary<string, object> IntegrationItems { get; set; }
        public string IntegrationGUID { get; set; }
        public int ChildMappingID { get; set; }
        public int ParentMappingID { get; set; }
        public string JobID { get; set; }
        public string DataType { get; set; }

        public ExportLaterData()
        {
            this.IntegrationItems = new Dictionary<string, object>();
            this.IntegrationGUID = "";
            this.JobID = "";
            // Both mapping IDs start at -1 and every string starts empty until a caller assigns
            // real values.
            this.ChildMappingID = -1;
            this.ParentMappingID = -1;
            this.DataType = "";
        }

    }
}
