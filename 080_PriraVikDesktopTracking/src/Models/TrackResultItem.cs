using PriraVik.BusinessObjects.Tracking;

namespace PriraVik.Desktop.Tracking.Models
{
    /// <summary>
    /// A row of the tracking results: the reply and the batch record it came from.
    /// </summary>
    public class TrackResultItem : BaseModel
    {
        public TrackResultItem(TrackReply item, int? index = null)
        {
            Item = item;
            Index = index;
        }

        public TrackReply Item { get; set; }

        public int? Index { get; set; }

        private bool _Selected;

        /// <summary>
        /// Ticked in the grid to pick the rows a SPOD download or notification uses; Select All
        /// ticks every row, so it announces the change to the grid.
        /// </summary>
        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }
    }
}
