using PriraVik.BusinessObjects.Pickup;

namespace PriraVik.Desktop.Pickups.Models
{
    /// <summary>
    /// The object type of the "Pickups Export Batch" integration: one imported pickup and the
    /// outcome of its create request.
    /// </summary>
    public class PickupComplete
    {
        public PriraVik.BusinessObjects.Pickup.Models.Pickup Pickup { get; set; }
        public string ConfirmationCode { get; set; }
        public string Location { get; set; }
        public bool Error { get; set; }
        public string Message { get; set; }
    }
}
