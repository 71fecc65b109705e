namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class CompletedHazardousShipmentDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CompletedHazardousSummaryDetail hazardousSummaryDetailField;
        
        private ShipmentDryIceDetail dryIceDetailField;
        
        private AdrLicenseDetail adrLicenseField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public CompletedHazardousSummaryDetail HazardousSummaryDetail {
            get {
                return this.hazardousSummaryDetailField;
            }
            set {
                this.hazardousSummaryDetailField = value;
                this.RaisePropertyChanged("HazardousSummaryDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ShipmentDryIceDetail DryIceDetail {
            get {
                return this.dryIceDetailField;
            }
            set {
                this.dryIceDetailField = value;
                this.RaisePropertyChanged("DryIceDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AdrLicenseDetail AdrLicense {
            get {
                return this.adrLicenseField;
            }
            set {
                this.adrLicenseField = value;
                this.RaisePropertyChanged("AdrLicense");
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
