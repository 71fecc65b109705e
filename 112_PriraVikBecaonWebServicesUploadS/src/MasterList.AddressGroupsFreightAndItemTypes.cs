namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-address-line-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientaddresslinedesc {
            get {
                return this.codremitrecipientaddresslinedescField;
            }
            set {
                this.codremitrecipientaddresslinedescField = value;
                this.RaisePropertyChanged("codremitrecipientaddresslinedesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientcityname {
            get {
                return this.codremitrecipientcitynameField;
            }
            set {
                this.codremitrecipientcitynameField = value;
                this.RaisePropertyChanged("codremitrecipientcityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientstatecode {
            get {
                return this.codremitrecipientstatecodeField;
            }
            set {
                this.codremitrecipientstatecodeField = value;
                this.RaisePropertyChanged("codremitrecipientstatecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientpostalcode {
            get {
                return this.codremitrecipientpostalcodeField;
            }
            set {
                this.codremitrecipientpostalcodeField = value;
                this.RaisePropertyChanged("codremitrecipientpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientcountrycode {
            get {
                return this.codremitrecipientcountrycodeField;
            }
            set {
                this.codremitrecipientcountrycodeField = value;
                this.RaisePropertyChanged("codremitrecipientcountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-phone-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientphonenbr {
            get {
                return this.codremitrecipientphonenbrField;
            }
            set {
                this.codremitrecipientphonenbrField = value;
                this.RaisePropertyChanged("codremitrecipientphonenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-address-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListBilltoaddressgroup billtoaddressgroup {
            get {
                return this.billtoaddressgroupField;
            }
            set {
                this.billtoaddressgroupField = value;
                this.RaisePropertyChanged("billtoaddressgroup");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtocityname {
            get {
                return this.billtocitynameField;
            }
            set {
                this.billtocitynameField = value;
                this.RaisePropertyChanged("billtocityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtocompanyname {
            get {
                return this.billtocompanynameField;
            }
            set {
                this.billtocompanynameField = value;
                this.RaisePropertyChanged("billtocompanyname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-email-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtoemailaddress {
            get {
                return this.billtoemailaddressField;
            }
            set {
                this.billtoemailaddressField = value;
                this.RaisePropertyChanged("billtoemailaddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-fax-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtofaxnumber {
            get {
                return this.billtofaxnumberField;
            }
            set {
                this.billtofaxnumberField = value;
                this.RaisePropertyChanged("billtofaxnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtoname {
            get {
                return this.billtonameField;
            }
            set {
                this.billtonameField = value;
                this.RaisePropertyChanged("billtoname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-pager-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtopagernumber {
            get {
                return this.billtopagernumberField;
            }
            set {
                this.billtopagernumberField = value;
                this.RaisePropertyChanged("billtopagernumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-phone-ext-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtophoneextnumber {
            get {
                return this.billtophoneextnumberField;
            }
            set {
                this.billtophoneextnumberField = value;
                this.RaisePropertyChanged("billtophoneextnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtophonenumber {
            get {
                return this.billtophonenumberField;
            }
            set {
                this.billtophonenumberField = value;
                this.RaisePropertyChanged("billtophonenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtopostalcode {
            get {
                return this.billtopostalcodeField;
            }
            set {
                this.billtopostalcodeField = value;
                this.RaisePropertyChanged("billtopostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bill-to-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtostatecode {
            get {
                return this.billtostatecodeField;
            }
            set {
                this.billtostatecodeField = value;
                this.RaisePropertyChanged("billtostatecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListRecipientaddressgroup recipientaddressgroup {
            get {
                return this.recipientaddressgroupField;
            }
            set {
                this.recipientaddressgroupField = value;
                this.RaisePropertyChanged("recipientaddressgroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-line-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddresslinenbr {
            get {
                return this.recipientaddresslinenbrField;
            }
            set {
                this.recipientaddresslinenbrField = value;
                this.RaisePropertyChanged("recipientaddresslinenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-line-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddresslinedesc {
            get {
                return this.recipientaddresslinedescField;
            }
            set {
                this.recipientaddresslinedescField = value;
                this.RaisePropertyChanged("recipientaddresslinedesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-email-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientemailaddress {
            get {
                return this.recipientemailaddressField;
            }
            set {
                this.recipientemailaddressField = value;
                this.RaisePropertyChanged("recipientemailaddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-fax-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientfaxnumber {
            get {
                return this.recipientfaxnumberField;
            }
            set {
                this.recipientfaxnumberField = value;
                this.RaisePropertyChanged("recipientfaxnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-pager-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientpagernumber {
            get {
                return this.recipientpagernumberField;
            }
            set {
                this.recipientpagernumberField = value;
                this.RaisePropertyChanged("recipientpagernumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-phone-ext-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientphoneextnbr {
            get {
                return this.recipientphoneextnbrField;
            }
            set {
                this.recipientphoneextnbrField = value;
                this.RaisePropertyChanged("recipientphoneextnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-address-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListShipperaddressgroup shipperaddressgroup {
            get {
                return this.shipperaddressgroupField;
            }
            set {
                this.shipperaddressgroupField = value;
                this.RaisePropertyChanged("shipperaddressgroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-address-line-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperaddresslinenbr {
            get {
                return this.shipperaddresslinenbrField;
            }
            set {
                this.shipperaddresslinenbrField = value;
                this.RaisePropertyChanged("shipperaddresslinenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-address-line-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperaddresslinedesc {
            get {
                return this.shipperaddresslinedescField;
            }
            set {
                this.shipperaddresslinedescField = value;
                this.RaisePropertyChanged("shipperaddresslinedesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-email-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperemailaddress {
            get {
                return this.shipperemailaddressField;
            }
            set {
                this.shipperemailaddressField = value;
                this.RaisePropertyChanged("shipperemailaddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-fax-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperfaxnbr {
            get {
                return this.shipperfaxnbrField;
            }
            set {
                this.shipperfaxnbrField = value;
                this.RaisePropertyChanged("shipperfaxnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-pager-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperpagernbr {
            get {
                return this.shipperpagernbrField;
            }
            set {
                this.shipperpagernbrField = value;
                this.RaisePropertyChanged("shipperpagernbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-phone-ext-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperphoneextnbr {
            get {
                return this.shipperphoneextnbrField;
            }
            set {
                this.shipperphoneextnbrField = value;
                this.RaisePropertyChanged("shipperphoneextnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("freight-shipment-description-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListFreightshipmentdescriptiongroup freightshipmentdescriptiongroup {
            get {
                return this.freightshipmentdescriptiongroupField;
            }
            set {
                this.freightshipmentdescriptiongroupField = value;
                this.RaisePropertyChanged("freightshipmentdescriptiongroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("freight-class-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string freightclasscode {
            get {
                return this.freightclasscodeField;
            }
            set {
                this.freightclasscodeField = value;
                this.RaisePropertyChanged("freightclasscode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("handling-units-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string handlingunitsqty {
            get {
                return this.handlingunitsqtyField;
            }
            set {
                this.handlingunitsqtyField = value;
                this.RaisePropertyChanged("handlingunitsqty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("packaging-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagingcode {
            get {
                return this.packagingcodeField;
            }
            set {
                this.packagingcodeField = value;
                this.RaisePropertyChanged("packagingcode");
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
        
        [System.Xml.Serialization.XmlElementAttribute("nmfc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nmfccode {
            get {
                return this.nmfccodeField;
            }
            set {
                this.nmfccodeField = value;
                this.RaisePropertyChanged("nmfccode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("hazardous-materials-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hazardousmaterialscode {
            get {
                return this.hazardousmaterialscodeField;
            }
            set {
                this.hazardousmaterialscodeField = value;
                this.RaisePropertyChanged("hazardousmaterialscode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bol-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bolnumber {
            get {
                return this.bolnumberField;
            }
            set {
                this.bolnumberField = value;
                this.RaisePropertyChanged("bolnumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("volume-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string volumeqty {
            get {
                return this.volumeqtyField;
            }
            set {
                this.volumeqtyField = value;
                this.RaisePropertyChanged("volumeqty");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("volume-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string volumeuom {
            get {
                return this.volumeuomField;
            }
            set {
                this.volumeuomField = value;
                this.RaisePropertyChanged("volumeuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-end-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryenddate {
            get {
                return this.deliveryenddateField;
            }
            set {
                this.deliveryenddateField = value;
                this.RaisePropertyChanged("deliveryenddate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-start-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverystartdate {
            get {
                return this.deliverystartdateField;
            }
            set {
                this.deliverystartdateField = value;
                this.RaisePropertyChanged("deliverystartdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-end-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryendtime {
            get {
                return this.deliveryendtimeField;
            }
            set {
                this.deliveryendtimeField = value;
                this.RaisePropertyChanged("deliveryendtime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-start-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverystarttime {
            get {
                return this.deliverystarttimeField;
            }
            set {
                this.deliverystarttimeField = value;
                this.RaisePropertyChanged("deliverystarttime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("deliver-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string delivertypecode {
            get {
                return this.delivertypecodeField;
            }
            set {
                this.delivertypecodeField = value;
                this.RaisePropertyChanged("delivertypecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-instructions-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string specialinstructionsdesc {
            get {
                return this.specialinstructionsdescField;
            }
            set {
                this.specialinstructionsdescField = value;
                this.RaisePropertyChanged("specialinstructionsdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("liability-coverage-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string liabilitycoverageamount {
            get {
                return this.liabilitycoverageamountField;
            }
            set {
                this.liabilitycoverageamountField = value;
                this.RaisePropertyChanged("liabilitycoverageamount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("liability-coverage-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string liabilitycoverageuom {
            get {
                return this.liabilitycoverageuomField;
            }
            set {
                this.liabilitycoverageuomField = value;
                this.RaisePropertyChanged("liabilitycoverageuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("liability-coverage-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string liabilitycoveragecurrencycode {
            get {
                return this.liabilitycoveragecurrencycodeField;
            }
            set {
                this.liabilitycoveragecurrencycodeField = value;
                this.RaisePropertyChanged("liabilitycoveragecurrencycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("liability-coverage-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string liabilitycoveragetypecode {
            get {
                return this.liabilitycoveragetypecodeField;
            }
            set {
                this.liabilitycoveragetypecodeField = value;
                this.RaisePropertyChanged("liabilitycoveragetypecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("payment-collection-terms-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentcollectiontermscode {
            get {
                return this.paymentcollectiontermscodeField;
            }
            set {
                this.paymentcollectiontermscodeField = value;
                this.RaisePropertyChanged("paymentcollectiontermscode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-services-payer-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListSpecialhandlingservicespayergroup specialhandlingservicespayergroup {
            get {
                return this.specialhandlingservicespayergroupField;
            }
            set {
                this.specialhandlingservicespayergroupField = value;
                this.RaisePropertyChanged("specialhandlingservicespayergroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-services-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string specialhandlingservicescode {
            get {
                return this.specialhandlingservicescodeField;
            }
            set {
                this.specialhandlingservicescodeField = value;
                this.RaisePropertyChanged("specialhandlingservicescode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-services-payer-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string specialhandlingservicespayercode {
            get {
                return this.specialhandlingservicespayercodeField;
            }
            set {
                this.specialhandlingservicespayercodeField = value;
                this.RaisePropertyChanged("specialhandlingservicespayercode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipment-declared-value-unit-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentdeclaredvalueunitdesc {
            get {
                return this.shipmentdeclaredvalueunitdescField;
            }
            set {
                this.shipmentdeclaredvalueunitdescField = value;
                this.RaisePropertyChanged("shipmentdeclaredvalueunitdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-payment-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitpaymentcode {
            get {
                return this.codremitpaymentcodeField;
            }
            set {
                this.codremitpaymentcodeField = value;
                this.RaisePropertyChanged("codremitpaymentcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-coverage-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokercoveragetypecd {
            get {
                return this.brokercoveragetypecdField;
            }
            set {
                this.brokercoveragetypecdField = value;
                this.RaisePropertyChanged("brokercoveragetypecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-detail-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListBrokerdetailgroup brokerdetailgroup {
            get {
                return this.brokerdetailgroupField;
            }
            set {
                this.brokerdetailgroupField = value;
                this.RaisePropertyChanged("brokerdetailgroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("binary-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListBinarygroup binarygroup {
            get {
                return this.binarygroupField;
            }
            set {
                this.binarygroupField = value;
                this.RaisePropertyChanged("binarygroup");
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
    public partial class MasterListSpecialhandlingcdgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class MasterListMpstrackingitemnbrgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] mpstrackingitemnbrField;
        
        [System.Xml.Serialization.XmlElementAttribute("Lannevel-tracking-item-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Mpstrackingitemnbr {
            get {
                return this.mpstrackingitemnbrField;
            }
            set {
                this.mpstrackingitemnbrField = value;
                this.RaisePropertyChanged("Mpstrackingitemnbr");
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
    public partial class MasterListChargeablecodes : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] chargeablecodescdField;
        
        [System.Xml.Serialization.XmlElementAttribute("Chargeable-codes-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Chargeablecodescd {
            get {
                return this.chargeablecodescdField;
            }
            set {
                this.chargeablecodescdField = value;
                this.RaisePropertyChanged("Chargeablecodescd");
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
    public partial class MasterListAssoctrackingnumbermd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Assoctrackingnumbergrp[] assoctrackingnumbergrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Assoc-tracking-number-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Assoctrackingnumbergrp[] Assoctrackingnumbergrp {
            get {
                return this.assoctrackingnumbergrpField;
            }
            set {
                this.assoctrackingnumbergrpField = value;
                this.RaisePropertyChanged("Assoctrackingnumbergrp");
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
    public partial class MasterListCustcontactmd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Customercontactgrp[] customercontactgrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Customer-contact-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Customercontactgrp[] Customercontactgrp {
            get {
                return this.customercontactgrpField;
            }
            set {
                this.customercontactgrpField = value;
                this.RaisePropertyChanged("Customercontactgrp");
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
    public partial class MasterListAwbcommoditylineitemmd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AWBcommoditylineitemgrp[] aWBcommoditylineitemgrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("AWB-commodity-line-item-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public AWBcommoditylineitemgrp[] AWBcommoditylineitemgrp {
            get {
                return this.aWBcommoditylineitemgrpField;
            }
            set {
                this.aWBcommoditylineitemgrpField = value;
                this.RaisePropertyChanged("AWBcommoditylineitemgrp");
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
