namespace PriraVik.Becaon.WebServices.UploadScan {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Shipment-delivery-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Shipmentdeliverygrp : System.ComponentModel.INotifyPropertyChanged {
        
        private string pofcauseField;
        
        private string shipmentpkgcountField;
        
        private string deliveryspanminuteqtyField;
        
        private string maxdeliveryspanminuteqtyField;
        
        private string pieceeligcodeField;
        
        private string piecefailureflagField;
        
        private string piecespanminuteqtyField;
        
        private string shipmenteligflagField;
        
        private string shipmentfailureflagField;
        
        private string totalspanminuteqtyField;
        
        private string associationtypecodeField;
        
        [System.Xml.Serialization.XmlElementAttribute("pof-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofcause {
            get {
                return this.pofcauseField;
            }
            set {
                this.pofcauseField = value;
                this.RaisePropertyChanged("pofcause");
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
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryspanminuteqty {
            get {
                return this.deliveryspanminuteqtyField;
            }
            set {
                this.deliveryspanminuteqtyField = value;
                this.RaisePropertyChanged("deliveryspanminuteqty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("max-delivery-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string maxdeliveryspanminuteqty {
            get {
                return this.maxdeliveryspanminuteqtyField;
            }
            set {
                this.maxdeliveryspanminuteqtyField = value;
                this.RaisePropertyChanged("maxdeliveryspanminuteqty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("piece-elig-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pieceeligcode {
            get {
                return this.pieceeligcodeField;
            }
            set {
                this.pieceeligcodeField = value;
                this.RaisePropertyChanged("pieceeligcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("piece-failure-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string piecefailureflag {
            get {
                return this.piecefailureflagField;
            }
            set {
                this.piecefailureflagField = value;
                this.RaisePropertyChanged("piecefailureflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("piece-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string piecespanminuteqty {
            get {
                return this.piecespanminuteqtyField;
            }
            set {
                this.piecespanminuteqtyField = value;
                this.RaisePropertyChanged("piecespanminuteqty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-elig-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmenteligflag {
            get {
                return this.shipmenteligflagField;
            }
            set {
                this.shipmenteligflagField = value;
                this.RaisePropertyChanged("shipmenteligflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-failure-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentfailureflag {
            get {
                return this.shipmentfailureflagField;
            }
            set {
                this.shipmentfailureflagField = value;
                this.RaisePropertyChanged("shipmentfailureflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("total-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string totalspanminuteqty {
            get {
                return this.totalspanminuteqtyField;
            }
            set {
                this.totalspanminuteqtyField = value;
                this.RaisePropertyChanged("totalspanminuteqty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("association-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string associationtypecode {
            get {
                return this.associationtypecodeField;
            }
            set {
                this.associationtypecodeField = value;
                this.RaisePropertyChanged("associationtypecode");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="LPAR-eSQI-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class LPAReSQIgrp : System.ComponentModel.INotifyPropertyChanged {
        
        private string damageobservedtrackdateField;
        
        private string damageobservedtracktimeField;
        
        private string lastknowntracklocationdateField;
        
        private string lastknownsortlocationdateField;
        
        private string lastknownsortlocationtimeField;
        
        private string lastknowntracklocationtimeField;
        
        [System.Xml.Serialization.XmlElementAttribute("damage-observed-track-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damageobservedtrackdate {
            get {
                return this.damageobservedtrackdateField;
            }
            set {
                this.damageobservedtrackdateField = value;
                this.RaisePropertyChanged("damageobservedtrackdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("damage-observed-track-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damageobservedtracktime {
            get {
                return this.damageobservedtracktimeField;
            }
            set {
                this.damageobservedtracktimeField = value;
                this.RaisePropertyChanged("damageobservedtracktime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("last-known-track-location-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastknowntracklocationdate {
            get {
                return this.lastknowntracklocationdateField;
            }
            set {
                this.lastknowntracklocationdateField = value;
                this.RaisePropertyChanged("lastknowntracklocationdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("last-known-sort-location-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastknownsortlocationdate {
            get {
                return this.lastknownsortlocationdateField;
            }
            set {
                this.lastknownsortlocationdateField = value;
                this.RaisePropertyChanged("lastknownsortlocationdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("last-known-sort-location-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastknownsortlocationtime {
            get {
                return this.lastknownsortlocationtimeField;
            }
            set {
                this.lastknownsortlocationtimeField = value;
                this.RaisePropertyChanged("lastknownsortlocationtime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("last-known-track-location-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastknowntracklocationtime {
            get {
                return this.lastknowntracklocationtimeField;
            }
            set {
                this.lastknowntracklocationtimeField = value;
                this.RaisePropertyChanged("lastknowntracklocationtime");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Commit-trace-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Committracegrp : System.ComponentModel.INotifyPropertyChanged {
        
        private CommittracegrpCommitadjustmentgroup commitadjustmentgroupField;
        
        [System.Xml.Serialization.XmlElementAttribute("commit-adjustment-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CommittracegrpCommitadjustmentgroup commitadjustmentgroup {
            get {
                return this.commitadjustmentgroupField;
            }
            set {
                this.commitadjustmentgroupField = value;
                this.RaisePropertyChanged("commitadjustmentgroup");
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
    public partial class CommittracegrpCommitadjustmentgroup : System.ComponentModel.INotifyPropertyChanged {
        
        private Commitadjustmentgrp[] commitadjustmentgrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Commit-adjustment-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Commitadjustmentgrp[] Commitadjustmentgrp {
            get {
                return this.commitadjustmentgrpField;
            }
            set {
                this.commitadjustmentgrpField = value;
                this.RaisePropertyChanged("Commitadjustmentgrp");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Commit-adjustment-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Commitadjustmentgrp : System.ComponentModel.INotifyPropertyChanged {
        
        private string employeenumberField;
        
        private string trackdateField;

        private string trackexceptioncodeField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string tracktypeField;
        
        private string prevcommitmentField;
        
        private string eventcreationtimestampField;
        
        private string prevsvccommitdateField;
        
        private string prevsvccommittimeField;
        
        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate {
            get {
                return this.trackdateField;
            }
            set {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime {
            get {
                return this.trackscantimeField;
            }
            set {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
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
        
        [System.Xml.Serialization.XmlElementAttribute("prev-commitment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcommitment {
            get {
                return this.prevcommitmentField;
            }
            set {
                this.prevcommitmentField = value;
                this.RaisePropertyChanged("prevcommitment");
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
        
        [System.Xml.Serialization.XmlElementAttribute("prev-svc-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevsvccommitdate {
            get {
                return this.prevsvccommitdateField;
            }
            set {
                this.prevsvccommitdateField = value;
                this.RaisePropertyChanged("prevsvccommitdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-svc-commit-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevsvccommittime {
            get {
                return this.prevsvccommittimeField;
            }
            set {
                this.prevsvccommittimeField = value;
                this.RaisePropertyChanged("prevsvccommittime");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="LPAR-Manifest-Grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class LPARManifestGrp : System.ComponentModel.INotifyPropertyChanged {
        
        private string manifestdateField;
        
        private string destlocationcodeField;
        
        private string employeenumberField;
        
        private string tracklocationcodeField;
        
        private string tracktypeField;
        
        private string servicetypeField;
        
        private string manifesttimeField;
        
        private string numberofpackagesField;
        
        private string originlocationcodeField;
        
        private string shipdateField;
        
        private string conveyanceroutenumberField;
        
        private string commodityField;
        
        private string customscurrencycodeField;
        
        private string customsvalueField;
        
        private string packagingtypeField;
        
        private string eventcreationtimestampField;
        
        private string baseservicecdField;
        
        private string keyeridField;
        
        [System.Xml.Serialization.XmlElementAttribute("manifest-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string manifestdate {
            get {
                return this.manifestdateField;
            }
            set {
                this.manifestdateField = value;
                this.RaisePropertyChanged("manifestdate");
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
        
        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
                this.RaisePropertyChanged("servicetype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("manifest-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string manifesttime {
            get {
                return this.manifesttimeField;
            }
            set {
                this.manifesttimeField = value;
                this.RaisePropertyChanged("manifesttime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("number-of-packages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string numberofpackages {
            get {
                return this.numberofpackagesField;
            }
            set {
                this.numberofpackagesField = value;
                this.RaisePropertyChanged("numberofpackages");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("origin-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originlocationcode {
            get {
                return this.originlocationcodeField;
            }
            set {
                this.originlocationcodeField = value;
                this.RaisePropertyChanged("originlocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipdate {
            get {
                return this.shipdateField;
            }
            set {
                this.shipdateField = value;
                this.RaisePropertyChanged("shipdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("conveyance-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conveyanceroutenumber {
            get {
                return this.conveyanceroutenumberField;
            }
            set {
                this.conveyanceroutenumberField = value;
                this.RaisePropertyChanged("conveyanceroutenumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("keyer-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keyerid {
            get {
                return this.keyeridField;
            }
            set {
                this.keyeridField = value;
                this.RaisePropertyChanged("keyerid");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Label-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Labelscangrp : System.ComponentModel.INotifyPropertyChanged {
        
        private string employeenumberField;
        
        private string trackdateField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string consolidationflagField;
        
        private string reasoncodeField;
        
        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate {
            get {
                return this.trackdateField;
            }
            set {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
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
        
        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime {
            get {
                return this.trackscantimeField;
            }
            set {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            get {
                return this.consolidationflagField;
            }
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("reason-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reasoncode {
            get {
                return this.reasoncodeField;
            }
            set {
                this.reasoncodeField = value;
                this.RaisePropertyChanged("reasoncode");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Dangd-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Dangdgrp : System.ComponentModel.INotifyPropertyChanged {
        
        private string tracktypeField;
        
        private string dangergoodsclassField;
        
        private string dangergoodsunnumberField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsclass {
            get {
                return this.dangergoodsclassField;
            }
            set {
                this.dangergoodsclassField = value;
                this.RaisePropertyChanged("dangergoodsclass");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-un-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsunnumber {
            get {
                return this.dangergoodsunnumberField;
            }
            set {
                this.dangergoodsunnumberField = value;
                this.RaisePropertyChanged("dangergoodsunnumber");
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
