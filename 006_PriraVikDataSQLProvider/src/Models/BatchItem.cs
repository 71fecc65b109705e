/*
 * Plain data holder carrying a parent ID, a database ID, a description and a type GUID kept as a
 * string.
 */
namespace PriraVik.Data.SQLProvider.Models
{
    public class BatchItem
    {
        public int ParentID { get; set; }

        public int DatabaseID { get; set; }

        public string Description { get; set; }

        public string TypeGUID { get; set; }



    }
}
