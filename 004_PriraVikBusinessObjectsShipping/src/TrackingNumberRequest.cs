/*
 * Holds the inputs for a tracking number request: meter number, account number, request type and
 * SmartPost service type. Each property carries an FSMSTaggedFieldID attribute alongside a
 * Description label. The constructor sets empty strings and default enum values. CloneObject
 * copies all four values into a new instance, which Clone returns as object for ICloneable.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Hold details about a tracking number request.
    /// </summary>
    [Serializable]
    public class TrackingNumberRequest : ICloneable
    {
        #region Variables

        private string _AccountNumber;
        private string _MeterNumber;
        private TrackingNumberRequestType _TrackingRequestType;
        private SmartPostServiceTypes _SmartPostServiceType;

        #endregion

        #region Properties

        /// <summary>
        /// Each property has its own field id: 498, 10, 499 and 2417, all with 0 as the second
        /// argument.
        /// </summary>
        [FSMSTaggedFieldID("498", 0)]
        [System.ComponentModel.Description("Meter Number")]
        public string MeterNumber
        {
            get { return _MeterNumber; }
            set { _MeterNumber = value; }
        }

        [FSMSTaggedFieldID("10", 0)]
        [System.ComponentModel.Description("Account Number")]
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set { _AccountNumber = value; }
        }

        [FSMSTaggedFieldID("499", 0)]
        [System.ComponentModel.Description("Request Type")]
        public TrackingNumberRequestType TrackingRequestType
        {
            get { return _TrackingRequestType; }
            set { _TrackingRequestType = value; }
        }

        [FSMSTaggedFieldID("2417", 0)]
        [System.ComponentModel.Description("SmartPost Service Type")]
        public SmartPostServiceTypes SmartPostServiceType
        {
            get { return _SmartPostServiceType; }
            set { _SmartPostServiceType = value; }
        }

        #endregion

        #region Constructors
        public TrackingNumberRequest()
        {
            this.AccountNumber = "";
            this.SmartPostServiceType = SmartPostServiceTypes.NONE;
            // A new request defaults to Express_Domestic with no SmartPost service, and its
            // strings start empty rather than null.
            this.TrackingRequestType = TrackingNumberRequestType.Express_Domestic;
            this.MeterNumber = "";
        }
        #endregion

        #region CloneObject()
        public TrackingNumberRequest CloneObject()
        {
            // Starts from a default instance and then overwrites every field, so no default is
            // left in the copy. Strings and enums need no deeper copy.
            TrackingNumberRequest clone = new TrackingNumberRequest();
            clone.AccountNumber = this.AccountNumber;
            clone.SmartPostServiceType = this.SmartPostServiceType;
            clone.TrackingRequestType = this.TrackingRequestType;
            clone.MeterNumber = this.MeterNumber;
            return clone;
        }
        #endregion

        #region Clone()

        public object Clone()
        {
            return CloneObject();
        }

        #endregion
    }
}
