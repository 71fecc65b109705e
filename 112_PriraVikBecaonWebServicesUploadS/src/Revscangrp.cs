namespace PriraVik.Becaon.WebServices.UploadScan
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Rev-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Revscangrp: System.ComponentModel.INotifyPropertyChanged {
        
        private RevscangrpSpecialhandlingcdgrp specialhandlingcdgrpField;
        
        private string recipientaddressdescField;
        
        private string recipientcompanynameField;
        
        private string recipientnameField;
        
        private string shippernameField;
        
        private string tracklocationcodeField;
        
        private string tracktypeField;
        
        private string servicetypeField;
        
        private string paymenttypeField;
        
        private string shipperreferencenotesField;
        
        private string recipientcitynameField;
        
        private string recipientcountrycodeField;
        
        private string recipientpostalcodeField;
        
        private string recipientstatecodeField;
        
        private string shipdateField;
        
        private string shipperaccountnumberField;
        
        private string shipperaddressdescField;
        
        private string shippercitynameField;
        
        private string shippercompanynameField;
        
        private string shippercountrycodeField;
        
        private string shipperpostalcodeField;
        
        private string shipperstatecodeField;
        
        private string trackgmtpostdateField;
        
        private string recipientaccountnumberField;
        
        private string doccontrolnumberField;
        
        private string interlinecodeField;
        
        private string serviceareaField;

        private string packagingtypeField;
        
        private string paymentmethodcodeField;
        
        private string billtoaccountnumberField;
        
        private string deviceidField;
        
        private string paymentpayorcodeField;
        
        private string recipientdepartmentField;

        private string devicetypeField;
        
        private string shiptimeField;
        
        private string softwareversionField;
        
        private string baseservicecdField;
        
        private RevscangrpSpecialhandlingcodearray specialhandlingcodearrayField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RevscangrpSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientcompanyname {
            get {
                return this.recipientcompanynameField;
            }
            set {
                this.recipientcompanynameField = value;
                this.RaisePropertyChanged("recipientcompanyname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientname {
            get {
                return this.recipientnameField;
            }
            set {
                this.recipientnameField = value;
                this.RaisePropertyChanged("recipientname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippername {
            get {
                return this.shippernameField;
            }
            set {
                this.shippernameField = value;
                this.RaisePropertyChanged("shippername");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymenttype {
            get {
                return this.paymenttypeField;
            }
            set {
                this.paymenttypeField = value;
                this.RaisePropertyChanged("paymenttype");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientcityname {
            get {
                return this.recipientcitynameField;
            }
            set {
                this.recipientcitynameField = value;
                this.RaisePropertyChanged("recipientcityname");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientstatecode {
            get {
                return this.recipientstatecodeField;
            }
            set {
                this.recipientstatecodeField = value;
                this.RaisePropertyChanged("recipientstatecode");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperaccountnumber {
            get {
                return this.shipperaccountnumberField;
            }
            set {
                this.shipperaccountnumberField = value;
                this.RaisePropertyChanged("shipperaccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperaddressdesc {
            get {
                return this.shipperaddressdescField;
            }
            set {
                this.shipperaddressdescField = value;
                this.RaisePropertyChanged("shipperaddressdesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippercityname {
            get {
                return this.shippercitynameField;
            }
            set {
                this.shippercitynameField = value;
                this.RaisePropertyChanged("shippercityname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippercompanyname {
            get {
                return this.shippercompanynameField;
            }
            set {
                this.shippercompanynameField = value;
                this.RaisePropertyChanged("shippercompanyname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippercountrycode {
            get {
                return this.shippercountrycodeField;
            }
            set {
                this.shippercountrycodeField = value;
                this.RaisePropertyChanged("shippercountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperpostalcode {
            get {
                return this.shipperpostalcodeField;
            }
            set {
                this.shipperpostalcodeField = value;
                this.RaisePropertyChanged("shipperpostalcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperstatecode {
            get {
                return this.shipperstatecodeField;
            }
            set {
                this.shipperstatecodeField = value;
                this.RaisePropertyChanged("shipperstatecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtpostdate {
            get {
                return this.trackgmtpostdateField;
            }
            set {
                this.trackgmtpostdateField = value;
                this.RaisePropertyChanged("trackgmtpostdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaccountnumber {
            get {
                return this.recipientaccountnumberField;
            }
            set {
                this.recipientaccountnumberField = value;
                this.RaisePropertyChanged("recipientaccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("doc-control-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string doccontrolnumber {
            get {
                return this.doccontrolnumberField;
            }
            set {
                this.doccontrolnumberField = value;
                this.RaisePropertyChanged("doccontrolnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("interline-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string interlinecode {
            get {
                return this.interlinecodeField;
            }
            set {
                this.interlinecodeField = value;
                this.RaisePropertyChanged("interlinecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-area", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicearea {
            get {
                return this.serviceareaField;
            }
            set {
                this.serviceareaField = value;
                this.RaisePropertyChanged("servicearea");
            }
        }

        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bill-to-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtoaccountnumber {
            get {
                return this.billtoaccountnumberField;
            }
            set {
                this.billtoaccountnumberField = value;
                this.RaisePropertyChanged("billtoaccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("device-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deviceid {
            get {
                return this.deviceidField;
            }
            set {
                this.deviceidField = value;
                this.RaisePropertyChanged("deviceid");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-department", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientdepartment {
            get {
                return this.recipientdepartmentField;
            }
            set {
                this.recipientdepartmentField = value;
                this.RaisePropertyChanged("recipientdepartment");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("device-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string devicetype {
            get {
                return this.devicetypeField;
            }
            set {
                this.devicetypeField = value;
                this.RaisePropertyChanged("devicetype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ship-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shiptime {
            get {
                return this.shiptimeField;
            }
            set {
                this.shiptimeField = value;
                this.RaisePropertyChanged("shiptime");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RevscangrpSpecialhandlingcodearray specialhandlingcodearray {
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
            }
        }
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class RevscangrpSpecialhandlingcdgrp: System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        /// <remarks/>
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
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class RevscangrpSpecialhandlingcodearray: System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        /// <remarks/>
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
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
