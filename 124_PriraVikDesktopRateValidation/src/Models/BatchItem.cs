/*
 * Plain record for one batch; the constructor starts both IDs at -1 and both strings empty, so
 * none starts null.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public class BatchItem
    {
        public BatchItem()
        {
            ParentID = -1;
            DatabaseID = -1;
            Description = string.Empty;
            TypeGUID = string.Empty;
        }
        public int ParentID { get; set; }
        public int DatabaseID { get; set; }
        public string Description { get; set; }
        public string TypeGUID { get; set; }
    }
}
