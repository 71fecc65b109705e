namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class DangerousgoodsgrpDangerousgoodslineitemmd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Dangerousgoodslineitemgrp[] dangerousgoodslineitemgrpField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Dangerous-goods-line-item-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Dangerousgoodslineitemgrp[] Dangerousgoodslineitemgrp {
            get {
                return this.dangerousgoodslineitemgrpField;
            }
            set {
                this.dangerousgoodslineitemgrpField = value;
                this.RaisePropertyChanged("Dangerousgoodslineitemgrp");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AWB-commodity-line-item-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class AWBcommoditylineitemgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string lineitemnbrField;
        
        private string contentdescriptionField;
        
        private string harmonizedcodeField;
        
        private string countryofmanufactureField;
        
        private string importlicensenumberField;
        
        private string importlicenseexpirationdateField;
        
        private string customsvalueField;
        
        private string numberofpiecesField;
        
        private string commodityweightField;
        
        private string exportcontrolclassnbrField;
        
        private string oversizeflagField;
        
        private string commodityweightuomField;
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("oversize-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string oversizeflag {
            get {
                return this.oversizeflagField;
            }
            set {
                this.oversizeflagField = value;
                this.RaisePropertyChanged("oversizeflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commodity-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commodityweightuom {
            get {
                return this.commodityweightuomField;
            }
            set {
                this.commodityweightuomField = value;
                this.RaisePropertyChanged("commodityweightuom");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Customer-contact-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Customercontactgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string customertypecdField;
        
        private string customerfaxnbrField;
        
        private string customerpagernbrField;
        
        private string customeremailidField;
        
        private string customerlanguagepreferenceField;
        
        private string customerpersonalmessageField;
        
        private string customershipalertflagField;
        
        private string customerdeliverynotificationflagField;
        
        private string regionaldialectcdField;
        
        private string notificationexceptionflagField;
        
        private string notificationformatcdField;
        
        private string customerrequestorcompanynameField;
        
        private string customerrequestoremailidField;
        
        private string customerrequestornameField;
        
        private CustomercontactgrpCustomernotificationtypecdarray customernotificationtypecdarrayField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customertypecd {
            get {
                return this.customertypecdField;
            }
            set {
                this.customertypecdField = value;
                this.RaisePropertyChanged("customertypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-fax-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerfaxnbr {
            get {
                return this.customerfaxnbrField;
            }
            set {
                this.customerfaxnbrField = value;
                this.RaisePropertyChanged("customerfaxnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-pager-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerpagernbr {
            get {
                return this.customerpagernbrField;
            }
            set {
                this.customerpagernbrField = value;
                this.RaisePropertyChanged("customerpagernbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-email-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customeremailid {
            get {
                return this.customeremailidField;
            }
            set {
                this.customeremailidField = value;
                this.RaisePropertyChanged("customeremailid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-language-preference", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerlanguagepreference {
            get {
                return this.customerlanguagepreferenceField;
            }
            set {
                this.customerlanguagepreferenceField = value;
                this.RaisePropertyChanged("customerlanguagepreference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-personal-message", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerpersonalmessage {
            get {
                return this.customerpersonalmessageField;
            }
            set {
                this.customerpersonalmessageField = value;
                this.RaisePropertyChanged("customerpersonalmessage");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-shipalert-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customershipalertflag {
            get {
                return this.customershipalertflagField;
            }
            set {
                this.customershipalertflagField = value;
                this.RaisePropertyChanged("customershipalertflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-delivery-notification-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerdeliverynotificationflag {
            get {
                return this.customerdeliverynotificationflagField;
            }
            set {
                this.customerdeliverynotificationflagField = value;
                this.RaisePropertyChanged("customerdeliverynotificationflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("regional-dialect-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string regionaldialectcd {
            get {
                return this.regionaldialectcdField;
            }
            set {
                this.regionaldialectcdField = value;
                this.RaisePropertyChanged("regionaldialectcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("notification-exception-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string notificationexceptionflag {
            get {
                return this.notificationexceptionflagField;
            }
            set {
                this.notificationexceptionflagField = value;
                this.RaisePropertyChanged("notificationexceptionflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("notification-format-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string notificationformatcd {
            get {
                return this.notificationformatcdField;
            }
            set {
                this.notificationformatcdField = value;
                this.RaisePropertyChanged("notificationformatcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-requestor-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerrequestorcompanyname {
            get {
                return this.customerrequestorcompanynameField;
            }
            set {
                this.customerrequestorcompanynameField = value;
                this.RaisePropertyChanged("customerrequestorcompanyname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-requestor-email-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerrequestoremailid {
            get {
                return this.customerrequestoremailidField;
            }
            set {
                this.customerrequestoremailidField = value;
                this.RaisePropertyChanged("customerrequestoremailid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-requestor-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerrequestorname {
            get {
                return this.customerrequestornameField;
            }
            set {
                this.customerrequestornameField = value;
                this.RaisePropertyChanged("customerrequestorname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-notification-type-cd-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CustomercontactgrpCustomernotificationtypecdarray customernotificationtypecdarray {
            get {
                return this.customernotificationtypecdarrayField;
            }
            set {
                this.customernotificationtypecdarrayField = value;
                this.RaisePropertyChanged("customernotificationtypecdarray");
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
    public class CustomercontactgrpCustomernotificationtypecdarray : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] customernotificationtypecdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Customer-notification-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Customernotificationtypecd {
            get {
                return this.customernotificationtypecdField;
            }
            set {
                this.customernotificationtypecdField = value;
                this.RaisePropertyChanged("Customernotificationtypecd");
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
