using PriraVik.BusinessObjects.Tracking;

namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// A row of the tracking results: the reply and the batch record it came from.
    /// </summary>
    public class TrackResultItem
    {
        public TrackResultItem(TrackReply item, int? index = null)
        {
            Item = item;
            Index = index;
        }

        public TrackReply Item { get; set; }

        public int? Index { get; set; }

        /// <summary>
        /// Ticked in the grid to pick the rows a SPOD download or notification uses.
        /// </summary>
        public bool Selected { get; set; }
    }
}
