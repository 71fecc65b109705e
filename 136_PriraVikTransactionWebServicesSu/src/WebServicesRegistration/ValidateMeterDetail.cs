namespace PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/registration/v7")]
    public partial class ValidateMeterDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string sysTypeField;
        
        private bool noUploadNoShipField;
        
        private bool noUploadNoShipFieldSpecified;
        
        private string revenueUploadPathField;
        
        private string transborderDropOffLocationIdField;
        
        private GroupReferenceDetail[] groupReferenceDetailsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SysType {
            get {
                return this.sysTypeField;
            }
            set {
                this.sysTypeField = value;
                this.RaisePropertyChanged("SysType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool NoUploadNoShip {
            get {
                return this.noUploadNoShipField;
            }
            set {
                this.noUploadNoShipField = value;
                this.RaisePropertyChanged("NoUploadNoShip");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoUploadNoShipSpecified {
            get {
                return this.noUploadNoShipFieldSpecified;
            }
            set {
                this.noUploadNoShipFieldSpecified = value;
                this.RaisePropertyChanged("NoUploadNoShipSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RevenueUploadPath {
            get {
                return this.revenueUploadPathField;
            }
            set {
                this.revenueUploadPathField = value;
                this.RaisePropertyChanged("RevenueUploadPath");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TransborderDropOffLocationId {
            get {
                return this.transborderDropOffLocationIdField;
            }
            set {
                this.transborderDropOffLocationIdField = value;
                this.RaisePropertyChanged("TransborderDropOffLocationId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GroupReferenceDetails", Order=4)]
        public GroupReferenceDetail[] GroupReferenceDetails {
            get {
                return this.groupReferenceDetailsField;
            }
            set {
                this.groupReferenceDetailsField = value;
                this.RaisePropertyChanged("GroupReferenceDetails");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
