namespace PriraVik.Transaction.WebServices.AddressVerification.WebServicesAddressChecker {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/addressvalidation/v3")]
    public partial class AddressValidationRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private WebAuthenticationDetail webAuthenticationDetailField;
        
        private ClientDetail clientDetailField;
        
        private TransactionDetail transactionDetailField;
        
        private VersionId versionField;
        
        private System.DateTime inEffectAsOfTimestampField;
        
        private bool inEffectAsOfTimestampFieldSpecified;
        
        private AddressToValidate[] addressesToValidateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public WebAuthenticationDetail WebAuthenticationDetail {
            get {
                return this.webAuthenticationDetailField;
            }
            set {
                this.webAuthenticationDetailField = value;
                this.RaisePropertyChanged("WebAuthenticationDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ClientDetail ClientDetail {
            get {
                return this.clientDetailField;
            }
            set {
                this.clientDetailField = value;
                this.RaisePropertyChanged("ClientDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TransactionDetail TransactionDetail {
            get {
                return this.transactionDetailField;
            }
            set {
                this.transactionDetailField = value;
                this.RaisePropertyChanged("TransactionDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VersionId Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
                this.RaisePropertyChanged("Version");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime InEffectAsOfTimestamp {
            get {
                return this.inEffectAsOfTimestampField;
            }
            set {
                this.inEffectAsOfTimestampField = value;
                this.RaisePropertyChanged("InEffectAsOfTimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InEffectAsOfTimestampSpecified {
            get {
                return this.inEffectAsOfTimestampFieldSpecified;
            }
            set {
                this.inEffectAsOfTimestampFieldSpecified = value;
                this.RaisePropertyChanged("InEffectAsOfTimestampSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AddressesToValidate", Order=5)]
        public AddressToValidate[] AddressesToValidate {
            get {
                return this.addressesToValidateField;
            }
            set {
                this.addressesToValidateField = value;
                this.RaisePropertyChanged("AddressesToValidate");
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
