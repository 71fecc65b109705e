namespace PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/registration/v7")]
    public partial class PackageIdSegmentDeactivationRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private WebAuthenticationDetail webAuthenticationDetailField;
        
        private ClientDetail clientDetailField;
        
        private UserDetail userDetailField;
        
        private TransactionDetail transactionDetailField;
        
        private VersionId versionField;
        
        private System.DateTime dateOfDeActivationField;
        
        private bool dateOfDeActivationFieldSpecified;
        
        private string smartPostReturnAccountNumberField;
        
        private SegmentDetail segmentDetailField;
        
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
        public UserDetail UserDetail {
            get {
                return this.userDetailField;
            }
            set {
                this.userDetailField = value;
                this.RaisePropertyChanged("UserDetail");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime DateOfDeActivation {
            get {
                return this.dateOfDeActivationField;
            }
            set {
                this.dateOfDeActivationField = value;
                this.RaisePropertyChanged("DateOfDeActivation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateOfDeActivationSpecified {
            get {
                return this.dateOfDeActivationFieldSpecified;
            }
            set {
                this.dateOfDeActivationFieldSpecified = value;
                this.RaisePropertyChanged("DateOfDeActivationSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string SmartPostReturnAccountNumber {
            get {
                return this.smartPostReturnAccountNumberField;
            }
            set {
                this.smartPostReturnAccountNumberField = value;
                this.RaisePropertyChanged("SmartPostReturnAccountNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public SegmentDetail SegmentDetail {
            get {
                return this.segmentDetailField;
            }
            set {
                this.segmentDetailField = value;
                this.RaisePropertyChanged("SegmentDetail");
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
