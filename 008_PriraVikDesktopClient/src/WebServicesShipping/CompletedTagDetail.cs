namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class CompletedTagDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string confirmationNumberField;
        
        private string accessTimeField;
        
        private System.DateTime cutoffTimeField;
        
        private bool cutoffTimeFieldSpecified;
        
        private string locationField;
        
        private System.DateTime deliveryCommitmentField;
        
        private bool deliveryCommitmentFieldSpecified;
        
        private System.DateTime dispatchDateField;
        
        private bool dispatchDateFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ConfirmationNumber {
            get {
                return this.confirmationNumberField;
            }
            set {
                this.confirmationNumberField = value;
                this.RaisePropertyChanged("ConfirmationNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=1)]
        public string AccessTime {
            get {
                return this.accessTimeField;
            }
            set {
                this.accessTimeField = value;
                this.RaisePropertyChanged("AccessTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=2)]
        public System.DateTime CutoffTime {
            get {
                return this.cutoffTimeField;
            }
            set {
                this.cutoffTimeField = value;
                this.RaisePropertyChanged("CutoffTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CutoffTimeSpecified {
            get {
                return this.cutoffTimeFieldSpecified;
            }
            set {
                this.cutoffTimeFieldSpecified = value;
                this.RaisePropertyChanged("CutoffTimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
                this.RaisePropertyChanged("Location");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime DeliveryCommitment {
            get {
                return this.deliveryCommitmentField;
            }
            set {
                this.deliveryCommitmentField = value;
                this.RaisePropertyChanged("DeliveryCommitment");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryCommitmentSpecified {
            get {
                return this.deliveryCommitmentFieldSpecified;
            }
            set {
                this.deliveryCommitmentFieldSpecified = value;
                this.RaisePropertyChanged("DeliveryCommitmentSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=5)]
        public System.DateTime DispatchDate {
            get {
                return this.dispatchDateField;
            }
            set {
                this.dispatchDateField = value;
                this.RaisePropertyChanged("DispatchDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DispatchDateSpecified {
            get {
                return this.dispatchDateFieldSpecified;
            }
            set {
                this.dispatchDateFieldSpecified = value;
                this.RaisePropertyChanged("DispatchDateSpecified");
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
