namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class PendingShipmentAccessDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string emailLabelUrlField;
        
        private string userIdField;
        
        private string passwordField;
        
        private System.DateTime expirationTimestampField;
        
        private bool expirationTimestampFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string EmailLabelUrl {
            get {
                return this.emailLabelUrlField;
            }
            set {
                this.emailLabelUrlField = value;
                this.RaisePropertyChanged("EmailLabelUrl");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
                this.RaisePropertyChanged("UserId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
                this.RaisePropertyChanged("Password");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime ExpirationTimestamp {
            get {
                return this.expirationTimestampField;
            }
            set {
                this.expirationTimestampField = value;
                this.RaisePropertyChanged("ExpirationTimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationTimestampSpecified {
            get {
                return this.expirationTimestampFieldSpecified;
            }
            set {
                this.expirationTimestampFieldSpecified = value;
                this.RaisePropertyChanged("ExpirationTimestampSpecified");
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
