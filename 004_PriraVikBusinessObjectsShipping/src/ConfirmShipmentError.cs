/*
 * Carries one error returned for a Confirm Shipment request: the open ship ID, the tracking number
 * and the error text, all as strings. The constructor sets all three to empty strings, and
 * CloneObject copies them into a new instance. FormattedString turns them into a one-line message,
 * keyed by tracking number when there is one and otherwise by open ship ID.
 */
#region using directives

using System;
using System.ComponentModel;

#endregion // using directives

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Used to hold information included in response when errors occur with
    /// the Confirm Shipment request
    /// </summary>
    [Serializable()]
    public class ConfirmShipmentError:ICloneable
    {
        private string _OpenShipID;
        private string _TrackingNumber;
        private string _Error;
        [Description("Open Ship ID")]
        public string OpenShipID
        {
            get
            {
                return _OpenShipID;
            }
            set
            {
                _OpenShipID = value;
            }
        }
        [Description("Tracking Number")]
        public string TrackingNumber
        {
            get
            {
                return _TrackingNumber;
            }
            set
            {
                _TrackingNumber = value;
            }
        }
        [Description("Error")]
        public string Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }
        }

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public ConfirmShipmentError()
        {
            OpenShipID = "";
            TrackingNumber = "";
            Error = "";
        }

        /// <summary>
        /// Creates a copy of this object
        /// </summary>
        /// <returns>The newly created ConfirmShipmentError object</returns>
        public ConfirmShipmentError CloneObject()
        {
            ConfirmShipmentError R = new ConfirmShipmentError();
            R.OpenShipID = this.OpenShipID;
            R.TrackingNumber = this.TrackingNumber;
            R.Error = this.Error;
            return R;
        }

        /// <summary>
        /// ICloneable form of CloneObject; callers cast the object result back to
        /// ConfirmShipmentError.
        /// </summary>
        public object Clone()
        {
            return (this.CloneObject());
        }
        /// <summary>
        /// Provides a preformatted string description of the error
        /// </summary>
        public string FormattedString
        {
            get
            {
                string strRet = "Error ";
                // Only an empty TrackingNumber selects the open ship ID branch. For example,
                // TrackingNumber "", OpenShipID "42" and Error "Invalid weight" give "Shipment 42:
                // Invalid weight". A null TrackingNumber counts as present and yields ": Invalid
                // weight".
                if (TrackingNumber != "")
                {
                    strRet = TrackingNumber + ": ";
                }
                else
                {
                    strRet = "Shipment " + OpenShipID + ": ";
                }
                strRet += Error;
                return (strRet);
            }
        }
    }
}
