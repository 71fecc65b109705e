namespace PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/registration/v7")]
    public partial class ValidateMeterRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private WebAuthenticationDetail webAuthenticationDetailField;
        
        private ClientDetail clientDetailField;
        
        private UserDetail userDetailField;
        
        private TransactionDetail transactionDetailField;
        
        private VersionId versionField;
        
        private bool returnInitiativeControlManifestField;
        
        private bool returnInitiativeControlManifestFieldSpecified;
        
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
        public bool ReturnInitiativeControlManifest {
            get {
                return this.returnInitiativeControlManifestField;
            }
            set {
                this.returnInitiativeControlManifestField = value;
                this.RaisePropertyChanged("ReturnInitiativeControlManifest");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReturnInitiativeControlManifestSpecified {
            get {
                return this.returnInitiativeControlManifestFieldSpecified;
            }
            set {
                this.returnInitiativeControlManifestFieldSpecified = value;
                this.RaisePropertyChanged("ReturnInitiativeControlManifestSpecified");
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
