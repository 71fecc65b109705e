/*
 * Groups the counters for consignment-number ranges: the current range's start and end, the next
 * and previous numbers, and a future range's start and end, each a plain integer with a display
 * description.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    public class PELVAVIOConsignmentNumbers
    {

        [System.ComponentModel.Description("Current Start")]
        public int CurrentStart { get; set; }
        [System.ComponentModel.Description("Current End")]
        public int CurrentEnd { get; set; }
        [System.ComponentModel.Description("Next")]
        public int Next { get; set; }
        [System.ComponentModel.Description("Future Start")]
        public int FutureStart { get; set; }
        [System.ComponentModel.Description("Future End")]
        public int FutureEnd { get; set; }
        [System.ComponentModel.Description("Previous")]
        public int Previous { get; set; }
    }
}
