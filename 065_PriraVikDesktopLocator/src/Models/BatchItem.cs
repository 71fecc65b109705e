/*
 * Plain data holder pairing a parent ID and a database ID with a description and a type GUID
 * string.
 */
namespace PriraVik.Desktop.Locator.Models
{
    public class BatchItem
    {
        public int ParentID { get; set; }

        public int DatabaseID { get; set; }

        public string Description { get; set; }

        public string TypeGUID { get; set; }
    }
}
