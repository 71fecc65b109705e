/*
 * Extends the response's Depot type with the day of week and the date on which an action applies,
 * read from the actionDayOfWeek and actionDate XML elements.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;


namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response {
    [System.Serializable]
    public class ActionDepot : Depot {
        
        private string _ActionDayOfWeek;

        private string _ActionDate;


        public ActionDepot() {
        }
        
        [System.Xml.Serialization.XmlElementAttribute("actionDayOfWeek")]
        public string ActionDayOfWeek {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._ActionDayOfWeek;
            }
            // Both values stay as the raw strings from the XML, with no date parsing, and each
            // setter raises OnPropertyChanged under the property's name.
            set {
                this._ActionDayOfWeek = value;
                this.OnPropertyChanged("ActionDayOfWeek");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("actionDate")]
        public string ActionDate {
            [System.Diagnostics.DebuggerStepThroughAttribute()]
            get {
                return this._ActionDate;
            }
            set {
                this._ActionDate = value;
                this.OnPropertyChanged("ActionDate");
            }
        }
    }
}
