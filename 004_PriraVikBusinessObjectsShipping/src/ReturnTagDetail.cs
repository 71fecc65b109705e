using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The pickup the carrier booked for a return tag: its confirmation number, the dispatching
    /// location and when it was dispatched.
    /// </summary>
    [Serializable]
    public class ReturnTagDetail : ICloneable
    {
        [Description("Confirmation Number")]
        public string ConfirmationNumber { get; set; }

        [Description("Location ID")]
        public string LocationID { get; set; }

        [Description("Dispatch Time")]
        public DateTime? DispatchTime { get; set; }

        public ReturnTagDetail()
        {
            ConfirmationNumber = "";
            LocationID = "";
        }

        public ReturnTagDetail CloneObject()
        {
            return (ReturnTagDetail)MemberwiseClone();
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
