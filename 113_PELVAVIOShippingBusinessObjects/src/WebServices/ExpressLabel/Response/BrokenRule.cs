/*
 * Represents a rule that the service reports as broken, read from XML with the key as an attribute
 * and the error code and description as child elements. Each setter raises a property-change
 * notification through the base model.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;


namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response {
    [System.Serializable]
    public class BrokenRule : BaseModel {
        
        private string _Key;

        private string _ErrorCode;

        private string _ErrorDescription;

        public BrokenRule() {
        }
        
        [System.Xml.Serialization.XmlAttribute("key")]
        public string Key {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._Key;
            }
            set {
                this._Key = value;
                this.OnPropertyChanged("Key");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("errorCode")]
        public string ErrorCode {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._ErrorCode;
            }
            set {
                this._ErrorCode = value;
                this.OnPropertyChanged("ErrorCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("errorDescription")]
        public string ErrorDescription {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._ErrorDescription;
            }
            set {
                this._ErrorDescription = value;
                this.OnPropertyChanged("ErrorDescription");
            }
        }

        /// <summary>
        /// Joins code and description with a hyphen, so ErrorCode "E1" with ErrorDescription "Bad
        /// weight" gives "E1-Bad weight". A null part formats as empty, so a missing code gives
        /// "-Bad weight".
        /// </summary>
        public override string ToString() {
            return string.Format("{0}-{1}", this.ErrorCode, this.ErrorDescription);
        }
    }
}
