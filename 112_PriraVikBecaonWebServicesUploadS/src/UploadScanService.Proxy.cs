namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class REVEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string norevbillingflagField;
        
        private string firstunsuccessfuldeliveryattempttimestampField;
        
        private string paymentamountField;
        
        private string recipientcompanynameField;
        
        private string codchecknbrField;
        
        private string codchecktypeField;
        
        private string codcollectedamountField;
        
        private string codreturnabnbrField;
        
        private string recipientaddladdressdescField;
        
        private string shipperaddladdressdescField;
        
        private string recipientcitynameField;
        
        private string recipientcountrycodeField;
        
        private string recipientpostalcodeField;
        
        private string recipientstatecodeField;
        
        private string shippercitynameField;
        
        private string shippercompanynameField;
        
        private string shippercountrycodeField;
        
        private string shipperpostalcodeField;
        
        private string shipperstatecodeField;
        
        private string shipmentdeclaredvalueField;
        
        private string bsosurchargeflgField;
        
        private string shipperphonenumberField;
        
        private string recipientphonenumberField;
        
        private string isocurrencytypeField;
        
        private string pkgdeclaredvalueField;
        
        private string complaintresolutioncodeField;
        
        private string creditcardtypcodeField;
        
        private string creditcardnbrField;
        
        private string creditcardexprdateField;
        
        private string interlinecodeField;
        
        private string codreturnabformcdField;
        
        private string customerinvoicenumberField;
        
        private string extralaborhoursField;
        
        private string customscurrencycodeField;
        
        private string customsvalueField;
        
        private string chronosroutingkeyField;
        
        private string paymentmethodcodeField;
        
        private string deviceidField;
        
        private string paymentpayorcodeField;
        
        private string addresscorrectionflagField;
        
        private string devicetypeField;
        
        private string dutytaxpayoraccountnumberField;
        
        private string recipientaddressqtyField;
        
        private string dutytaxpayorcodeField;
        
        private string declaredvaluecurrencycodeField;
        
        private string codrequestedamountField;
        
        private string codrequestedamtcurrencycodeField;
        
        private string codcollectedamtcurrencycodeField;
        
        private string enhancementdeletionflagField;
        
        private string shpmtdecvalcurrcdField;
        
        private string redirecttohalflagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("no-rev-billing-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string norevbillingflag {
            get {
                return this.norevbillingflagField;
            }
            set {
                this.norevbillingflagField = value;
                this.RaisePropertyChanged("norevbillingflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("payment-amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamount {
            get {
                return this.paymentamountField;
            }
            set {
                this.paymentamountField = value;
                this.RaisePropertyChanged("paymentamount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-company-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cod-check-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cod-check-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codchecktype {
            get {
                return this.codchecktypeField;
            }
            set {
                this.codchecktypeField = value;
                this.RaisePropertyChanged("codchecktype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-collected-amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cod-return-ab-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-addl-address-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddladdressdesc {
            get {
                return this.recipientaddladdressdescField;
            }
            set {
                this.recipientaddladdressdescField = value;
                this.RaisePropertyChanged("recipientaddladdressdesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-addl-address-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperaddladdressdesc {
            get {
                return this.shipperaddladdressdescField;
            }
            set {
                this.shipperaddladdressdescField = value;
                this.RaisePropertyChanged("shipperaddladdressdesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-company-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipment-declared-value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("bso-surcharge-flg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bsosurchargeflg {
            get {
                return this.bsosurchargeflgField;
            }
            set {
                this.bsosurchargeflgField = value;
                this.RaisePropertyChanged("bsosurchargeflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-phone-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperphonenumber {
            get {
                return this.shipperphonenumberField;
            }
            set {
                this.shipperphonenumberField = value;
                this.RaisePropertyChanged("shipperphonenumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-phone-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientphonenumber {
            get {
                return this.recipientphonenumberField;
            }
            set {
                this.recipientphonenumberField = value;
                this.RaisePropertyChanged("recipientphonenumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("iso-currency-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string isocurrencytype {
            get {
                return this.isocurrencytypeField;
            }
            set {
                this.isocurrencytypeField = value;
                this.RaisePropertyChanged("isocurrencytype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pkg-declared-value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("complaint-resolution-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string complaintresolutioncode {
            get {
                return this.complaintresolutioncodeField;
            }
            set {
                this.complaintresolutioncodeField = value;
                this.RaisePropertyChanged("complaintresolutioncode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("credit-card-typ-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardtypcode {
            get {
                return this.creditcardtypcodeField;
            }
            set {
                this.creditcardtypcodeField = value;
                this.RaisePropertyChanged("creditcardtypcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("credit-card-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardnbr {
            get {
                return this.creditcardnbrField;
            }
            set {
                this.creditcardnbrField = value;
                this.RaisePropertyChanged("creditcardnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("credit-card-expr-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardexprdate {
            get {
                return this.creditcardexprdateField;
            }
            set {
                this.creditcardexprdateField = value;
                this.RaisePropertyChanged("creditcardexprdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("interline-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cod-return-ab-form-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codreturnabformcd {
            get {
                return this.codreturnabformcdField;
            }
            set {
                this.codreturnabformcdField = value;
                this.RaisePropertyChanged("codreturnabformcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-invoice-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("extra-labor-hours", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string extralaborhours {
            get {
                return this.extralaborhoursField;
            }
            set {
                this.extralaborhoursField = value;
                this.RaisePropertyChanged("extralaborhours");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customs-currency-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customscurrencycode {
            get {
                return this.customscurrencycodeField;
            }
            set {
                this.customscurrencycodeField = value;
                this.RaisePropertyChanged("customscurrencycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customs-value", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("chronos-routing-key", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string chronosroutingkey {
            get {
                return this.chronosroutingkeyField;
            }
            set {
                this.chronosroutingkeyField = value;
                this.RaisePropertyChanged("chronosroutingkey");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-method-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("device-id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("payment-payor-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("address-correction-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string addresscorrectionflag {
            get {
                return this.addresscorrectionflagField;
            }
            set {
                this.addresscorrectionflagField = value;
                this.RaisePropertyChanged("addresscorrectionflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("device-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("duty-tax-payor-account-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dutytaxpayoraccountnumber {
            get {
                return this.dutytaxpayoraccountnumberField;
            }
            set {
                this.dutytaxpayoraccountnumberField = value;
                this.RaisePropertyChanged("dutytaxpayoraccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-qty", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddressqty {
            get {
                return this.recipientaddressqtyField;
            }
            set {
                this.recipientaddressqtyField = value;
                this.RaisePropertyChanged("recipientaddressqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("duty-tax-payor-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dutytaxpayorcode {
            get {
                return this.dutytaxpayorcodeField;
            }
            set {
                this.dutytaxpayorcodeField = value;
                this.RaisePropertyChanged("dutytaxpayorcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("declared-value-currency-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cod-requested-amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codrequestedamount {
            get {
                return this.codrequestedamountField;
            }
            set {
                this.codrequestedamountField = value;
                this.RaisePropertyChanged("codrequestedamount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-requested-amt-currency-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codrequestedamtcurrencycode {
            get {
                return this.codrequestedamtcurrencycodeField;
            }
            set {
                this.codrequestedamtcurrencycodeField = value;
                this.RaisePropertyChanged("codrequestedamtcurrencycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-collected-amt-currency-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codcollectedamtcurrencycode {
            get {
                return this.codcollectedamtcurrencycodeField;
            }
            set {
                this.codcollectedamtcurrencycodeField = value;
                this.RaisePropertyChanged("codcollectedamtcurrencycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("enhancement-deletion-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string enhancementdeletionflag {
            get {
                return this.enhancementdeletionflagField;
            }
            set {
                this.enhancementdeletionflagField = value;
                this.RaisePropertyChanged("enhancementdeletionflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shpmt-decval-curr-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shpmtdecvalcurrcd {
            get {
                return this.shpmtdecvalcurrcdField;
            }
            set {
                this.shpmtdecvalcurrcdField = value;
                this.RaisePropertyChanged("shpmtdecvalcurrcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("redirect-to-hal-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Ned-group", Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Nedgroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nedtypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ned-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nedtype {
            get {
                return this.nedtypeField;
            }
            set {
                this.nedtypeField = value;
                this.RaisePropertyChanged("nedtype");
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NEDEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private NEDEnhancementNedgroups nedgroupsField;
        
        private string eventcreationtimestampField;
        
        private string operationalscancountField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ned-groups", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NEDEnhancementNedgroups nedgroups {
            get {
                return this.nedgroupsField;
            }
            set {
                this.nedgroupsField = value;
                this.RaisePropertyChanged("nedgroups");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("operational-scan-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operationalscancount {
            get {
                return this.operationalscancountField;
            }
            set {
                this.operationalscancountField = value;
                this.RaisePropertyChanged("operationalscancount");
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NEDEnhancementNedgroups : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Nedgroup[] nedgroupField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ned-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Nedgroup[] Nedgroup {
            get {
                return this.nedgroupField;
            }
            set {
                this.nedgroupField = value;
                this.RaisePropertyChanged("Nedgroup");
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Noi-request", Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Noirequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string noisystemField;
        
        private string noiuserField;
        
        private string noieventmaskField;
        
        private string noiendtimestampField;
        
        private string noicurrentstatusflagField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noi-system", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string noisystem {
            get {
                return this.noisystemField;
            }
            set {
                this.noisystemField = value;
                this.RaisePropertyChanged("noisystem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noi-user", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string noiuser {
            get {
                return this.noiuserField;
            }
            set {
                this.noiuserField = value;
                this.RaisePropertyChanged("noiuser");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noi-event-mask", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string noieventmask {
            get {
                return this.noieventmaskField;
            }
            set {
                this.noieventmaskField = value;
                this.RaisePropertyChanged("noieventmask");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noi-end-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string noiendtimestamp {
            get {
                return this.noiendtimestampField;
            }
            set {
                this.noiendtimestampField = value;
                this.RaisePropertyChanged("noiendtimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noi-current-status-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string noicurrentstatusflag {
            get {
                return this.noicurrentstatusflagField;
            }
            set {
                this.noicurrentstatusflagField = value;
                this.RaisePropertyChanged("noicurrentstatusflag");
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NOIEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private NOIEnhancementNoirequests noirequestsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("noi-requests", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NOIEnhancementNoirequests noirequests {
            get {
                return this.noirequestsField;
            }
            set {
                this.noirequestsField = value;
                this.RaisePropertyChanged("noirequests");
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NOIEnhancementNoirequests : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Noirequest[] noirequestField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Noi-request", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Noirequest[] Noirequest {
            get {
                return this.noirequestField;
            }
            set {
                this.noirequestField = value;
                this.RaisePropertyChanged("Noirequest");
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

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Dangerous-goods-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Dangerousgoodsgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DangerousgoodsgrpDangerousgoodslineitemmd dangerousgoodslineitemmdField;
        
        private string dangergoodsemergencyresponsephoneField;
        
        private string dangergoodsemergencycontactnameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dangerous-goods-line-item-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DangerousgoodsgrpDangerousgoodslineitemmd dangerousgoodslineitemmd {
            get {
                return this.dangerousgoodslineitemmdField;
            }
            set {
                this.dangerousgoodslineitemmdField = value;
                this.RaisePropertyChanged("dangerousgoodslineitemmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-emergency-response-phone", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsemergencyresponsephone {
            get {
                return this.dangergoodsemergencyresponsephoneField;
            }
            set {
                this.dangergoodsemergencyresponsephoneField = value;
                this.RaisePropertyChanged("dangergoodsemergencyresponsephone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-emergency-contact-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsemergencycontactname {
            get {
                return this.dangergoodsemergencycontactnameField;
            }
            set {
                this.dangergoodsemergencycontactnameField = value;
                this.RaisePropertyChanged("dangergoodsemergencycontactname");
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
