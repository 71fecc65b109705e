namespace PriraVik.Becaon.WebServices.UploadScan {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xmlns.priravik.com/masterlist")]
    public partial class ContractEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ContractEnhancementCustomerpogroup customerpogroupField;
        
        private string recipientaddressdescField;
        
        private string recipientcompanynameField;
        
        private string recipientnameField;
        
        private string shippernameField;
        
        private string releasenameornbrField;
        
        private string codchecktypeField;
        
        private string codcollectedamountField;
        
        private string recipientaddladdressdescField;
        
        private string shipperaddladdressdescField;
        
        private string brokernameField;
        
        private string brokerphonenumberField;
        
        private string dimweightField;
        
        private string exportcountrycodeField;
        
        private string recipientcitynameField;
        
        private string recipientcountrycodeField;
        
        private string recipientpostalcodeField;
        
        private string recipientreleaseflagField;
        
        private string recipientstatecodeField;
        
        private string shipdateField;
        
        private string shipperaddressdescField;
        
        private string shippercitynameField;
        
        private string shippercompanynameField;
        
        private string shippercountrycodeField;
        
        private string shipperpostalcodeField;
        
        private string shipperstatecodeField;
        
        private string shipmentdeclaredvalueField;
        
        private string weightqtyField;
        
        private string shipmentweightField;
        
        private string shipperphonenumberField;
        
        private string recipientphonenumberField;
        
        private string pkgdeclaredvalueField;
        
        private string creditcardtypcodeField;
        
        private string creditcardnbrField;
        
        private string creditcardexprdateField;
        
        private string pkgcodflagField;
        
        private string pkglengthField;
        
        private string pkgwidthField;
        
        private string pkgheightField;
        
        private string brokerpostalcodeField;
        
        private string brokercitynameField;
        
        private string brokerstatecodeField;
        
        private string customscurrencycodeField;
        
        private string customsvalueField;
        
        private string dimensionuomField;
        
        private string paymentmethodcodeField;
        
        private string paymentpayorcodeField;
        
        private string shipperdepartmentField;
        
        private string recipientdepartmentField;
        
        private string shiptimeField;
        
        private string alcoholflagField;
        
        private ContractEnhancementCustcontactmd custcontactmdField;
        
        private string haladdressField;
        
        private string halcitynameField;
        
        private string halstatecodeField;
        
        private string halpostalcodeField;
        
        private string dryiceweightField;
        
        private string dryiceweightuomField;
        
        private ContractEnhancementAwbcommoditylineitemmd awbcommoditylineitemmdField;
        
        private string brokercompanynameField;
        
        private string brokeraddressdescField;
        
        private string brokeraddladdressdescField;
        
        private string merchantidField;
        
        private string contentreferenceline1Field;
        
        private string contentreferenceline2Field;
        
        private string contractdeleteflagField;
        
        private string codaddfrtflagField;
        
        private string merchantorderidField;
        
        private string billtocountrycodeField;
        
        private string totalshipmentvalueField;
        
        private string recipientshipviewidField;
        
        private string shippershipviewidField;
        
        private string dutytaxpayoraccountnumberField;
        
        private string recipientaddressqtyField;
        
        private string contractcommitdateField;
        
        private string dutytaxpayorcodeField;
        
        private Dangerousgoodsgrp dangerousgoodsmdField;
        
        private string goodsclassificationcodeField;
        
        private string ipddocumenttrackingnbrField;
        
        private string ipddocumenttrackingnbrformidField;
        
        private string declaredvaluecurrencycodeField;
        
        private string shipmentpieceqtyField;
        
        private string packagepieceqtyField;
        
        private string nonshipperblockvisibilityflagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-po-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContractEnhancementCustomerpogroup customerpogroup {
            get {
                return this.customerpogroupField;
            }
            set {
                this.customerpogroupField = value;
                this.RaisePropertyChanged("customerpogroup");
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
        [System.Xml.Serialization.XmlElementAttribute("release-name-or-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string releasenameornbr {
            get {
                return this.releasenameornbrField;
            }
            set {
                this.releasenameornbrField = value;
                this.RaisePropertyChanged("releasenameornbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-check-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-addl-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-addl-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("broker-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokername {
            get {
                return this.brokernameField;
            }
            set {
                this.brokernameField = value;
                this.RaisePropertyChanged("brokername");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("broker-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokerphonenumber {
            get {
                return this.brokerphonenumberField;
            }
            set {
                this.brokerphonenumberField = value;
                this.RaisePropertyChanged("brokerphonenumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dim-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimweight {
            get {
                return this.dimweightField;
            }
            set {
                this.dimweightField = value;
                this.RaisePropertyChanged("dimweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("export-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportcountrycode {
            get {
                return this.exportcountrycodeField;
            }
            set {
                this.exportcountrycodeField = value;
                this.RaisePropertyChanged("exportcountrycode");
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-release-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientreleaseflag {
            get {
                return this.recipientreleaseflagField;
            }
            set {
                this.recipientreleaseflagField = value;
                this.RaisePropertyChanged("recipientreleaseflag");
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
        [System.Xml.Serialization.XmlElementAttribute("weight-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weightqty {
            get {
                return this.weightqtyField;
            }
            set {
                this.weightqtyField = value;
                this.RaisePropertyChanged("weightqty");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("credit-card-typ-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("credit-card-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("credit-card-expr-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("pkg-cod-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgcodflag {
            get {
                return this.pkgcodflagField;
            }
            set {
                this.pkgcodflagField = value;
                this.RaisePropertyChanged("pkgcodflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pkg-length", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkglength {
            get {
                return this.pkglengthField;
            }
            set {
                this.pkglengthField = value;
                this.RaisePropertyChanged("pkglength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pkg-width", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgwidth {
            get {
                return this.pkgwidthField;
            }
            set {
                this.pkgwidthField = value;
                this.RaisePropertyChanged("pkgwidth");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pkg-height", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgheight {
            get {
                return this.pkgheightField;
            }
            set {
                this.pkgheightField = value;
                this.RaisePropertyChanged("pkgheight");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("broker-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokerstatecode {
            get {
                return this.brokerstatecodeField;
            }
            set {
                this.brokerstatecodeField = value;
                this.RaisePropertyChanged("brokerstatecode");
            }
        }
        
        /// <remarks/>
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
        [System.Xml.Serialization.XmlElementAttribute("dimension-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionuom {
            get {
                return this.dimensionuomField;
            }
            set {
                this.dimensionuomField = value;
                this.RaisePropertyChanged("dimensionuom");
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
        [System.Xml.Serialization.XmlElementAttribute("shipper-department", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperdepartment {
            get {
                return this.shipperdepartmentField;
            }
            set {
                this.shipperdepartmentField = value;
                this.RaisePropertyChanged("shipperdepartment");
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
        [System.Xml.Serialization.XmlElementAttribute("alcohol-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string alcoholflag {
            get {
                return this.alcoholflagField;
            }
            set {
                this.alcoholflagField = value;
                this.RaisePropertyChanged("alcoholflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cust-contact-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContractEnhancementCustcontactmd custcontactmd {
            get {
                return this.custcontactmdField;
            }
            set {
                this.custcontactmdField = value;
                this.RaisePropertyChanged("custcontactmd");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hal-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halcityname {
            get {
                return this.halcitynameField;
            }
            set {
                this.halcitynameField = value;
                this.RaisePropertyChanged("halcityname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hal-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halstatecode {
            get {
                return this.halstatecodeField;
            }
            set {
                this.halstatecodeField = value;
                this.RaisePropertyChanged("halstatecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hal-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halpostalcode {
            get {
                return this.halpostalcodeField;
            }
            set {
                this.halpostalcodeField = value;
                this.RaisePropertyChanged("halpostalcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryiceweight {
            get {
                return this.dryiceweightField;
            }
            set {
                this.dryiceweightField = value;
                this.RaisePropertyChanged("dryiceweight");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("awb-commodity-line-item-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContractEnhancementAwbcommoditylineitemmd awbcommoditylineitemmd {
            get {
                return this.awbcommoditylineitemmdField;
            }
            set {
                this.awbcommoditylineitemmdField = value;
                this.RaisePropertyChanged("awbcommoditylineitemmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("broker-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokercompanyname {
            get {
                return this.brokercompanynameField;
            }
            set {
                this.brokercompanynameField = value;
                this.RaisePropertyChanged("brokercompanyname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("broker-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraddressdesc {
            get {
                return this.brokeraddressdescField;
            }
            set {
                this.brokeraddressdescField = value;
                this.RaisePropertyChanged("brokeraddressdesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("broker-addl-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraddladdressdesc {
            get {
                return this.brokeraddladdressdescField;
            }
            set {
                this.brokeraddladdressdescField = value;
                this.RaisePropertyChanged("brokeraddladdressdesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("merchant-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string merchantid {
            get {
                return this.merchantidField;
            }
            set {
                this.merchantidField = value;
                this.RaisePropertyChanged("merchantid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("content-reference-line-1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string contentreferenceline1 {
            get {
                return this.contentreferenceline1Field;
            }
            set {
                this.contentreferenceline1Field = value;
                this.RaisePropertyChanged("contentreferenceline1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("content-reference-line-2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string contentreferenceline2 {
            get {
                return this.contentreferenceline2Field;
            }
            set {
                this.contentreferenceline2Field = value;
                this.RaisePropertyChanged("contentreferenceline2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("contract-delete-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string contractdeleteflag {
            get {
                return this.contractdeleteflagField;
            }
            set {
                this.contractdeleteflagField = value;
                this.RaisePropertyChanged("contractdeleteflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-add-frt-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codaddfrtflag {
            get {
                return this.codaddfrtflagField;
            }
            set {
                this.codaddfrtflagField = value;
                this.RaisePropertyChanged("codaddfrtflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("merchant-order-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string merchantorderid {
            get {
                return this.merchantorderidField;
            }
            set {
                this.merchantorderidField = value;
                this.RaisePropertyChanged("merchantorderid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bill-to-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtocountrycode {
            get {
                return this.billtocountrycodeField;
            }
            set {
                this.billtocountrycodeField = value;
                this.RaisePropertyChanged("billtocountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("total-shipment-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string totalshipmentvalue {
            get {
                return this.totalshipmentvalueField;
            }
            set {
                this.totalshipmentvalueField = value;
                this.RaisePropertyChanged("totalshipmentvalue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-shipview-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientshipviewid {
            get {
                return this.recipientshipviewidField;
            }
            set {
                this.recipientshipviewidField = value;
                this.RaisePropertyChanged("recipientshipviewid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-shipview-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippershipviewid {
            get {
                return this.shippershipviewidField;
            }
            set {
                this.shippershipviewidField = value;
                this.RaisePropertyChanged("shippershipviewid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("duty-tax-payor-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("contract-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string contractcommitdate {
            get {
                return this.contractcommitdateField;
            }
            set {
                this.contractcommitdateField = value;
                this.RaisePropertyChanged("contractcommitdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("duty-tax-payor-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("dangerous-goods-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Dangerousgoodsgrp dangerousgoodsmd {
            get {
                return this.dangerousgoodsmdField;
            }
            set {
                this.dangerousgoodsmdField = value;
                this.RaisePropertyChanged("dangerousgoodsmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("goods-classification-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string goodsclassificationcode {
            get {
                return this.goodsclassificationcodeField;
            }
            set {
                this.goodsclassificationcodeField = value;
                this.RaisePropertyChanged("goodsclassificationcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ipd-document-tracking-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ipddocumenttrackingnbr {
            get {
                return this.ipddocumenttrackingnbrField;
            }
            set {
                this.ipddocumenttrackingnbrField = value;
                this.RaisePropertyChanged("ipddocumenttrackingnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ipd-document-tracking-nbr-form-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ipddocumenttrackingnbrformid {
            get {
                return this.ipddocumenttrackingnbrformidField;
            }
            set {
                this.ipddocumenttrackingnbrformidField = value;
                this.RaisePropertyChanged("ipddocumenttrackingnbrformid");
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
        [System.Xml.Serialization.XmlElementAttribute("shipment-piece-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentpieceqty {
            get {
                return this.shipmentpieceqtyField;
            }
            set {
                this.shipmentpieceqtyField = value;
                this.RaisePropertyChanged("shipmentpieceqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-piece-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagepieceqty {
            get {
                return this.packagepieceqtyField;
            }
            set {
                this.packagepieceqtyField = value;
                this.RaisePropertyChanged("packagepieceqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("non-shipper-block-visibility-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nonshipperblockvisibilityflag {
            get {
                return this.nonshipperblockvisibilityflagField;
            }
            set {
                this.nonshipperblockvisibilityflagField = value;
                this.RaisePropertyChanged("nonshipperblockvisibilityflag");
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
#pragma warning restore 1591
