namespace PriraVik.Becaon.WebServices.UploadScan
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Dispatch-header-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Dispatchheadergrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string employeenumberField;
        
        private string trackdateField;
        
        private string softwareversionField;
        
        private string ursaversionnbrField;
        
        private string romversionnbrField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("software-version", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string softwareversion {
            get {
                return this.softwareversionField;
            }
            set {
                this.softwareversionField = value;
                this.RaisePropertyChanged("softwareversion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ursa-version-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ursaversionnbr {
            get {
                return this.ursaversionnbrField;
            }
            set {
                this.ursaversionnbrField = value;
                this.RaisePropertyChanged("ursaversionnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rom-version-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string romversionnbr {
            get {
                return this.romversionnbrField;
            }
            set {
                this.romversionnbrField = value;
                this.RaisePropertyChanged("romversionnbr");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Bill-to-address-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Billtoaddressgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string billtoaddresslinenbrField;
        
        private string billtoaddresslinedescField;
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-address-line-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtoaddresslinenbr {
            get {
                return this.billtoaddresslinenbrField;
            }
            set {
                this.billtoaddresslinenbrField = value;
                this.RaisePropertyChanged("billtoaddresslinenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-address-line-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtoaddresslinedesc {
            get {
                return this.billtoaddresslinedescField;
            }
            set {
                this.billtoaddresslinedescField = value;
                this.RaisePropertyChanged("billtoaddresslinedesc");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Cod-remit-recipient-address-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Codremitrecipientaddressgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codremitrecipientaddresslinenbrField;
        
        private string codremitrecipientaddresslinedescField;
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-address-line-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientaddresslinenbr {
            get {
                return this.codremitrecipientaddresslinenbrField;
            }
            set {
                this.codremitrecipientaddresslinenbrField = value;
                this.RaisePropertyChanged("codremitrecipientaddresslinenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-address-line-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientaddresslinedesc {
            get {
                return this.codremitrecipientaddresslinedescField;
            }
            set {
                this.codremitrecipientaddresslinedescField = value;
                this.RaisePropertyChanged("codremitrecipientaddresslinedesc");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Track-item-barcode-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Trackitembarcodegrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string reasoncodeField;
        
        private string barcodedescField;
        
        private string barcodestatecdField;
        
        private string barcodesymbologycdField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("barcode-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodedesc {
            get {
                return this.barcodedescField;
            }
            set {
                this.barcodedescField = value;
                this.RaisePropertyChanged("barcodedesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("barcode-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodestatecd {
            get {
                return this.barcodestatecdField;
            }
            set {
                this.barcodestatecdField = value;
                this.RaisePropertyChanged("barcodestatecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("barcode-symbology-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodesymbologycd {
            get {
                return this.barcodesymbologycdField;
            }
            set {
                this.barcodesymbologycdField = value;
                this.RaisePropertyChanged("barcodesymbologycd");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Cons-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Consscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string trackdateField;
        
        private string trackscantimeField;
        
        private string flightnbrField;
        
        private string consnbrField;
        
        private string conscontainertypecdField;
        
        private string conscategoryField;
        
        private string conscreatedateField;
        
        private string conscreatetimeField;
        
        private string trackingitemuniqueidField;
        
        private string conscreatelocidField;
        
        private string conscreateemployeenbrField;
        
        private string consdestinationlocidField;
        
        private string consuldnumberField;
        
        private string consnestinglevelField;
        
        private string consstatusdescField;
        
        private string conscreatetmstpField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("flight-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string flightnbr {
            get {
                return this.flightnbrField;
            }
            set {
                this.flightnbrField = value;
                this.RaisePropertyChanged("flightnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consnbr {
            get {
                return this.consnbrField;
            }
            set {
                this.consnbrField = value;
                this.RaisePropertyChanged("consnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-container-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscontainertypecd {
            get {
                return this.conscontainertypecdField;
            }
            set {
                this.conscontainertypecdField = value;
                this.RaisePropertyChanged("conscontainertypecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscategory {
            get {
                return this.conscategoryField;
            }
            set {
                this.conscategoryField = value;
                this.RaisePropertyChanged("conscategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-create-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatedate {
            get {
                return this.conscreatedateField;
            }
            set {
                this.conscreatedateField = value;
                this.RaisePropertyChanged("conscreatedate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-create-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatetime {
            get {
                return this.conscreatetimeField;
            }
            set {
                this.conscreatetimeField = value;
                this.RaisePropertyChanged("conscreatetime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("tracking-item-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackingitemuniqueid {
            get {
                return this.trackingitemuniqueidField;
            }
            set {
                this.trackingitemuniqueidField = value;
                this.RaisePropertyChanged("trackingitemuniqueid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-create-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatelocid {
            get {
                return this.conscreatelocidField;
            }
            set {
                this.conscreatelocidField = value;
                this.RaisePropertyChanged("conscreatelocid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-create-employee-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreateemployeenbr {
            get {
                return this.conscreateemployeenbrField;
            }
            set {
                this.conscreateemployeenbrField = value;
                this.RaisePropertyChanged("conscreateemployeenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-destination-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consdestinationlocid {
            get {
                return this.consdestinationlocidField;
            }
            set {
                this.consdestinationlocidField = value;
                this.RaisePropertyChanged("consdestinationlocid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-uld-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consuldnumber {
            get {
                return this.consuldnumberField;
            }
            set {
                this.consuldnumberField = value;
                this.RaisePropertyChanged("consuldnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-nesting-level", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consnestinglevel {
            get {
                return this.consnestinglevelField;
            }
            set {
                this.consnestinglevelField = value;
                this.RaisePropertyChanged("consnestinglevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-status-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consstatusdesc {
            get {
                return this.consstatusdescField;
            }
            set {
                this.consstatusdescField = value;
                this.RaisePropertyChanged("consstatusdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-create-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatetmstp {
            get {
                return this.conscreatetmstpField;
            }
            set {
                this.conscreatetmstpField = value;
                this.RaisePropertyChanged("conscreatetmstp");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Old-service-packaging-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Oldservicepackaginggrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string packagingtypeField;
        
        private string baseservicecdField;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Cons-detail-trace-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Consdetailtracegrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string arrivaltimeField;
        
        private string consdestinationlocidField;
        
        private string consbuildupdateField;
        
        private string consbuilduplocField;
        
        private ConsdetailtracegrpConsscangroup consscangroupField;
        
        private string conshierarchyuniqueidField;
        
        [System.Xml.Serialization.XmlElementAttribute("arrival-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string arrivaltime {
            get {
                return this.arrivaltimeField;
            }
            set {
                this.arrivaltimeField = value;
                this.RaisePropertyChanged("arrivaltime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-destination-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consdestinationlocid {
            get {
                return this.consdestinationlocidField;
            }
            set {
                this.consdestinationlocidField = value;
                this.RaisePropertyChanged("consdestinationlocid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-buildup-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consbuildupdate {
            get {
                return this.consbuildupdateField;
            }
            set {
                this.consbuildupdateField = value;
                this.RaisePropertyChanged("consbuildupdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-buildup-loc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consbuilduploc {
            get {
                return this.consbuilduplocField;
            }
            set {
                this.consbuilduplocField = value;
                this.RaisePropertyChanged("consbuilduploc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-scan-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ConsdetailtracegrpConsscangroup consscangroup {
            get {
                return this.consscangroupField;
            }
            set {
                this.consscangroupField = value;
                this.RaisePropertyChanged("consscangroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cons-hierarchy-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conshierarchyuniqueid {
            get {
                return this.conshierarchyuniqueidField;
            }
            set {
                this.conshierarchyuniqueidField = value;
                this.RaisePropertyChanged("conshierarchyuniqueid");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Mainframe-edit-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Mainframeeditgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string overflowflgField;
        
        [System.Xml.Serialization.XmlElementAttribute("overflow-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string overflowflg {
            get {
                return this.overflowflgField;
            }
            set {
                this.overflowflgField = value;
                this.RaisePropertyChanged("overflowflg");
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
    public class CONSEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private CONSEnhancementConsdetailtracegroup consdetailtracegroupField;
        
        [System.Xml.Serialization.XmlElementAttribute("cons-detail-trace-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONSEnhancementConsdetailtracegroup consdetailtracegroup {
            get {
                return this.consdetailtracegroupField;
            }
            set {
                this.consdetailtracegroupField = value;
                this.RaisePropertyChanged("consdetailtracegroup");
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
