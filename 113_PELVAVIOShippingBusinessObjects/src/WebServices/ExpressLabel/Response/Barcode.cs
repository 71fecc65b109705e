/*
 * Represents a barcode in the label response: the symbology comes from the element's symbology
 * attribute and the encoded value from the element's text content.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;


namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response {
    [System.Serializable]
    public class Barcode : BaseModel {
        
        private string _Symbology;

        private string _Value;

        public Barcode() {
        }
        
        [System.Xml.Serialization.XmlAttribute("symbology")]
        public string Symbology {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._Symbology;
            }
            set {
                this._Symbology = value;
                this.OnPropertyChanged("Symbology");
            }
        }
        
        /// <summary>
        /// XmlText maps the element's inner text here rather than a child element, and the setter
        /// notifies the change through the base model.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._Value;
            }
            set {
                this._Value = value;
                this.OnPropertyChanged("Value");
            }
        }
    }
}
