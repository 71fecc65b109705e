namespace PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2114.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/registration/v7")]
    public partial class UploadLocationDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private UploadType uploadTypeField;
        
        private bool uploadTypeFieldSpecified;
        
        private string domainField;
        
        private string filepathField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UploadType UploadType {
            get {
                return this.uploadTypeField;
            }
            set {
                this.uploadTypeField = value;
                this.RaisePropertyChanged("UploadType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UploadTypeSpecified {
            get {
                return this.uploadTypeFieldSpecified;
            }
            set {
                this.uploadTypeFieldSpecified = value;
                this.RaisePropertyChanged("UploadTypeSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
                this.RaisePropertyChanged("Domain");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Filepath {
            get {
                return this.filepathField;
            }
            set {
                this.filepathField = value;
                this.RaisePropertyChanged("Filepath");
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
