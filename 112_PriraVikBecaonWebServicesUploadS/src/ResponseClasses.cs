namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Timestamps-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Timestampsgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string trackertoshoetimeField;
        
        private string uplinkstarttimeField;
        
        [System.Xml.Serialization.XmlElementAttribute("tracker-to-shoe-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackertoshoetime {
            get {
                return this.trackertoshoetimeField;
            }
            set {
                this.trackertoshoetimeField = value;
                this.RaisePropertyChanged("trackertoshoetime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("uplink-start-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uplinkstarttime {
            get {
                return this.uplinkstarttimeField;
            }
            set {
                this.uplinkstarttimeField = value;
                this.RaisePropertyChanged("uplinkstarttime");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Error-codes-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Errorcodesgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string locationerrorflagField;
        
        private string employeeerrorflagField;
        
        private string employeelocationerrflagField;
        
        private string releasenameerrorflagField;
        
        private string deliveryaddresserrorflagField;
        
        private string edrcodeerrorflagField;
        
        private string orgcodeerrorflagField;
        
        [System.Xml.Serialization.XmlElementAttribute("location-error-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string locationerrorflag {
            get {
                return this.locationerrorflagField;
            }
            set {
                this.locationerrorflagField = value;
                this.RaisePropertyChanged("locationerrorflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("employee-error-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeeerrorflag {
            get {
                return this.employeeerrorflagField;
            }
            set {
                this.employeeerrorflagField = value;
                this.RaisePropertyChanged("employeeerrorflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("employee-location-err-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeelocationerrflag {
            get {
                return this.employeelocationerrflagField;
            }
            set {
                this.employeelocationerrflagField = value;
                this.RaisePropertyChanged("employeelocationerrflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("release-name-error-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string releasenameerrorflag {
            get {
                return this.releasenameerrorflagField;
            }
            set {
                this.releasenameerrorflagField = value;
                this.RaisePropertyChanged("releasenameerrorflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-address-error-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryaddresserrorflag {
            get {
                return this.deliveryaddresserrorflagField;
            }
            set {
                this.deliveryaddresserrorflagField = value;
                this.RaisePropertyChanged("deliveryaddresserrorflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("edr-code-error-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string edrcodeerrorflag {
            get {
                return this.edrcodeerrorflagField;
            }
            set {
                this.edrcodeerrorflagField = value;
                this.RaisePropertyChanged("edrcodeerrorflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("org-code-error-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string orgcodeerrorflag {
            get {
                return this.orgcodeerrorflagField;
            }
            set {
                this.orgcodeerrorflagField = value;
                this.RaisePropertyChanged("orgcodeerrorflag");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Customer-receiving-information-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Customerreceivinginformationgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string skuitmeupcnumberField;
        
        private string receivequantityField;
        
        private string recdescriptionField;
        
        private string partnumberField;
        
        [System.Xml.Serialization.XmlElementAttribute("sku-itme-upc-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string skuitmeupcnumber {
            get {
                return this.skuitmeupcnumberField;
            }
            set {
                this.skuitmeupcnumberField = value;
                this.RaisePropertyChanged("skuitmeupcnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("receive-quantity", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string receivequantity {
            get {
                return this.receivequantityField;
            }
            set {
                this.receivequantityField = value;
                this.RaisePropertyChanged("receivequantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rec-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recdescription {
            get {
                return this.recdescriptionField;
            }
            set {
                this.recdescriptionField = value;
                this.RaisePropertyChanged("recdescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("part-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string partnumber {
            get {
                return this.partnumberField;
            }
            set {
                this.partnumberField = value;
                this.RaisePropertyChanged("partnumber");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Commodity-line-item-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Commoditylineitemgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string lineitemnbrField;
        
        private string contentdescriptionField;
        
        private string harmonizedcodeField;
        
        private string countryofmanufactureField;
        
        private string unitquanityField;
        
        private string unitofmeasureField;
        
        private string unitvalueField;
        
        private string exportlicensenumberField;
        
        private string exportlicenseexpirationdateField;
        
        private string exportcontrolclassnbrField;
        
        private string licenseexceptionsymbolField;
        
        private string numberofpiecesField;
        
        private string commodityweightField;
        
        private string commoditycustomsvalueField;
        
        private string marksandnumbersField;
        
        private string catalogpartnumberField;
        
        private string originofgoodsField;
        
        private string importlicensenumberField;
        
        private string importlicenseexpirationdateField;
        
        private string customscurrencycodeField;
        
        [System.Xml.Serialization.XmlElementAttribute("line-item-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lineitemnbr {
            get {
                return this.lineitemnbrField;
            }
            set {
                this.lineitemnbrField = value;
                this.RaisePropertyChanged("lineitemnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("content-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string contentdescription {
            get {
                return this.contentdescriptionField;
            }
            set {
                this.contentdescriptionField = value;
                this.RaisePropertyChanged("contentdescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("harmonized-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string harmonizedcode {
            get {
                return this.harmonizedcodeField;
            }
            set {
                this.harmonizedcodeField = value;
                this.RaisePropertyChanged("harmonizedcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("country-of-manufacture", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string countryofmanufacture {
            get {
                return this.countryofmanufactureField;
            }
            set {
                this.countryofmanufactureField = value;
                this.RaisePropertyChanged("countryofmanufacture");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("unit-quanity", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string unitquanity {
            get {
                return this.unitquanityField;
            }
            set {
                this.unitquanityField = value;
                this.RaisePropertyChanged("unitquanity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("unit-of-measure", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string unitofmeasure {
            get {
                return this.unitofmeasureField;
            }
            set {
                this.unitofmeasureField = value;
                this.RaisePropertyChanged("unitofmeasure");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("unit-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string unitvalue {
            get {
                return this.unitvalueField;
            }
            set {
                this.unitvalueField = value;
                this.RaisePropertyChanged("unitvalue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("export-license-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportlicensenumber {
            get {
                return this.exportlicensenumberField;
            }
            set {
                this.exportlicensenumberField = value;
                this.RaisePropertyChanged("exportlicensenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("export-license-expiration-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportlicenseexpirationdate {
            get {
                return this.exportlicenseexpirationdateField;
            }
            set {
                this.exportlicenseexpirationdateField = value;
                this.RaisePropertyChanged("exportlicenseexpirationdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("export-control-class-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportcontrolclassnbr {
            get {
                return this.exportcontrolclassnbrField;
            }
            set {
                this.exportcontrolclassnbrField = value;
                this.RaisePropertyChanged("exportcontrolclassnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("license-exception-symbol", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string licenseexceptionsymbol {
            get {
                return this.licenseexceptionsymbolField;
            }
            set {
                this.licenseexceptionsymbolField = value;
                this.RaisePropertyChanged("licenseexceptionsymbol");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("number-of-pieces", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string numberofpieces {
            get {
                return this.numberofpiecesField;
            }
            set {
                this.numberofpiecesField = value;
                this.RaisePropertyChanged("numberofpieces");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("commodity-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commodityweight {
            get {
                return this.commodityweightField;
            }
            set {
                this.commodityweightField = value;
                this.RaisePropertyChanged("commodityweight");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("commodity-customs-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commoditycustomsvalue {
            get {
                return this.commoditycustomsvalueField;
            }
            set {
                this.commoditycustomsvalueField = value;
                this.RaisePropertyChanged("commoditycustomsvalue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("marks-and-numbers", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string marksandnumbers {
            get {
                return this.marksandnumbersField;
            }
            set {
                this.marksandnumbersField = value;
                this.RaisePropertyChanged("marksandnumbers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("catalog-part-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string catalogpartnumber {
            get {
                return this.catalogpartnumberField;
            }
            set {
                this.catalogpartnumberField = value;
                this.RaisePropertyChanged("catalogpartnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("origin-of-goods", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originofgoods {
            get {
                return this.originofgoodsField;
            }
            set {
                this.originofgoodsField = value;
                this.RaisePropertyChanged("originofgoods");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("import-license-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importlicensenumber {
            get {
                return this.importlicensenumberField;
            }
            set {
                this.importlicensenumberField = value;
                this.RaisePropertyChanged("importlicensenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("import-license-expiration-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importlicenseexpirationdate {
            get {
                return this.importlicenseexpirationdateField;
            }
            set {
                this.importlicenseexpirationdateField = value;
                this.RaisePropertyChanged("importlicenseexpirationdate");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Reassign-group", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Reassigngroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string reassigntypeField;
        
        private string prevpackagecreatetmstpField;
        
        private string prevtrackingitemuniqueidField;
        
        private string eventsequencenbrField;
        
        [System.Xml.Serialization.XmlElementAttribute("reassign-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reassigntype {
            get {
                return this.reassigntypeField;
            }
            set {
                this.reassigntypeField = value;
                this.RaisePropertyChanged("reassigntype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-package-create-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevpackagecreatetmstp {
            get {
                return this.prevpackagecreatetmstpField;
            }
            set {
                this.prevpackagecreatetmstpField = value;
                this.RaisePropertyChanged("prevpackagecreatetmstp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-tracking-item-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevtrackingitemuniqueid {
            get {
                return this.prevtrackingitemuniqueidField;
            }
            set {
                this.prevtrackingitemuniqueidField = value;
                this.RaisePropertyChanged("prevtrackingitemuniqueid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("event-sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventsequencenbr {
            get {
                return this.eventsequencenbrField;
            }
            set {
                this.eventsequencenbrField = value;
                this.RaisePropertyChanged("eventsequencenbr");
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
    public class ReAssignEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ReAssignEnhancementReassignevents reassigneventsField;
        
        [System.Xml.Serialization.XmlElementAttribute("reassign-events", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReAssignEnhancementReassignevents reassignevents {
            get {
                return this.reassigneventsField;
            }
            set {
                this.reassigneventsField = value;
                this.RaisePropertyChanged("reassignevents");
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
    public class ReAssignEnhancementReassignevents : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Reassigngroup[] reassigngroupField;
        
        [System.Xml.Serialization.XmlElementAttribute("Reassign-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Reassigngroup[] Reassigngroup {
            get {
                return this.reassigngroupField;
            }
            set {
                this.reassigngroupField = value;
                this.RaisePropertyChanged("Reassigngroup");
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
