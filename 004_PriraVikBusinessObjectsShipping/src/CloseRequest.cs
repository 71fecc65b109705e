/*
 * Carries the settings of a close request: which carriers to close, whether all meters are closed,
 * and the account numbers used, each tagged with an FSMSTaggedFieldID. A new request defaults to
 * all carriers, all meters and no account numbers. CloneObject copies the three values into a
 * fresh instance, and Clone exposes that copy through ICloneable.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class CloseRequest : ICloneable
    {

        #region Declarations

        private bool _CloseAllMetersFlag;
        private CloseCarriers _Carrier;
        private string _AccountNumbers;

        #endregion

        #region Properties

        [FSMSTaggedFieldID("10", 0)]
        [Description("Account Number Used For Closing")]
        public string AccountNumbers
        {
            get { return _AccountNumbers; }
            set { _AccountNumbers = value; }
        }

        [FSMSTaggedFieldID("2413", 0)]
        [Description("Carriers All Meters Flag")]
        public bool CloseAllMetersFlag
        {
            get { return _CloseAllMetersFlag; }
            set { _CloseAllMetersFlag = value; }
        }

        [FSMSTaggedFieldID("3025", 0)]
        [Description("Carriers To Close")]
        public CloseCarriers Carrier
        {
            get { return _Carrier; }
            set { _Carrier = value; }
        }

        #endregion

        #region Constructors

        public CloseRequest()
        {
            // With these defaults, a request left untouched asks to close every meter across all
            // carriers.
            CloseAllMetersFlag = true;
            AccountNumbers = "";
            Carrier = CloseCarriers.All;
        }

        #endregion

        #region Methods

        public CloseRequest CloneObject()
        {
            // The constructor's defaults are overwritten at once by the three copies below, so the
            // clone matches the source field for field.
            CloseRequest close = new CloseRequest();
            close.CloseAllMetersFlag = this.CloseAllMetersFlag;
            close.AccountNumbers = this.AccountNumbers;
            close.Carrier = this.Carrier;

            return close;
        }

        /// <summary>
        /// This is the ICloneable entry point, and it returns the same copy as CloneObject, typed
        /// as object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        #endregion

    }
}
