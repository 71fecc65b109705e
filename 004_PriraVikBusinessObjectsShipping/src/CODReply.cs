using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The COD return label of a shipment reply: its tracking number.
    /// </summary>
    [Serializable]
    public class CODReply : ICloneable
    {
        [Description("COD Return Tracking Number")]
        public TrackingNumbers ReturnTrackingNumber { get; set; }

        public CODReply()
        {
            ReturnTrackingNumber = new TrackingNumbers();
        }

        public CODReply CloneObject()
        {
            CODReply c = new CODReply();
            c.ReturnTrackingNumber = ReturnTrackingNumber.CloneObject();
            return c;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
