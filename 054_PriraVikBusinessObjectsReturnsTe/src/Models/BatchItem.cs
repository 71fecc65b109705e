/*
 * A return batch request plus a parent id, database id, description and type GUID, all kept out of
 * JSON output by JsonIgnore.
 */
namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class BatchItem : ReturnBatchRequest
    {
        [Newtonsoft.Json.JsonIgnore]
        public int ParentID { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int DatabaseID { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string Description { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public string TypeGUID { get; set; }
    }
}
