using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The package ships under a tracking number (and form ID) assigned in advance.
    /// Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class PreAssignedTrackingNumber : SpecialServicesBaseObject, ICloneable
    {
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Form ID")]
        public string FormID { get; set; }

        /// <summary>
        /// The preassigned flag as sent to the carrier; it follows IsEnabled.
        /// </summary>
        [Description("Preassign Flag")]
        public bool PreAssignFlag
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        public PreAssignedTrackingNumber()
            : base("Preassigned Tracking Number")
        {
            TrackingNumber = "";
            FormID = "";
        }

        public PreAssignedTrackingNumber CloneObject()
        {
            PreAssignedTrackingNumber clone = (PreAssignedTrackingNumber)MemberwiseClone();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
