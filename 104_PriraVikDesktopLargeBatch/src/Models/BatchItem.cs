/*
 * Plain record linking a batch entry to its parent, its database row and a type key.
 */
namespace PriraVik.Desktop.LargeBatch.Models
{
    public class BatchItem
    {

        public int ParentID { get; set; }
        public int DatabaseID { get; set; }
        public string Description { get; set; }
        public string TypeGUID { get; set; }


    }
}
