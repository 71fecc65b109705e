using System;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Asks for marking or tagging of a freight line item: how many pieces to mark.
    /// </summary>
    [Serializable]
    public class MarkingOrTaggingDetail
    {
        public int Count { get; set; }
    }
}
