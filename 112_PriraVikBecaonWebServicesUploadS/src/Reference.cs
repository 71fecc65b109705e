namespace PriraVik.Becaon.WebServices.UploadScan {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class PossessionEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string shipmentweightuomField;
        
        private string possessionlocationcodeField;
        
        private string destlocationcodeField;
        
        private string recipientaddressdescField;
        
        private string ursacodeField;
        
        private string shipperreferencenotesField;
        
        private string recipientcountrycodeField;
        
        private string recipientpostalcodeField;
        
        private string weightuomField;
        
        private string shipmentweightField;
        
        private string pickupstoptypeField;
        
        private string acceptancedatetimeField;
        
        private string packagingtypeField;
        
        private string shipmentpkgcountField;
        
        private string paymentmethodcodeField;
        
        private string paymentpayorcodeField;
        
        private string dryiceweightuomField;
        
        private string baseservicecdField;
        
        private string dryiceshipmentweightField;
        
        private PossessionEnhancementSpecialhandlingcodearray specialhandlingcodearrayField;
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentweightuom {
            get {
                return this.shipmentweightuomField;
            }
            set {
                this.shipmentweightuomField = value;
                this.RaisePropertyChanged("shipmentweightuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("possession-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string possessionlocationcode {
            get {
                return this.possessionlocationcodeField;
            }
            set {
                this.possessionlocationcodeField = value;
                this.RaisePropertyChanged("possessionlocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dest-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destlocationcode {
            get {
                return this.destlocationcodeField;
            }
            set {
                this.destlocationcodeField = value;
                this.RaisePropertyChanged("destlocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddressdesc {
            get {
                return this.recipientaddressdescField;
            }
            set {
                this.recipientaddressdescField = value;
                this.RaisePropertyChanged("recipientaddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ursa-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ursacode {
            get {
                return this.ursacodeField;
            }
            set {
                this.ursacodeField = value;
                this.RaisePropertyChanged("ursacode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-reference-notes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperreferencenotes {
            get {
                return this.shipperreferencenotesField;
            }
            set {
                this.shipperreferencenotesField = value;
                this.RaisePropertyChanged("shipperreferencenotes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientcountrycode {
            get {
                return this.recipientcountrycodeField;
            }
            set {
                this.recipientcountrycodeField = value;
                this.RaisePropertyChanged("recipientcountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientpostalcode {
            get {
                return this.recipientpostalcodeField;
            }
            set {
                this.recipientpostalcodeField = value;
                this.RaisePropertyChanged("recipientpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weightuom {
            get {
                return this.weightuomField;
            }
            set {
                this.weightuomField = value;
                this.RaisePropertyChanged("weightuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentweight {
            get {
                return this.shipmentweightField;
            }
            set {
                this.shipmentweightField = value;
                this.RaisePropertyChanged("shipmentweight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pickup-stop-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickupstoptype {
            get {
                return this.pickupstoptypeField;
            }
            set {
                this.pickupstoptypeField = value;
                this.RaisePropertyChanged("pickupstoptype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("acceptance-date-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string acceptancedatetime {
            get {
                return this.acceptancedatetimeField;
            }
            set {
                this.acceptancedatetimeField = value;
                this.RaisePropertyChanged("acceptancedatetime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagingtype {
            get {
                return this.packagingtypeField;
            }
            set {
                this.packagingtypeField = value;
                this.RaisePropertyChanged("packagingtype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-pkg-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentpkgcount {
            get {
                return this.shipmentpkgcountField;
            }
            set {
                this.shipmentpkgcountField = value;
                this.RaisePropertyChanged("shipmentpkgcount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("payment-method-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentmethodcode {
            get {
                return this.paymentmethodcodeField;
            }
            set {
                this.paymentmethodcodeField = value;
                this.RaisePropertyChanged("paymentmethodcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("payment-payor-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentpayorcode {
            get {
                return this.paymentpayorcodeField;
            }
            set {
                this.paymentpayorcodeField = value;
                this.RaisePropertyChanged("paymentpayorcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryiceweightuom {
            get {
                return this.dryiceweightuomField;
            }
            set {
                this.dryiceweightuomField = value;
                this.RaisePropertyChanged("dryiceweightuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baseservicecd {
            get {
                return this.baseservicecdField;
            }
            set {
                this.baseservicecdField = value;
                this.RaisePropertyChanged("baseservicecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryiceshipmentweight {
            get {
                return this.dryiceshipmentweightField;
            }
            set {
                this.dryiceshipmentweightField = value;
                this.RaisePropertyChanged("dryiceshipmentweight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PossessionEnhancementSpecialhandlingcodearray specialhandlingcodearray {
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class PossessionEnhancementSpecialhandlingcodearray : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        [System.Xml.Serialization.XmlElementAttribute("Special-handling-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Specialhandlingcd {
            get {
                return this.specialhandlingcdField;
            }
            set {
                this.specialhandlingcdField = value;
                this.RaisePropertyChanged("Specialhandlingcd");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Tracking-information-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Trackinginformationgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string trackexceptioncodeField;
        
        private string tracklocationcodeField;
        
        private string tracktypeField;
        
        private string eventcreationtimestampField;
        
        private string haladdressField;
        
        private string currentloccitynameField;
        
        private string trackstatecodeField;
        
        private string trackcountrycodeField;
        
        private TrackinginformationgrpRejectqueueerrorcodemd rejectqueueerrorcodemdField;
        
        [System.Xml.Serialization.XmlElementAttribute("track-exception-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackexceptioncode {
            get {
                return this.trackexceptioncodeField;
            }
            set {
                this.trackexceptioncodeField = value;
                this.RaisePropertyChanged("trackexceptioncode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklocationcode {
            get {
                return this.tracklocationcodeField;
            }
            set {
                this.tracklocationcodeField = value;
                this.RaisePropertyChanged("tracklocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracktype {
            get {
                return this.tracktypeField;
            }
            set {
                this.tracktypeField = value;
                this.RaisePropertyChanged("tracktype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("event-creation-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventcreationtimestamp {
            get {
                return this.eventcreationtimestampField;
            }
            set {
                this.eventcreationtimestampField = value;
                this.RaisePropertyChanged("eventcreationtimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("hal-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string haladdress {
            get {
                return this.haladdressField;
            }
            set {
                this.haladdressField = value;
                this.RaisePropertyChanged("haladdress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("current-loc-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentloccityname {
            get {
                return this.currentloccitynameField;
            }
            set {
                this.currentloccitynameField = value;
                this.RaisePropertyChanged("currentloccityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackstatecode {
            get {
                return this.trackstatecodeField;
            }
            set {
                this.trackstatecodeField = value;
                this.RaisePropertyChanged("trackstatecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackcountrycode {
            get {
                return this.trackcountrycodeField;
            }
            set {
                this.trackcountrycodeField = value;
                this.RaisePropertyChanged("trackcountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("reject-queue-error-code-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrackinginformationgrpRejectqueueerrorcodemd rejectqueueerrorcodemd {
            get {
                return this.rejectqueueerrorcodemdField;
            }
            set {
                this.rejectqueueerrorcodemdField = value;
                this.RaisePropertyChanged("rejectqueueerrorcodemd");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class TrackinginformationgrpRejectqueueerrorcodemd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Rejectqueueerrorcodesgrp[] rejectqueueerrorcodesgrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Reject-queue-error-codes-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Rejectqueueerrorcodesgrp[] Rejectqueueerrorcodesgrp {
            get {
                return this.rejectqueueerrorcodesgrpField;
            }
            set {
                this.rejectqueueerrorcodesgrpField = value;
                this.RaisePropertyChanged("Rejectqueueerrorcodesgrp");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Reject-queue-error-codes-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Rejectqueueerrorcodesgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string rejectqueueerrorcodeField;
        
        [System.Xml.Serialization.XmlElementAttribute("reject-queue-error-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rejectqueueerrorcode {
            get {
                return this.rejectqueueerrorcodeField;
            }
            set {
                this.rejectqueueerrorcodeField = value;
                this.RaisePropertyChanged("rejectqueueerrorcode");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class TrackingSummaryEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TrackingSummaryEnhancementTrackinginformationgroup trackinginformationgroupField;
        
        private string enhancementdeletionflagField;
        
        [System.Xml.Serialization.XmlElementAttribute("tracking-information-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrackingSummaryEnhancementTrackinginformationgroup trackinginformationgroup {
            get {
                return this.trackinginformationgroupField;
            }
            set {
                this.trackinginformationgroupField = value;
                this.RaisePropertyChanged("trackinginformationgroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("enhancement-deletion-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string enhancementdeletionflag {
            get {
                return this.enhancementdeletionflagField;
            }
            set {
                this.enhancementdeletionflagField = value;
                this.RaisePropertyChanged("enhancementdeletionflag");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class TrackingSummaryEnhancementTrackinginformationgroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Trackinginformationgrp[] trackinginformationgrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Tracking-information-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Trackinginformationgrp[] Trackinginformationgrp {
            get {
                return this.trackinginformationgrpField;
            }
            set {
                this.trackinginformationgrpField = value;
                this.RaisePropertyChanged("Trackinginformationgrp");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Shipment-info-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Shipmentinfogrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string weightuomField;
        
        private string shipmentweightField;
        
        private string commodityField;
        
        private string docnondocflagField;
        
        private string brokerpostalcodeField;
        
        private string brokercitynameField;
        
        private string brokercountrycodeField;
        
        private string customscurrencycodeField;
        
        private string customsvalueField;
        
        private ShipmentinfogrpSpecialhandlingcodearray specialhandlingcodearrayField;
        
        [System.Xml.Serialization.XmlElementAttribute("weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weightuom {
            get {
                return this.weightuomField;
            }
            set {
                this.weightuomField = value;
                this.RaisePropertyChanged("weightuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentweight {
            get {
                return this.shipmentweightField;
            }
            set {
                this.shipmentweightField = value;
                this.RaisePropertyChanged("shipmentweight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commodity {
            get {
                return this.commodityField;
            }
            set {
                this.commodityField = value;
                this.RaisePropertyChanged("commodity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("doc-nondoc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string docnondocflag {
            get {
                return this.docnondocflagField;
            }
            set {
                this.docnondocflagField = value;
                this.RaisePropertyChanged("docnondocflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokerpostalcode {
            get {
                return this.brokerpostalcodeField;
            }
            set {
                this.brokerpostalcodeField = value;
                this.RaisePropertyChanged("brokerpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokercityname {
            get {
                return this.brokercitynameField;
            }
            set {
                this.brokercitynameField = value;
                this.RaisePropertyChanged("brokercityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokercountrycode {
            get {
                return this.brokercountrycodeField;
            }
            set {
                this.brokercountrycodeField = value;
                this.RaisePropertyChanged("brokercountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("customs-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customscurrencycode {
            get {
                return this.customscurrencycodeField;
            }
            set {
                this.customscurrencycodeField = value;
                this.RaisePropertyChanged("customscurrencycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("customs-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customsvalue {
            get {
                return this.customsvalueField;
            }
            set {
                this.customsvalueField = value;
                this.RaisePropertyChanged("customsvalue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ShipmentinfogrpSpecialhandlingcodearray specialhandlingcodearray {
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class ShipmentinfogrpSpecialhandlingcodearray : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        [System.Xml.Serialization.XmlElementAttribute("Special-handling-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Specialhandlingcd {
            get {
                return this.specialhandlingcdField;
            }
            set {
                this.specialhandlingcdField = value;
                this.RaisePropertyChanged("Specialhandlingcd");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Alternate-destination-locations-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Alternatedestinationlocationsgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string destlocationcodeField;
        
        [System.Xml.Serialization.XmlElementAttribute("dest-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destlocationcode {
            get {
                return this.destlocationcodeField;
            }
            set {
                this.destlocationcodeField = value;
                this.RaisePropertyChanged("destlocationcode");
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
