/*
 * Pairs a tracking number with a form ID, both strings that start empty. CloneObject copies both
 * into a fresh instance.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Tracking Number
    /// </summary>
    [Serializable]
    public class TrackingNumbers : ICloneable
    {            
        private string _Number;
        private string _FormID;
        #region Accessors
        [Description("Tracking Number")]
        public string Number       
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }
        [Description("Form ID")]
        public string FormID
        {
            get
            {
                return _FormID;
            }
            set
            {
                _FormID= value;
            }
        }
        #endregion
        /// <summary>
        /// The empty defaults mean Number and FormID are not null on a new instance.
        /// </summary>
        public TrackingNumbers()
        {            
            this.Number = "";
            this.FormID = "";
        }
        #region ICloneable Members

        /// <summary>
        /// ShipmentReply calls this for its master, IPD overnight documents and per-package
        /// tracking numbers, so each copied reply gets its own instances.
        /// </summary>
        public TrackingNumbers CloneObject()
        {
            TrackingNumbers T = new TrackingNumbers();
            T.Number = this.Number;
            T.FormID = this.FormID;
            return T;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
    }
}
