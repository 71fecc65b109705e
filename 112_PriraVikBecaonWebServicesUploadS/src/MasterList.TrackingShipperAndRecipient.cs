namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;


    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlElementAttribute("tracking-item-format-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackingitemformatcd {
            get {
                return this.trackingitemformatcdField;
            }
            set {
                this.trackingitemformatcdField = value;
                this.RaisePropertyChanged("trackingitemformatcd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("airbill-item-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airbillitemnumber {
            get {
                return this.airbillitemnumberField;
            }
            set {
                this.airbillitemnumberField = value;
                this.RaisePropertyChanged("airbillitemnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("airbill-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airbilltypecode {
            get {
                return this.airbilltypecodeField;
            }
            set {
                this.airbilltypecodeField = value;
                this.RaisePropertyChanged("airbilltypecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("babo-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baboindicator {
            get {
                return this.baboindicatorField;
            }
            set {
                this.baboindicatorField = value;
                this.RaisePropertyChanged("baboindicator");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("batch-quantity", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string batchquantity {
            get {
                return this.batchquantityField;
            }
            set {
                this.batchquantityField = value;
                this.RaisePropertyChanged("batchquantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
                this.RaisePropertyChanged("comment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("commitment-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commitmentcode {
            get {
                return this.commitmentcodeField;
            }
            set {
                this.commitmentcodeField = value;
                this.RaisePropertyChanged("commitmentcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivered-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveredaddressdesc {
            get {
                return this.deliveredaddressdescField;
            }
            set {
                this.deliveredaddressdescField = value;
                this.RaisePropertyChanged("deliveredaddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-day-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverydaycode {
            get {
                return this.deliverydaycodeField;
            }
            set {
                this.deliverydaycodeField = value;
                this.RaisePropertyChanged("deliverydaycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverylocationcode {
            get {
                return this.deliverylocationcodeField;
            }
            set {
                this.deliverylocationcodeField = value;
                this.RaisePropertyChanged("deliverylocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryroutenumber {
            get {
                return this.deliveryroutenumberField;
            }
            set {
                this.deliveryroutenumberField = value;
                this.RaisePropertyChanged("deliveryroutenumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("dest-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destpostalcode {
            get {
                return this.destpostalcodeField;
            }
            set {
                this.destpostalcodeField = value;
                this.RaisePropertyChanged("destpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("disposition-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dispositioncode {
            get {
                return this.dispositioncodeField;
            }
            set {
                this.dispositioncodeField = value;
                this.RaisePropertyChanged("dispositioncode");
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
        
        [System.Xml.Serialization.XmlElementAttribute("estimated-delivery-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estimateddeliverytime {
            get {
                return this.estimateddeliverytimeField;
            }
            set {
                this.estimateddeliverytimeField = value;
                this.RaisePropertyChanged("estimateddeliverytime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("hold-at-location-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string holdatlocationpostalcode {
            get {
                return this.holdatlocationpostalcodeField;
            }
            set {
                this.holdatlocationpostalcodeField = value;
                this.RaisePropertyChanged("holdatlocationpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("house-bill-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string housebillnumber {
            get {
                return this.housebillnumberField;
            }
            set {
                this.housebillnumberField = value;
                this.RaisePropertyChanged("housebillnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("master-airbill-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterairbillnumber {
            get {
                return this.masterairbillnumberField;
            }
            set {
                this.masterairbillnumberField = value;
                this.RaisePropertyChanged("masterairbillnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("master-airbill-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterairbilltime {
            get {
                return this.masterairbilltimeField;
            }
            set {
                this.masterairbilltimeField = value;
                this.RaisePropertyChanged("masterairbilltime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("master-airbill-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterairbilltypecode {
            get {
                return this.masterairbilltypecodeField;
            }
            set {
                this.masterairbilltypecodeField = value;
                this.RaisePropertyChanged("masterairbilltypecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("out-of-delivery-area-agent", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string outofdeliveryareaagent {
            get {
                return this.outofdeliveryareaagentField;
            }
            set {
                this.outofdeliveryareaagentField = value;
                this.RaisePropertyChanged("outofdeliveryareaagent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("payment-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamount {
            get {
                return this.paymentamountField;
            }
            set {
                this.paymentamountField = value;
                this.RaisePropertyChanged("paymentamount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pickup-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickuproutenumber {
            get {
                return this.pickuproutenumberField;
            }
            set {
                this.pickuproutenumberField = value;
                this.RaisePropertyChanged("pickuproutenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ramp-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ramplocationcode {
            get {
                return this.ramplocationcodeField;
            }
            set {
                this.ramplocationcodeField = value;
                this.RaisePropertyChanged("ramplocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("reattempted-delivery-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reattempteddeliverytime {
            get {
                return this.reattempteddeliverytimeField;
            }
            set {
                this.reattempteddeliverytimeField = value;
                this.RaisePropertyChanged("reattempteddeliverytime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("received-by-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string receivedbyname {
            get {
                return this.receivedbynameField;
            }
            set {
                this.receivedbynameField = value;
                this.RaisePropertyChanged("receivedbyname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("received-from-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string receivedfromroutenumber {
            get {
                return this.receivedfromroutenumberField;
            }
            set {
                this.receivedfromroutenumberField = value;
                this.RaisePropertyChanged("receivedfromroutenumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("station-eta-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string stationetatime {
            get {
                return this.stationetatimeField;
            }
            set {
                this.stationetatimeField = value;
                this.RaisePropertyChanged("stationetatime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-begin-function-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackbeginfunctiontime {
            get {
                return this.trackbeginfunctiontimeField;
            }
            set {
                this.trackbeginfunctiontimeField = value;
                this.RaisePropertyChanged("trackbeginfunctiontime");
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
        
        [System.Xml.Serialization.XmlElementAttribute("track-end-function-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackendfunctiontime {
            get {
                return this.trackendfunctiontimeField;
            }
            set {
                this.trackendfunctiontimeField = value;
                this.RaisePropertyChanged("trackendfunctiontime");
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
        
        [System.Xml.Serialization.XmlElementAttribute("track-item-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackitemnumber {
            get {
                return this.trackitemnumberField;
            }
            set {
                this.trackitemnumberField = value;
                this.RaisePropertyChanged("trackitemnumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("astra-lbl-scan-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string astralblscanflg {
            get {
                return this.astralblscanflgField;
            }
            set {
                this.astralblscanflgField = value;
                this.RaisePropertyChanged("astralblscanflg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("astra-lbl-prntd-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string astralblprntdflg {
            get {
                return this.astralblprntdflgField;
            }
            set {
                this.astralblprntdflgField = value;
                this.RaisePropertyChanged("astralblprntdflg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delivery-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverydate {
            get {
                return this.deliverydateField;
            }
            set {
                this.deliverydateField = value;
                this.RaisePropertyChanged("deliverydate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("edr-sig-rec-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string edrsigrecnbr {
            get {
                return this.edrsigrecnbrField;
            }
            set {
                this.edrsigrecnbrField = value;
                this.RaisePropertyChanged("edrsigrecnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("edr-line-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string edrlinenbr {
            get {
                return this.edrlinenbrField;
            }
            set {
                this.edrlinenbrField = value;
                this.RaisePropertyChanged("edrlinenbr");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("place-pkg-left", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string placepkgleft {
            get {
                return this.placepkgleftField;
            }
            set {
                this.placepkgleftField = value;
                this.RaisePropertyChanged("placepkgleft");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("reason-refused", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reasonrefused {
            get {
                return this.reasonrefusedField;
            }
            set {
                this.reasonrefusedField = value;
                this.RaisePropertyChanged("reasonrefused");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cond-of-pkg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string condofpkg {
            get {
                return this.condofpkgField;
            }
            set {
                this.condofpkgField = value;
                this.RaisePropertyChanged("condofpkg");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("future-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string futuredate {
            get {
                return this.futuredateField;
            }
            set {
                this.futuredateField = value;
                this.RaisePropertyChanged("futuredate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("begin-delay-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string begindelaytime {
            get {
                return this.begindelaytimeField;
            }
            set {
                this.begindelaytimeField = value;
                this.RaisePropertyChanged("begindelaytime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("delay-reason", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string delayreason {
            get {
                return this.delayreasonField;
            }
            set {
                this.delayreasonField = value;
                this.RaisePropertyChanged("delayreason");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
                this.RaisePropertyChanged("comments");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("customer-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customeraccountnumber {
            get {
                return this.customeraccountnumberField;
            }
            set {
                this.customeraccountnumberField = value;
                this.RaisePropertyChanged("customeraccountnumber");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("corrected-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedaddress {
            get {
                return this.correctedaddressField;
            }
            set {
                this.correctedaddressField = value;
                this.RaisePropertyChanged("correctedaddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("corrected-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedcountrycode {
            get {
                return this.correctedcountrycodeField;
            }
            set {
                this.correctedcountrycodeField = value;
                this.RaisePropertyChanged("correctedcountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("corrected-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedweight {
            get {
                return this.correctedweightField;
            }
            set {
                this.correctedweightField = value;
                this.RaisePropertyChanged("correctedweight");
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
        
        [System.Xml.Serialization.XmlElementAttribute("intl-recipient-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intlrecipientphonenumber {
            get {
                return this.intlrecipientphonenumberField;
            }
            set {
                this.intlrecipientphonenumberField = value;
                this.RaisePropertyChanged("intlrecipientphonenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rev-recipient-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revrecipientphonenumber {
            get {
                return this.revrecipientphonenumberField;
            }
            set {
                this.revrecipientphonenumberField = value;
                this.RaisePropertyChanged("revrecipientphonenumber");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-phone-prefix", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientphoneprefix {
            get {
                return this.recipientphoneprefixField;
            }
            set {
                this.recipientphoneprefixField = value;
                this.RaisePropertyChanged("recipientphoneprefix");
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
        
        [System.Xml.Serialization.XmlElementAttribute("intl-shipper-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intlshipperaddressdesc {
            get {
                return this.intlshipperaddressdescField;
            }
            set {
                this.intlshipperaddressdescField = value;
                this.RaisePropertyChanged("intlshipperaddressdesc");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("intl-shipper-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intlshipperphonenumber {
            get {
                return this.intlshipperphonenumberField;
            }
            set {
                this.intlshipperphonenumberField = value;
                this.RaisePropertyChanged("intlshipperphonenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rev-shipper-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revshipperphonenumber {
            get {
                return this.revshipperphonenumberField;
            }
            set {
                this.revshipperphonenumberField = value;
                this.RaisePropertyChanged("revshipperphonenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-phone-prefix", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperphoneprefix {
            get {
                return this.shipperphoneprefixField;
            }
            set {
                this.shipperphoneprefixField = value;
                this.RaisePropertyChanged("shipperphoneprefix");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("signed-delivery-notice-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string signeddeliverynoticeflag {
            get {
                return this.signeddeliverynoticeflagField;
            }
            set {
                this.signeddeliverynoticeflagField = value;
                this.RaisePropertyChanged("signeddeliverynoticeflag");
            }
        }
    }
}
