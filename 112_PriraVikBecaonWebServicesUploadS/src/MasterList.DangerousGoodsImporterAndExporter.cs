namespace PriraVik.Becaon.WebServices.UploadScan {
    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlElementAttribute("origin-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originstatecode {
            get {
                return this.originstatecodeField;
            }
            set {
                this.originstatecodeField = value;
                this.RaisePropertyChanged("originstatecode");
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-reportable-qty-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsreportableqtyflag {
            get {
                return this.dangergoodsreportableqtyflagField;
            }
            set {
                this.dangergoodsreportableqtyflagField = value;
                this.RaisePropertyChanged("dangergoodsreportableqtyflag");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-subsidiary-risk", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodssubsidiaryrisk {
            get {
                return this.dangergoodssubsidiaryriskField;
            }
            set {
                this.dangergoodssubsidiaryriskField = value;
                this.RaisePropertyChanged("dangergoodssubsidiaryrisk");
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-packing-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodspackinggroup {
            get {
                return this.dangergoodspackinggroupField;
            }
            set {
                this.dangergoodspackinggroupField = value;
                this.RaisePropertyChanged("dangergoodspackinggroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-proper-shipping-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodspropershippingname {
            get {
                return this.dangergoodspropershippingnameField;
            }
            set {
                this.dangergoodspropershippingnameField = value;
                this.RaisePropertyChanged("dangergoodspropershippingname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-technical-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodstechnicalname {
            get {
                return this.dangergoodstechnicalnameField;
            }
            set {
                this.dangergoodstechnicalnameField = value;
                this.RaisePropertyChanged("dangergoodstechnicalname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-number-packages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsnumberpackages {
            get {
                return this.dangergoodsnumberpackagesField;
            }
            set {
                this.dangergoodsnumberpackagesField = value;
                this.RaisePropertyChanged("dangergoodsnumberpackages");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-net-qty-gross-mass", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsnetqtygrossmass {
            get {
                return this.dangergoodsnetqtygrossmassField;
            }
            set {
                this.dangergoodsnetqtygrossmassField = value;
                this.RaisePropertyChanged("dangergoodsnetqtygrossmass");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-cargo-aircraft-only-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodscargoaircraftonlyflag {
            get {
                return this.dangergoodscargoaircraftonlyflagField;
            }
            set {
                this.dangergoodscargoaircraftonlyflagField = value;
                this.RaisePropertyChanged("dangergoodscargoaircraftonlyflag");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-radioactive-label-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsradioactivelabeltype {
            get {
                return this.dangergoodsradioactivelabeltypeField;
            }
            set {
                this.dangergoodsradioactivelabeltypeField = value;
                this.RaisePropertyChanged("dangergoodsradioactivelabeltype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-transport-index", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodstransportindex {
            get {
                return this.dangergoodstransportindexField;
            }
            set {
                this.dangergoodstransportindexField = value;
                this.RaisePropertyChanged("dangergoodstransportindex");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("importer-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importeraccountnumber {
            get {
                return this.importeraccountnumberField;
            }
            set {
                this.importeraccountnumberField = value;
                this.RaisePropertyChanged("importeraccountnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importername {
            get {
                return this.importernameField;
            }
            set {
                this.importernameField = value;
                this.RaisePropertyChanged("importername");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importercompanyname {
            get {
                return this.importercompanynameField;
            }
            set {
                this.importercompanynameField = value;
                this.RaisePropertyChanged("importercompanyname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importeraddressdesc {
            get {
                return this.importeraddressdescField;
            }
            set {
                this.importeraddressdescField = value;
                this.RaisePropertyChanged("importeraddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("addl-importer-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string addlimporteraddressdesc {
            get {
                return this.addlimporteraddressdescField;
            }
            set {
                this.addlimporteraddressdescField = value;
                this.RaisePropertyChanged("addlimporteraddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importercityname {
            get {
                return this.importercitynameField;
            }
            set {
                this.importercitynameField = value;
                this.RaisePropertyChanged("importercityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importerstatecode {
            get {
                return this.importerstatecodeField;
            }
            set {
                this.importerstatecodeField = value;
                this.RaisePropertyChanged("importerstatecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importerpostalcode {
            get {
                return this.importerpostalcodeField;
            }
            set {
                this.importerpostalcodeField = value;
                this.RaisePropertyChanged("importerpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importercountrycode {
            get {
                return this.importercountrycodeField;
            }
            set {
                this.importercountrycodeField = value;
                this.RaisePropertyChanged("importercountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importerphonenumber {
            get {
                return this.importerphonenumberField;
            }
            set {
                this.importerphonenumberField = value;
                this.RaisePropertyChanged("importerphonenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("importer-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string importerid {
            get {
                return this.importeridField;
            }
            set {
                this.importeridField = value;
                this.RaisePropertyChanged("importerid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("purpose-of-shipment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string purposeofshipment {
            get {
                return this.purposeofshipmentField;
            }
            set {
                this.purposeofshipmentField = value;
                this.RaisePropertyChanged("purposeofshipment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("total-ci-line-numbers", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string totalcilinenumbers {
            get {
                return this.totalcilinenumbersField;
            }
            set {
                this.totalcilinenumbersField = value;
                this.RaisePropertyChanged("totalcilinenumbers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shipper-irs-ein-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperirseinnumber {
            get {
                return this.shipperirseinnumberField;
            }
            set {
                this.shipperirseinnumberField = value;
                this.RaisePropertyChanged("shipperirseinnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-irs-ein-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientirseinnumber {
            get {
                return this.recipientirseinnumberField;
            }
            set {
                this.recipientirseinnumberField = value;
                this.RaisePropertyChanged("recipientirseinnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ftsr-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ftsrnumber {
            get {
                return this.ftsrnumberField;
            }
            set {
                this.ftsrnumberField = value;
                this.RaisePropertyChanged("ftsrnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("chargeable-codes-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListChargeablecodesmd chargeablecodesmd {
            get {
                return this.chargeablecodesmdField;
            }
            set {
                this.chargeablecodesmdField = value;
                this.RaisePropertyChanged("chargeablecodesmd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("supply-order-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string supplyordernumber {
            get {
                return this.supplyordernumberField;
            }
            set {
                this.supplyordernumberField = value;
                this.RaisePropertyChanged("supplyordernumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("supply-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string supplycommitdate {
            get {
                return this.supplycommitdateField;
            }
            set {
                this.supplycommitdateField = value;
                this.RaisePropertyChanged("supplycommitdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("current-loc-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentloccityname {
            get {
                return this.currentloccitynameField;
            }
            set {
                this.currentloccitynameField = value;
                this.RaisePropertyChanged("currentloccityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-final-disposition-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevfinaldispositiontimestamp {
            get {
                return this.prevfinaldispositiontimestampField;
            }
            set {
                this.prevfinaldispositiontimestampField = value;
                this.RaisePropertyChanged("prevfinaldispositiontimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("current-loc-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentloccountrycode {
            get {
                return this.currentloccountrycodeField;
            }
            set {
                this.currentloccountrycodeField = value;
                this.RaisePropertyChanged("currentloccountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("current-loc-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentloctype {
            get {
                return this.currentloctypeField;
            }
            set {
                this.currentloctypeField = value;
                this.RaisePropertyChanged("currentloctype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("terms-of-sale", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string termsofsale {
            get {
                return this.termsofsaleField;
            }
            set {
                this.termsofsaleField = value;
                this.RaisePropertyChanged("termsofsale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("purchase-order-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string purchaseordernumber {
            get {
                return this.purchaseordernumberField;
            }
            set {
                this.purchaseordernumberField = value;
                this.RaisePropertyChanged("purchaseordernumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("packing-slip-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packingslipnumber {
            get {
                return this.packingslipnumberField;
            }
            set {
                this.packingslipnumberField = value;
                this.RaisePropertyChanged("packingslipnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("insurance-charge-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string insurancechargeamount {
            get {
                return this.insurancechargeamountField;
            }
            set {
                this.insurancechargeamountField = value;
                this.RaisePropertyChanged("insurancechargeamount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("freight-charge-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string freightchargeamount {
            get {
                return this.freightchargeamountField;
            }
            set {
                this.freightchargeamountField = value;
                this.RaisePropertyChanged("freightchargeamount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("payment-terms", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentterms {
            get {
                return this.paymenttermsField;
            }
            set {
                this.paymenttermsField = value;
                this.RaisePropertyChanged("paymentterms");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exporteraccountnumber {
            get {
                return this.exporteraccountnumberField;
            }
            set {
                this.exporteraccountnumberField = value;
                this.RaisePropertyChanged("exporteraccountnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportername {
            get {
                return this.exporternameField;
            }
            set {
                this.exporternameField = value;
                this.RaisePropertyChanged("exportername");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportercompanyname {
            get {
                return this.exportercompanynameField;
            }
            set {
                this.exportercompanynameField = value;
                this.RaisePropertyChanged("exportercompanyname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exporteraddressdesc {
            get {
                return this.exporteraddressdescField;
            }
            set {
                this.exporteraddressdescField = value;
                this.RaisePropertyChanged("exporteraddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("addl-exporter-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string addlexporteraddressdesc {
            get {
                return this.addlexporteraddressdescField;
            }
            set {
                this.addlexporteraddressdescField = value;
                this.RaisePropertyChanged("addlexporteraddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportercityname {
            get {
                return this.exportercitynameField;
            }
            set {
                this.exportercitynameField = value;
                this.RaisePropertyChanged("exportercityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exporterstatecode {
            get {
                return this.exporterstatecodeField;
            }
            set {
                this.exporterstatecodeField = value;
                this.RaisePropertyChanged("exporterstatecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exporterpostalcode {
            get {
                return this.exporterpostalcodeField;
            }
            set {
                this.exporterpostalcodeField = value;
                this.RaisePropertyChanged("exporterpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportercountrycode {
            get {
                return this.exportercountrycodeField;
            }
            set {
                this.exportercountrycodeField = value;
                this.RaisePropertyChanged("exportercountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exporterphonenumber {
            get {
                return this.exporterphonenumberField;
            }
            set {
                this.exporterphonenumberField = value;
                this.RaisePropertyChanged("exporterphonenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("exporter-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exporterid {
            get {
                return this.exporteridField;
            }
            set {
                this.exporteridField = value;
                this.RaisePropertyChanged("exporterid");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("stat-menu-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string statmenucd {
            get {
                return this.statmenucdField;
            }
            set {
                this.statmenucdField = value;
                this.RaisePropertyChanged("statmenucd");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("package-possession-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagepossessionindicator {
            get {
                return this.packagepossessionindicatorField;
            }
            set {
                this.packagepossessionindicatorField = value;
                this.RaisePropertyChanged("packagepossessionindicator");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("rex-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rextypecode {
            get {
                return this.rextypecodeField;
            }
            set {
                this.rextypecodeField = value;
                this.RaisePropertyChanged("rextypecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("customer-receiving-info-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCustomerreceivinginfogroup customerreceivinginfogroup {
            get {
                return this.customerreceivinginfogroupField;
            }
            set {
                this.customerreceivinginfogroupField = value;
                this.RaisePropertyChanged("customerreceivinginfogroup");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-original-track-item-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codoriginaltrackitemnumber {
            get {
                return this.codoriginaltrackitemnumberField;
            }
            set {
                this.codoriginaltrackitemnumberField = value;
                this.RaisePropertyChanged("codoriginaltrackitemnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cod-original-track-item-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codoriginaltrackitemformcd {
            get {
                return this.codoriginaltrackitemformcdField;
            }
            set {
                this.codoriginaltrackitemformcdField = value;
                this.RaisePropertyChanged("codoriginaltrackitemformcd");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-authorization", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsauthorization {
            get {
                return this.dangergoodsauthorizationField;
            }
            set {
                this.dangergoodsauthorizationField = value;
                this.RaisePropertyChanged("dangergoodsauthorization");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-radionuclide", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsradionuclide {
            get {
                return this.dangergoodsradionuclideField;
            }
            set {
                this.dangergoodsradionuclideField = value;
                this.RaisePropertyChanged("dangergoodsradionuclide");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-form", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsform {
            get {
                return this.dangergoodsformField;
            }
            set {
                this.dangergoodsformField = value;
                this.RaisePropertyChanged("dangergoodsform");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-chemical-formula", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodschemicalformula {
            get {
                return this.dangergoodschemicalformulaField;
            }
            set {
                this.dangergoodschemicalformulaField = value;
                this.RaisePropertyChanged("dangergoodschemicalformula");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("rate-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rateweightuom {
            get {
                return this.rateweightuomField;
            }
            set {
                this.rateweightuomField = value;
                this.RaisePropertyChanged("rateweightuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dim-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimweightuom {
            get {
                return this.dimweightuomField;
            }
            set {
                this.dimweightuomField = value;
                this.RaisePropertyChanged("dimweightuom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pof-scan-product-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofscanproducttype {
            get {
                return this.pofscanproducttypeField;
            }
            set {
                this.pofscanproducttypeField = value;
                this.RaisePropertyChanged("pofscanproducttype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("merchant-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string merchantname {
            get {
                return this.merchantnameField;
            }
            set {
                this.merchantnameField = value;
                this.RaisePropertyChanged("merchantname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("merchant-phone", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string merchantphone {
            get {
                return this.merchantphoneField;
            }
            set {
                this.merchantphoneField = value;
                this.RaisePropertyChanged("merchantphone");
            }
        }
    }
}
