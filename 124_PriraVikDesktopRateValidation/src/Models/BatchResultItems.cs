using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Desktop.RateValidation.Models
{
    /// <summary>
    /// Batch Items That Need To Be Compared For Results; Collection of Batch Results Is A Cluster
    /// </summary>
    public class BatchResultItems
    {
        [Description("ROW ID")]
        public int RowID { get; set; }

        public List<BatchResultItem> Items { get; set; }

        public BatchResultItems()
        {
            // -1 means no row is assigned yet. Items starts empty rather than null.
            RowID = -1;
            Items = new List<BatchResultItem>();
        }
    }
}
