namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class CompletedShipmentDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool usDomesticField;
        
        private bool usDomesticFieldSpecified;
        
        private CarrierCodeType carrierCodeField;
        
        private bool carrierCodeFieldSpecified;
        
        private TrackingId masterTrackingIdField;
        
        private string serviceTypeDescriptionField;
        
        private string packagingDescriptionField;
        
        private ShipmentOperationalDetail operationalDetailField;
        
        private PendingShipmentAccessDetail accessDetailField;
        
        private CompletedTagDetail tagDetailField;
        
        private CompletedSmartPostDetail smartPostDetailField;
        
        private CompletedHazardousShipmentDetail hazardousShipmentDetailField;
        
        private ShipmentRating shipmentRatingField;
        
        private CompletedHoldAtLocationDetail completedHoldAtLocationDetailField;
        
        private string exportComplianceStatementField;
        
        private CompletedEtdDetail completedEtdDetailField;
        
        private ShippingDocument[] shipmentDocumentsField;
        
        private AssociatedShipmentDetail[] associatedShipmentsField;
        
        private CompletedCodDetail completedCodDetailField;
        
        private CompletedPackageDetail[] completedPackageDetailsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool UsDomestic {
            get {
                return this.usDomesticField;
            }
            set {
                this.usDomesticField = value;
                this.RaisePropertyChanged("UsDomestic");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsDomesticSpecified {
            get {
                return this.usDomesticFieldSpecified;
            }
            set {
                this.usDomesticFieldSpecified = value;
                this.RaisePropertyChanged("UsDomesticSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public CarrierCodeType CarrierCode {
            get {
                return this.carrierCodeField;
            }
            set {
                this.carrierCodeField = value;
                this.RaisePropertyChanged("CarrierCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarrierCodeSpecified {
            get {
                return this.carrierCodeFieldSpecified;
            }
            set {
                this.carrierCodeFieldSpecified = value;
                this.RaisePropertyChanged("CarrierCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public TrackingId MasterTrackingId {
            get {
                return this.masterTrackingIdField;
            }
            set {
                this.masterTrackingIdField = value;
                this.RaisePropertyChanged("MasterTrackingId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ServiceTypeDescription {
            get {
                return this.serviceTypeDescriptionField;
            }
            set {
                this.serviceTypeDescriptionField = value;
                this.RaisePropertyChanged("ServiceTypeDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string PackagingDescription {
            get {
                return this.packagingDescriptionField;
            }
            set {
                this.packagingDescriptionField = value;
                this.RaisePropertyChanged("PackagingDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ShipmentOperationalDetail OperationalDetail {
            get {
                return this.operationalDetailField;
            }
            set {
                this.operationalDetailField = value;
                this.RaisePropertyChanged("OperationalDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public PendingShipmentAccessDetail AccessDetail {
            get {
                return this.accessDetailField;
            }
            set {
                this.accessDetailField = value;
                this.RaisePropertyChanged("AccessDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public CompletedTagDetail TagDetail {
            get {
                return this.tagDetailField;
            }
            set {
                this.tagDetailField = value;
                this.RaisePropertyChanged("TagDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public CompletedSmartPostDetail SmartPostDetail {
            get {
                return this.smartPostDetailField;
            }
            set {
                this.smartPostDetailField = value;
                this.RaisePropertyChanged("SmartPostDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public CompletedHazardousShipmentDetail HazardousShipmentDetail {
            get {
                return this.hazardousShipmentDetailField;
            }
            set {
                this.hazardousShipmentDetailField = value;
                this.RaisePropertyChanged("HazardousShipmentDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ShipmentRating ShipmentRating {
            get {
                return this.shipmentRatingField;
            }
            set {
                this.shipmentRatingField = value;
                this.RaisePropertyChanged("ShipmentRating");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public CompletedHoldAtLocationDetail CompletedHoldAtLocationDetail {
            get {
                return this.completedHoldAtLocationDetailField;
            }
            set {
                this.completedHoldAtLocationDetailField = value;
                this.RaisePropertyChanged("CompletedHoldAtLocationDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string ExportComplianceStatement {
            get {
                return this.exportComplianceStatementField;
            }
            set {
                this.exportComplianceStatementField = value;
                this.RaisePropertyChanged("ExportComplianceStatement");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public CompletedEtdDetail CompletedEtdDetail {
            get {
                return this.completedEtdDetailField;
            }
            set {
                this.completedEtdDetailField = value;
                this.RaisePropertyChanged("CompletedEtdDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ShipmentDocuments", Order=14)]
        public ShippingDocument[] ShipmentDocuments {
            get {
                return this.shipmentDocumentsField;
            }
            set {
                this.shipmentDocumentsField = value;
                this.RaisePropertyChanged("ShipmentDocuments");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AssociatedShipments", Order=15)]
        public AssociatedShipmentDetail[] AssociatedShipments {
            get {
                return this.associatedShipmentsField;
            }
            set {
                this.associatedShipmentsField = value;
                this.RaisePropertyChanged("AssociatedShipments");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public CompletedCodDetail CompletedCodDetail {
            get {
                return this.completedCodDetailField;
            }
            set {
                this.completedCodDetailField = value;
                this.RaisePropertyChanged("CompletedCodDetail");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CompletedPackageDetails", Order=17)]
        public CompletedPackageDetail[] CompletedPackageDetails {
            get {
                return this.completedPackageDetailsField;
            }
            set {
                this.completedPackageDetailsField = value;
                this.RaisePropertyChanged("CompletedPackageDetails");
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
