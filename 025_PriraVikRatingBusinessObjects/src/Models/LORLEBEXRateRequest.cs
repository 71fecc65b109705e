/*
 * Gathers the inputs for one rate request: sender and recipient addresses, total weight, a length
 * in feet, requested optional services, and client, account, gateway and key strings. All members
 * are plain fields behind simple properties with no change notifications. The constructor sets
 * every member so nothing starts null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Enums;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// Class to store LTL rate request details
    /// </summary>
    [System.Serializable]
    public class LORLEBEXRateRequest : BaseModel
    {
        /// <summary>
        /// Private variables
        /// </summary>
        #region Private Variables

        private Address _Sender;
        private Address _Recipient;
        /// <summary>
        /// The constructor sets this to -1 rather than 0, so a length of zero that has been set
        /// stays distinguishable from the default.
        /// </summary>
        private int _Length;
        private Weights _Weight;
        private string _ClientID;
        private List<LORLEBEXOptionalServiceTypes> _OptionalServices;

        /// <summary>
        /// Account, gateway and key are plain strings with no validation. The account starts empty,
        /// and the other two start at the constructor's fixed defaults.
        /// </summary>
        private string _AccountNumber;
        private string _GateWay;
        private string _APIKey;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// Total Weight
        /// </summary>
        [Description("Total Weight")]
        public Weights Weight
        {
            get { return this._Weight; }
            set { this._Weight = value; }
        }

        /// <summary>
        /// Freight Spot Quote Length of space needed in FT
        /// </summary>
        [Description("Length of space needed in FT")]
        public int Length
        {
            get { return this._Length; }
            set { this._Length = value; }
        }

        /// <summary>
        /// Recipient Address
        /// </summary>
        [Description("Recipient Address")]
        public Address Recipient
        {
            get { return this._Recipient; }
            set { this._Recipient = value; }
        }

        /// <summary>
        /// Sender Address
        /// </summary>
        [Description("Sender Address")]
        public Address Sender
        {
            get { return this._Sender; }
            set { this._Sender = value; }
        }

        public string ClientID
        {
            get { return this._ClientID; }
            set { this._ClientID = value; }
        }

        public List<LORLEBEXOptionalServiceTypes> OptionalServices
        {
            get { return this._OptionalServices; }
            set { this._OptionalServices = value; }
        }

        public string AccountNumber
        {
            get { return this._AccountNumber; }
            set { this._AccountNumber = value; }
        }

        public string GateWay
        {
            get { return this._GateWay; }
            set { this._GateWay = value; }
        }

        public string APIKey
        {
            get { return this._APIKey; }
            set { this._APIKey = value; }
        }
        #endregion Public Properties

        /// <summary>
        /// Default c'tor
        /// </summary>
        public LORLEBEXRateRequest()
        {
            Recipient = new Address();
            Sender = new Address();
            Length = -1;
            // Weight must be assigned before its Units are set, because setting Units through a
            // null Weight would throw. Units start as WeightType.LB.
            Weight = new Weights();
            Weight.Units = WeightType.LB;
            ClientID = string.Empty;
            OptionalServices = new List<LORLEBEXOptionalServiceTypes>();
            AccountNumber = string.Empty;
            // The gateway and API key get fixed default strings. A request that needs other values
            // must overwrite them after construction.
            GateWay = "https://rating-gateway.example/RateService/v2?wsdl";
            APIKey = "YOUR_API_KEY";
        }
    }
}
