/*
 * Root document of a rate request, serialized as priceRequest with LOGIN credentials, appId,
 * appVersion and a list of priceCheck elements. Each property setter stores the value and calls
 * OnPropertyChanged with its name.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Request
{
    /// <summary>
    /// To contain all data objects to be sent for a price check request including login information
    /// and the actual price check
    /// </summary>
    [Serializable]
    [XmlRoot("priceRequest")]
    public class PriceRequest : BaseModel
    {
        #region Declarations

        private Login _Login;
        private string _AppID;
        private string _AppVersion;
        private List<PriceCheck> _PriceChecks;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Nothing is initialized: Login and PriceChecks start null, and a null PriceChecks list
        /// writes no priceCheck elements, so callers must assign a list before adding checks.
        /// </summary>
        public PriceRequest() { }
        
        #endregion

        #region Properties

        [XmlElement("LOGIN")]
        public Login Login
        {
            get
            {
                return this._Login;
            }
            set
            {
                this._Login = value;
                OnPropertyChanged("Login");
            }
        }

        [XmlElement("appId")]
        public string AppID
        {
            get
            {
                return this._AppID;
            }
            set
            {
                this._AppID = value;
                OnPropertyChanged("AppID");
            }
        }

        [XmlElement("appVersion")]
        public string AppVersion
        {
            get
            {
                return this._AppVersion;
            }
            set
            {
                this._AppVersion = value;
                OnPropertyChanged("AppVersion");
            }
        }

        /// <summary>
        /// Each list item becomes a sibling priceCheck element under the root, so a request with
        /// three checks serializes three priceCheck elements in list order.
        /// </summary>
        [XmlElement("priceCheck")]
        public List<PriceCheck> PriceChecks
        {
            get
            {
                return this._PriceChecks;
            }
            set
            {
                this._PriceChecks = value;
                OnPropertyChanged("PriceChecks");
            }
        }
    
        #endregion
    }
}
