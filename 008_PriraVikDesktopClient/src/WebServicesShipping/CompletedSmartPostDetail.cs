namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class CompletedSmartPostDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CarrierCodeType pickUpCarrierField;
        
        private bool pickUpCarrierFieldSpecified;
        
        private bool machinableField;
        
        private bool machinableFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CarrierCodeType PickUpCarrier {
            get {
                return this.pickUpCarrierField;
            }
            set {
                this.pickUpCarrierField = value;
                this.RaisePropertyChanged("PickUpCarrier");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PickUpCarrierSpecified {
            get {
                return this.pickUpCarrierFieldSpecified;
            }
            set {
                this.pickUpCarrierFieldSpecified = value;
                this.RaisePropertyChanged("PickUpCarrierSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Machinable {
            get {
                return this.machinableField;
            }
            set {
                this.machinableField = value;
                this.RaisePropertyChanged("Machinable");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MachinableSpecified {
            get {
                return this.machinableFieldSpecified;
            }
            set {
                this.machinableFieldSpecified = value;
                this.RaisePropertyChanged("MachinableSpecified");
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
