using System;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The edits made to an open shipment's package before it is confirmed: new weight and
    /// dimensions, and whether to confirm as well as edit.
    /// </summary>
    [Serializable]
    public class ConfirmOpenShipmentEditOptions
    {
        public TrackingNumbers TrackingNumber { get; set; }
        public double Weight { get; set; }
        public Dimensions Dimensions { get; set; }
        public EditConfirmType EditConfirmType { get; set; }

        public ConfirmOpenShipmentEditOptions()
        {
            TrackingNumber = new TrackingNumbers();
            Dimensions = new Dimensions();
        }
    }
}
