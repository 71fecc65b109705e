namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Orbit-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Orbitgrp : object, System.ComponentModel.INotifyPropertyChanged {
        private string revshipdateField;
        private string revshiptimeField;
        private string firstunsuccessfuldeliveryattempttimestampField;
        private string firstunsuccessfuldeliveryattemptdateField;
        private string firstunsuccessfuldeliveryattempttimeField;
        private string lastknownemployeenbrField;
        private string bsoextratransitflgField;
        private string returntoshippertrackingnbrField;
        private string edrdeladdressField;
        private string codchecknbrField;
        private string codcollectedamountField;
        private string codreturnabnbrField;
        private string shipmentdeclaredvalueField;
        private string pkgdeclaredvalueField;
        private string customerinvoicenumberField;
        private string lastknownlocationcdField;
        private string declaredvaluecurrencycodeField;
        private string redirecttohalflagField;
        

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("revship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revshipdate {
            get {
                return this.revshipdateField;
            }
            set {
                this.revshipdateField = value;
                this.RaisePropertyChanged("revshipdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("revship-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revshiptime {
            get {
                return this.revshiptimeField;
            }
            set {
                this.revshiptimeField = value;
                this.RaisePropertyChanged("revshiptime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsuccessfuldeliveryattempttimestamp {
            get {
                return this.firstunsuccessfuldeliveryattempttimestampField;
            }
            set {
                this.firstunsuccessfuldeliveryattempttimestampField = value;
                this.RaisePropertyChanged("firstunsuccessfuldeliveryattempttimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsuccessfuldeliveryattemptdate {
            get {
                return this.firstunsuccessfuldeliveryattemptdateField;
            }
            set {
                this.firstunsuccessfuldeliveryattemptdateField = value;
                this.RaisePropertyChanged("firstunsuccessfuldeliveryattemptdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsuccessfuldeliveryattempttime {
            get {
                return this.firstunsuccessfuldeliveryattempttimeField;
            }
            set {
                this.firstunsuccessfuldeliveryattempttimeField = value;
                this.RaisePropertyChanged("firstunsuccessfuldeliveryattempttime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("last-known-employee-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastknownemployeenbr {
            get {
                return this.lastknownemployeenbrField;
            }
            set {
                this.lastknownemployeenbrField = value;
                this.RaisePropertyChanged("lastknownemployeenbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bso-extra-transit-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bsoextratransitflg {
            get {
                return this.bsoextratransitflgField;
            }
            set {
                this.bsoextratransitflgField = value;
                this.RaisePropertyChanged("bsoextratransitflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("return-to-shipper-tracking-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returntoshippertrackingnbr {
            get {
                return this.returntoshippertrackingnbrField;
            }
            set {
                this.returntoshippertrackingnbrField = value;
                this.RaisePropertyChanged("returntoshippertrackingnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("edr-del-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string edrdeladdress {
            get {
                return this.edrdeladdressField;
            }
            set {
                this.edrdeladdressField = value;
                this.RaisePropertyChanged("edrdeladdress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-check-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codchecknbr {
            get {
                return this.codchecknbrField;
            }
            set {
                this.codchecknbrField = value;
                this.RaisePropertyChanged("codchecknbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-collected-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codcollectedamount {
            get {
                return this.codcollectedamountField;
            }
            set {
                this.codcollectedamountField = value;
                this.RaisePropertyChanged("codcollectedamount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-return-ab-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codreturnabnbr {
            get {
                return this.codreturnabnbrField;
            }
            set {
                this.codreturnabnbrField = value;
                this.RaisePropertyChanged("codreturnabnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-declared-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentdeclaredvalue {
            get {
                return this.shipmentdeclaredvalueField;
            }
            set {
                this.shipmentdeclaredvalueField = value;
                this.RaisePropertyChanged("shipmentdeclaredvalue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pkg-declared-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgdeclaredvalue {
            get {
                return this.pkgdeclaredvalueField;
            }
            set {
                this.pkgdeclaredvalueField = value;
                this.RaisePropertyChanged("pkgdeclaredvalue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-invoice-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerinvoicenumber {
            get {
                return this.customerinvoicenumberField;
            }
            set {
                this.customerinvoicenumberField = value;
                this.RaisePropertyChanged("customerinvoicenumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("last-known-location-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastknownlocationcd {
            get {
                return this.lastknownlocationcdField;
            }
            set {
                this.lastknownlocationcdField = value;
                this.RaisePropertyChanged("lastknownlocationcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("declared-value-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string declaredvaluecurrencycode {
            get {
                return this.declaredvaluecurrencycodeField;
            }
            set {
                this.declaredvaluecurrencycodeField = value;
                this.RaisePropertyChanged("declaredvaluecurrencycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("redirect-to-hal-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string redirecttohalflag {
            get {
                return this.redirecttohalflagField;
            }
            set {
                this.redirecttohalflagField = value;
                this.RaisePropertyChanged("redirecttohalflag");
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
