/*
 * Holds four settable values (two integer IDs, a description and a type GUID string) and has no
 * behavior of its own.
 */
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Pickups.Models
{
    public class BatchItem
    {
        public int ParentID { get; set; }
        public int DatabaseID { get; set; }
        public string Description { get; set; }
        public string TypeGUID { get; set; }
    }
}
