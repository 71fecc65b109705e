using Microsoft.Practices.Prism.Events;

namespace PriraVik.BusinessObjects.Pickup.Events
{
    /// <summary>
    /// Published for each batch row; the data provider stores a failed one in the batch error list.
    /// </summary>
    public class SaveBatchPickupEvent : CompositePresentationEvent<SaveBatchPickupPayload>
    {
    }

    /// <summary>
    /// One processed batch row and the identifiers of the batch it belongs to.
    /// </summary>
    public class SaveBatchPickupPayload
    {
        public CreatePickupReply Reply { get; set; }

        public Models.Pickup Pickup { get; set; }

        /// <summary>
        /// Index of the batch row; null when no row applies.
        /// </summary>
        public int? RowIndex { get; set; }

        public string BatchGroupingID { get; set; }

        public string BatchTypeID { get; set; }

        public string BatchJobID { get; set; }

        public SaveBatchPickupPayload()
        {
            BatchGroupingID = "";
            BatchTypeID = "";
            BatchJobID = "";
        }
    }
}
