namespace PriraVik.Desktop.Client.WebServicesShipping {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ship/v13")]
    public partial class ShipmentOperationalDetail : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ursaPrefixCodeField;
        
        private string ursaSuffixCodeField;
        
        private string originLocationIdField;
        
        private int originLocationNumberField;
        
        private bool originLocationNumberFieldSpecified;
        
        private string originServiceAreaField;
        
        private string destinationLocationIdField;
        
        private int destinationLocationNumberField;
        
        private bool destinationLocationNumberFieldSpecified;
        
        private string destinationServiceAreaField;
        
        private string destinationLocationStateOrProvinceCodeField;
        
        private System.DateTime deliveryDateField;
        
        private bool deliveryDateFieldSpecified;
        
        private DayOfWeekType deliveryDayField;
        
        private bool deliveryDayFieldSpecified;
        
        private System.DateTime publishedDeliveryTimeField;
        
        private bool publishedDeliveryTimeFieldSpecified;
        
        private System.DateTime commitDateField;
        
        private bool commitDateFieldSpecified;
        
        private DayOfWeekType commitDayField;
        
        private bool commitDayFieldSpecified;
        
        private TransitTimeType transitTimeField;
        
        private bool transitTimeFieldSpecified;
        
        private TransitTimeType maximumTransitTimeField;
        
        private bool maximumTransitTimeFieldSpecified;
        
        private TransitTimeType customTransitTimeField;
        
        private bool customTransitTimeFieldSpecified;
        
        private bool ineligibleForMoneyBackGuaranteeField;
        
        private bool ineligibleForMoneyBackGuaranteeFieldSpecified;
        
        private GroundDeliveryEligibilityType[] deliveryEligibilitiesField;
        
        private string astraPlannedServiceLevelField;
        
        private string astraDescriptionField;
        
        private string postalCodeField;
        
        private string stateOrProvinceCodeField;
        
        private string countryCodeField;
        
        private string airportIdField;
        
        private string serviceCodeField;
        
        private string scacField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string UrsaPrefixCode {
            get {
                return this.ursaPrefixCodeField;
            }
            set {
                this.ursaPrefixCodeField = value;
                this.RaisePropertyChanged("UrsaPrefixCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UrsaSuffixCode {
            get {
                return this.ursaSuffixCodeField;
            }
            set {
                this.ursaSuffixCodeField = value;
                this.RaisePropertyChanged("UrsaSuffixCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string OriginLocationId {
            get {
                return this.originLocationIdField;
            }
            set {
                this.originLocationIdField = value;
                this.RaisePropertyChanged("OriginLocationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int OriginLocationNumber {
            get {
                return this.originLocationNumberField;
            }
            set {
                this.originLocationNumberField = value;
                this.RaisePropertyChanged("OriginLocationNumber");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OriginLocationNumberSpecified {
            get {
                return this.originLocationNumberFieldSpecified;
            }
            set {
                this.originLocationNumberFieldSpecified = value;
                this.RaisePropertyChanged("OriginLocationNumberSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string OriginServiceArea {
            get {
                return this.originServiceAreaField;
            }
            set {
                this.originServiceAreaField = value;
                this.RaisePropertyChanged("OriginServiceArea");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string DestinationLocationId {
            get {
                return this.destinationLocationIdField;
            }
            set {
                this.destinationLocationIdField = value;
                this.RaisePropertyChanged("DestinationLocationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int DestinationLocationNumber {
            get {
                return this.destinationLocationNumberField;
            }
            set {
                this.destinationLocationNumberField = value;
                this.RaisePropertyChanged("DestinationLocationNumber");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DestinationLocationNumberSpecified {
            get {
                return this.destinationLocationNumberFieldSpecified;
            }
            set {
                this.destinationLocationNumberFieldSpecified = value;
                this.RaisePropertyChanged("DestinationLocationNumberSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string DestinationServiceArea {
            get {
                return this.destinationServiceAreaField;
            }
            set {
                this.destinationServiceAreaField = value;
                this.RaisePropertyChanged("DestinationServiceArea");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string DestinationLocationStateOrProvinceCode {
            get {
                return this.destinationLocationStateOrProvinceCodeField;
            }
            set {
                this.destinationLocationStateOrProvinceCodeField = value;
                this.RaisePropertyChanged("DestinationLocationStateOrProvinceCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=9)]
        public System.DateTime DeliveryDate {
            get {
                return this.deliveryDateField;
            }
            set {
                this.deliveryDateField = value;
                this.RaisePropertyChanged("DeliveryDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryDateSpecified {
            get {
                return this.deliveryDateFieldSpecified;
            }
            set {
                this.deliveryDateFieldSpecified = value;
                this.RaisePropertyChanged("DeliveryDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public DayOfWeekType DeliveryDay {
            get {
                return this.deliveryDayField;
            }
            set {
                this.deliveryDayField = value;
                this.RaisePropertyChanged("DeliveryDay");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeliveryDaySpecified {
            get {
                return this.deliveryDayFieldSpecified;
            }
            set {
                this.deliveryDayFieldSpecified = value;
                this.RaisePropertyChanged("DeliveryDaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time", Order=11)]
        public System.DateTime PublishedDeliveryTime {
            get {
                return this.publishedDeliveryTimeField;
            }
            set {
                this.publishedDeliveryTimeField = value;
                this.RaisePropertyChanged("PublishedDeliveryTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PublishedDeliveryTimeSpecified {
            get {
                return this.publishedDeliveryTimeFieldSpecified;
            }
            set {
                this.publishedDeliveryTimeFieldSpecified = value;
                this.RaisePropertyChanged("PublishedDeliveryTimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=12)]
        public System.DateTime CommitDate {
            get {
                return this.commitDateField;
            }
            set {
                this.commitDateField = value;
                this.RaisePropertyChanged("CommitDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommitDateSpecified {
            get {
                return this.commitDateFieldSpecified;
            }
            set {
                this.commitDateFieldSpecified = value;
                this.RaisePropertyChanged("CommitDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public DayOfWeekType CommitDay {
            get {
                return this.commitDayField;
            }
            set {
                this.commitDayField = value;
                this.RaisePropertyChanged("CommitDay");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CommitDaySpecified {
            get {
                return this.commitDayFieldSpecified;
            }
            set {
                this.commitDayFieldSpecified = value;
                this.RaisePropertyChanged("CommitDaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public TransitTimeType TransitTime {
            get {
                return this.transitTimeField;
            }
            set {
                this.transitTimeField = value;
                this.RaisePropertyChanged("TransitTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransitTimeSpecified {
            get {
                return this.transitTimeFieldSpecified;
            }
            set {
                this.transitTimeFieldSpecified = value;
                this.RaisePropertyChanged("TransitTimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public TransitTimeType MaximumTransitTime {
            get {
                return this.maximumTransitTimeField;
            }
            set {
                this.maximumTransitTimeField = value;
                this.RaisePropertyChanged("MaximumTransitTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumTransitTimeSpecified {
            get {
                return this.maximumTransitTimeFieldSpecified;
            }
            set {
                this.maximumTransitTimeFieldSpecified = value;
                this.RaisePropertyChanged("MaximumTransitTimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public TransitTimeType CustomTransitTime {
            get {
                return this.customTransitTimeField;
            }
            set {
                this.customTransitTimeField = value;
                this.RaisePropertyChanged("CustomTransitTime");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomTransitTimeSpecified {
            get {
                return this.customTransitTimeFieldSpecified;
            }
            set {
                this.customTransitTimeFieldSpecified = value;
                this.RaisePropertyChanged("CustomTransitTimeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool IneligibleForMoneyBackGuarantee {
            get {
                return this.ineligibleForMoneyBackGuaranteeField;
            }
            set {
                this.ineligibleForMoneyBackGuaranteeField = value;
                this.RaisePropertyChanged("IneligibleForMoneyBackGuarantee");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IneligibleForMoneyBackGuaranteeSpecified {
            get {
                return this.ineligibleForMoneyBackGuaranteeFieldSpecified;
            }
            set {
                this.ineligibleForMoneyBackGuaranteeFieldSpecified = value;
                this.RaisePropertyChanged("IneligibleForMoneyBackGuaranteeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DeliveryEligibilities", Order=18)]
        public GroundDeliveryEligibilityType[] DeliveryEligibilities {
            get {
                return this.deliveryEligibilitiesField;
            }
            set {
                this.deliveryEligibilitiesField = value;
                this.RaisePropertyChanged("DeliveryEligibilities");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string AstraPlannedServiceLevel {
            get {
                return this.astraPlannedServiceLevelField;
            }
            set {
                this.astraPlannedServiceLevelField = value;
                this.RaisePropertyChanged("AstraPlannedServiceLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string AstraDescription {
            get {
                return this.astraDescriptionField;
            }
            set {
                this.astraDescriptionField = value;
                this.RaisePropertyChanged("AstraDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
                this.RaisePropertyChanged("PostalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string StateOrProvinceCode {
            get {
                return this.stateOrProvinceCodeField;
            }
            set {
                this.stateOrProvinceCodeField = value;
                this.RaisePropertyChanged("StateOrProvinceCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string CountryCode {
            get {
                return this.countryCodeField;
            }
            set {
                this.countryCodeField = value;
                this.RaisePropertyChanged("CountryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string AirportId {
            get {
                return this.airportIdField;
            }
            set {
                this.airportIdField = value;
                this.RaisePropertyChanged("AirportId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
                this.RaisePropertyChanged("ServiceCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string Scac {
            get {
                return this.scacField;
            }
            set {
                this.scacField = value;
                this.RaisePropertyChanged("Scac");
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
