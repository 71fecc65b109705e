namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    /// <remarks/>
    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("emerge-pkg-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string emergepkgcount {
            get {
                return this.emergepkgcountField;
            }
            set {
                this.emergepkgcountField = value;
                this.RaisePropertyChanged("emergepkgcount");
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
        [System.Xml.Serialization.XmlElementAttribute("error-flag-codes-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Errorcodesgrp errorflagcodesmd {
            get {
                return this.errorflagcodesmdField;
            }
            set {
                this.errorflagcodesmdField = value;
                this.RaisePropertyChanged("errorflagcodesmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("event-timestamp-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Timestampsgrp eventtimestampmd {
            get {
                return this.eventtimestampmdField;
            }
            set {
                this.eventtimestampmdField = value;
                this.RaisePropertyChanged("eventtimestampmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-service-reroute-request", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packageservicererouterequest {
            get {
                return this.packageservicererouterequestField;
            }
            set {
                this.packageservicererouterequestField = value;
                this.RaisePropertyChanged("packageservicererouterequest");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sep-reject-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string seprejectcode {
            get {
                return this.seprejectcodeField;
            }
            set {
                this.seprejectcodeField = value;
                this.RaisePropertyChanged("seprejectcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("return-track-item-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returntrackitemnumber {
            get {
                return this.returntrackitemnumberField;
            }
            set {
                this.returntrackitemnumberField = value;
                this.RaisePropertyChanged("returntrackitemnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("return-package-authorization-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returnpackageauthorizationname {
            get {
                return this.returnpackageauthorizationnameField;
            }
            set {
                this.returnpackageauthorizationnameField = value;
                this.RaisePropertyChanged("returnpackageauthorizationname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-requested-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("shared-employee-number-org-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedemployeenumberorgcode {
            get {
                return this.sharedemployeenumberorgcodeField;
            }
            set {
                this.sharedemployeenumberorgcodeField = value;
                this.RaisePropertyChanged("sharedemployeenumberorgcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-state-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagestateindicator {
            get {
                return this.packagestateindicatorField;
            }
            set {
                this.packagestateindicatorField = value;
                this.RaisePropertyChanged("packagestateindicator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("transportation-charge-payor-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string transportationchargepayorcode {
            get {
                return this.transportationchargepayorcodeField;
            }
            set {
                this.transportationchargepayorcodeField = value;
                this.RaisePropertyChanged("transportationchargepayorcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ecco-comment-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eccocommentcode {
            get {
                return this.eccocommentcodeField;
            }
            set {
                this.eccocommentcodeField = value;
                this.RaisePropertyChanged("eccocommentcode");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cons-built-at-location-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consbuiltatlocationflag {
            get {
                return this.consbuiltatlocationflagField;
            }
            set {
                this.consbuiltatlocationflagField = value;
                this.RaisePropertyChanged("consbuiltatlocationflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("complaint-queue-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string complaintqueuetypecd {
            get {
                return this.complaintqueuetypecdField;
            }
            set {
                this.complaintqueuetypecdField = value;
                this.RaisePropertyChanged("complaintqueuetypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-astra-label-tracking-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtastralabeltrackingnbr {
            get {
                return this.msrtastralabeltrackingnbrField;
            }
            set {
                this.msrtastralabeltrackingnbrField = value;
                this.RaisePropertyChanged("msrtastralabeltrackingnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-astra-label-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtastralabelformcd {
            get {
                return this.msrtastralabelformcdField;
            }
            set {
                this.msrtastralabelformcdField = value;
                this.RaisePropertyChanged("msrtastralabelformcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-astra-dest-country-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtastradestcountrycd {
            get {
                return this.msrtastradestcountrycdField;
            }
            set {
                this.msrtastradestcountrycdField = value;
                this.RaisePropertyChanged("msrtastradestcountrycd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-astra-dest-postal-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtastradestpostalcd {
            get {
                return this.msrtastradestpostalcdField;
            }
            set {
                this.msrtastradestpostalcdField = value;
                this.RaisePropertyChanged("msrtastradestpostalcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-city-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestcitycd {
            get {
                return this.msrtawbdestcitycdField;
            }
            set {
                this.msrtawbdestcitycdField = value;
                this.RaisePropertyChanged("msrtawbdestcitycd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestcityname {
            get {
                return this.msrtawbdestcitynameField;
            }
            set {
                this.msrtawbdestcitynameField = value;
                this.RaisePropertyChanged("msrtawbdestcityname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-postal-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestpostalcd {
            get {
                return this.msrtawbdestpostalcdField;
            }
            set {
                this.msrtawbdestpostalcdField = value;
                this.RaisePropertyChanged("msrtawbdestpostalcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdeststatecd {
            get {
                return this.msrtawbdeststatecdField;
            }
            set {
                this.msrtawbdeststatecdField = value;
                this.RaisePropertyChanged("msrtawbdeststatecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-country-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestcountrycd {
            get {
                return this.msrtawbdestcountrycdField;
            }
            set {
                this.msrtawbdestcountrycdField = value;
                this.RaisePropertyChanged("msrtawbdestcountrycd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-dest-postal-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectdestpostalcd {
            get {
                return this.msrtcorrectdestpostalcdField;
            }
            set {
                this.msrtcorrectdestpostalcdField = value;
                this.RaisePropertyChanged("msrtcorrectdestpostalcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-dest-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectdeststatecd {
            get {
                return this.msrtcorrectdeststatecdField;
            }
            set {
                this.msrtcorrectdeststatecdField = value;
                this.RaisePropertyChanged("msrtcorrectdeststatecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-dest-city-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectdestcitycd {
            get {
                return this.msrtcorrectdestcitycdField;
            }
            set {
                this.msrtcorrectdestcitycdField = value;
                this.RaisePropertyChanged("msrtcorrectdestcitycd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-manual-ursa-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectmanualursacd {
            get {
                return this.msrtcorrectmanualursacdField;
            }
            set {
                this.msrtcorrectmanualursacdField = value;
                this.RaisePropertyChanged("msrtcorrectmanualursacd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-cons-dest-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectconsdestlocid {
            get {
                return this.msrtcorrectconsdestlocidField;
            }
            set {
                this.msrtcorrectconsdestlocidField = value;
                this.RaisePropertyChanged("msrtcorrectconsdestlocid");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("origin-disaster-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string origindisastercode {
            get {
                return this.origindisastercodeField;
            }
            set {
                this.origindisastercodeField = value;
                this.RaisePropertyChanged("origindisastercode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dest-disaster-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destdisastercode {
            get {
                return this.destdisastercodeField;
            }
            set {
                this.destdisastercodeField = value;
                this.RaisePropertyChanged("destdisastercode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-delay-code-used", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofdelaycodeused {
            get {
                return this.pofdelaycodeusedField;
            }
            set {
                this.pofdelaycodeusedField = value;
                this.RaisePropertyChanged("pofdelaycodeused");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("final-disposition-status-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldispositionstatuscode {
            get {
                return this.finaldispositionstatuscodeField;
            }
            set {
                this.finaldispositionstatuscodeField = value;
                this.RaisePropertyChanged("finaldispositionstatuscode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-line-item-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCustomerlineitemmd customerlineitemmd {
            get {
                return this.customerlineitemmdField;
            }
            set {
                this.customerlineitemmdField = value;
                this.RaisePropertyChanged("customerlineitemmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("carrier-oid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string carrieroid {
            get {
                return this.carrieroidField;
            }
            set {
                this.carrieroidField = value;
                this.RaisePropertyChanged("carrieroid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-requested-amt-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cod-collected-amt-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("carrier-company-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string carriercompanycode {
            get {
                return this.carriercompanycodeField;
            }
            set {
                this.carriercompanycodeField = value;
                this.RaisePropertyChanged("carriercompanycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("revenue-activity-cycle-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revenueactivitycyclenumber {
            get {
                return this.revenueactivitycyclenumberField;
            }
            set {
                this.revenueactivitycyclenumberField = value;
                this.RaisePropertyChanged("revenueactivitycyclenumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("revenue-stage-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revenuestagecode {
            get {
                return this.revenuestagecodeField;
            }
            set {
                this.revenuestagecodeField = value;
                this.RaisePropertyChanged("revenuestagecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-folder-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string documentfolderid {
            get {
                return this.documentfolderidField;
            }
            set {
                this.documentfolderidField = value;
                this.RaisePropertyChanged("documentfolderid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-detail-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListDocumentdetailgroup documentdetailgroup {
            get {
                return this.documentdetailgroupField;
            }
            set {
                this.documentdetailgroupField = value;
                this.RaisePropertyChanged("documentdetailgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-document-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DocumentEnhancement packagedocumentenhancement {
            get {
                return this.packagedocumentenhancementField;
            }
            set {
                this.packagedocumentenhancementField = value;
                this.RaisePropertyChanged("packagedocumentenhancement");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-weight-uom-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerweightuomcode {
            get {
                return this.customerweightuomcodeField;
            }
            set {
                this.customerweightuomcodeField = value;
                this.RaisePropertyChanged("customerweightuomcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("paperwork-pulled-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paperworkpulledflag {
            get {
                return this.paperworkpulledflagField;
            }
            set {
                this.paperworkpulledflagField = value;
                this.RaisePropertyChanged("paperworkpulledflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-national-acct-number-sub-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippernationalacctnumbersubgrp {
            get {
                return this.shippernationalacctnumbersubgrpField;
            }
            set {
                this.shippernationalacctnumbersubgrpField = value;
                this.RaisePropertyChanged("shippernationalacctnumbersubgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-national-acct-number-sub-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientnationalacctnumbersubgrp {
            get {
                return this.recipientnationalacctnumbersubgrpField;
            }
            set {
                this.recipientnationalacctnumbersubgrpField = value;
                this.RaisePropertyChanged("recipientnationalacctnumbersubgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bill-to-national-acct-number-sub-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtonationalacctnumbersubgrp {
            get {
                return this.billtonationalacctnumbersubgrpField;
            }
            set {
                this.billtonationalacctnumbersubgrpField = value;
                this.RaisePropertyChanged("billtonationalacctnumbersubgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("event-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventcompanyname {
            get {
                return this.eventcompanynameField;
            }
            set {
                this.eventcompanynameField = value;
                this.RaisePropertyChanged("eventcompanyname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-number-packages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryicenumberpackages {
            get {
                return this.dryicenumberpackagesField;
            }
            set {
                this.dryicenumberpackagesField = value;
                this.RaisePropertyChanged("dryicenumberpackages");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("adjusted-date-for-iib-reporting", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string adjusteddateforiibreporting {
            get {
                return this.adjusteddateforiibreportingField;
            }
            set {
                this.adjusteddateforiibreportingField = value;
                this.RaisePropertyChanged("adjusteddateforiibreporting");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packageweight {
            get {
                return this.packageweightField;
            }
            set {
                this.packageweightField = value;
                this.RaisePropertyChanged("packageweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dimensional-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionalweight {
            get {
                return this.dimensionalweightField;
            }
            set {
                this.dimensionalweightField = value;
                this.RaisePropertyChanged("dimensionalweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sep-ned-function-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListSepnedfunctioncodearray sepnedfunctioncodearray {
            get {
                return this.sepnedfunctioncodearrayField;
            }
            set {
                this.sepnedfunctioncodearrayField = value;
                this.RaisePropertyChanged("sepnedfunctioncodearray");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string documentsourcecd {
            get {
                return this.documentsourcecdField;
            }
            set {
                this.documentsourcecdField = value;
                this.RaisePropertyChanged("documentsourcecd");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("astra-label-data-sans-track-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string astralabeldatasanstracknbr {
            get {
                return this.astralabeldatasanstracknbrField;
            }
            set {
                this.astralabeldatasanstracknbrField = value;
                this.RaisePropertyChanged("astralabeldatasanstracknbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("svc-commit-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string svccommittimestamp {
            get {
                return this.svccommittimestampField;
            }
            set {
                this.svccommittimestampField = value;
                this.RaisePropertyChanged("svccommittimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-expected-delivery-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerexpecteddeliverydate {
            get {
                return this.customerexpecteddeliverydateField;
            }
            set {
                this.customerexpecteddeliverydateField = value;
                this.RaisePropertyChanged("customerexpecteddeliverydate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("emerge-shipment-broken", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string emergeshipmentbroken {
            get {
                return this.emergeshipmentbrokenField;
            }
            set {
                this.emergeshipmentbrokenField = value;
                this.RaisePropertyChanged("emergeshipmentbroken");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string documentformcd {
            get {
                return this.documentformcdField;
            }
            set {
                this.documentformcdField = value;
                this.RaisePropertyChanged("documentformcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-type-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicetypedescription {
            get {
                return this.servicetypedescriptionField;
            }
            set {
                this.servicetypedescriptionField = value;
                this.RaisePropertyChanged("servicetypedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-cd-descr-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListSpecialhandlingcddescrgrp specialhandlingcddescrgrp {
            get {
                return this.specialhandlingcddescrgrpField;
            }
            set {
                this.specialhandlingcddescrgrpField = value;
                this.RaisePropertyChanged("specialhandlingcddescrgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-location-code-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverylocationcodedescription {
            get {
                return this.deliverylocationcodedescriptionField;
            }
            set {
                this.deliverylocationcodedescriptionField = value;
                this.RaisePropertyChanged("deliverylocationcodedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-type-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymenttypedescription {
            get {
                return this.paymenttypedescriptionField;
            }
            set {
                this.paymenttypedescriptionField = value;
                this.RaisePropertyChanged("paymenttypedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scan-type-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string scantypedescription {
            get {
                return this.scantypedescriptionField;
            }
            set {
                this.scantypedescriptionField = value;
                this.RaisePropertyChanged("scantypedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("stat-scan-code-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string statscancodedescription {
            get {
                return this.statscancodedescriptionField;
            }
            set {
                this.statscancodedescriptionField = value;
                this.RaisePropertyChanged("statscancodedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rex-scan-code-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rexscancodedescription {
            get {
                return this.rexscancodedescriptionField;
            }
            set {
                this.rexscancodedescriptionField = value;
                this.RaisePropertyChanged("rexscancodedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mis-scan-code-description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string misscancodedescription {
            get {
                return this.misscancodedescriptionField;
            }
            set {
                this.misscancodedescriptionField = value;
                this.RaisePropertyChanged("misscancodedescription");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-city-zip-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackcityzipcode {
            get {
                return this.trackcityzipcodeField;
            }
            set {
                this.trackcityzipcodeField = value;
                this.RaisePropertyChanged("trackcityzipcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackstatecode {
            get {
                return this.trackstatecodeField;
            }
            set {
                this.trackstatecodeField = value;
                this.RaisePropertyChanged("trackstatecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackcountrycode {
            get {
                return this.trackcountrycodeField;
            }
            set {
                this.trackcountrycodeField = value;
                this.RaisePropertyChanged("trackcountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaytypecd {
            get {
                return this.servicedelaytypecdField;
            }
            set {
                this.servicedelaytypecdField = value;
                this.RaisePropertyChanged("servicedelaytypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-city", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaycity {
            get {
                return this.servicedelaycityField;
            }
            set {
                this.servicedelaycityField = value;
                this.RaisePropertyChanged("servicedelaycity");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-country", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaycountry {
            get {
                return this.servicedelaycountryField;
            }
            set {
                this.servicedelaycountryField = value;
                this.RaisePropertyChanged("servicedelaycountry");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaydate {
            get {
                return this.servicedelaydateField;
            }
            set {
                this.servicedelaydateField = value;
                this.RaisePropertyChanged("servicedelaydate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-length", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaylength {
            get {
                return this.servicedelaylengthField;
            }
            set {
                this.servicedelaylengthField = value;
                this.RaisePropertyChanged("servicedelaylength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cvt28x-state-management-blob", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cvt28xstatemanagementblob {
            get {
                return this.cvt28xstatemanagementblobField;
            }
            set {
                this.cvt28xstatemanagementblobField = value;
                this.RaisePropertyChanged("cvt28xstatemanagementblob");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cos2-approved-commit-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2approvedcommitflag {
            get {
                return this.cos2approvedcommitflagField;
            }
            set {
                this.cos2approvedcommitflagField = value;
                this.RaisePropertyChanged("cos2approvedcommitflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cos2-commit-parms-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public COS2commitparmsgrp cos2commitparmsmd {
            get {
                return this.cos2commitparmsmdField;
            }
            set {
                this.cos2commitparmsmdField = value;
                this.RaisePropertyChanged("cos2commitparmsmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("c2001-arbitrary-assignment-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string c2001arbitraryassignmentflag {
            get {
                return this.c2001arbitraryassignmentflagField;
            }
            set {
                this.c2001arbitraryassignmentflagField = value;
                this.RaisePropertyChanged("c2001arbitraryassignmentflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedshipmentweight {
            get {
                return this.correctedshipmentweightField;
            }
            set {
                this.correctedshipmentweightField = value;
                this.RaisePropertyChanged("correctedshipmentweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedpackageweight {
            get {
                return this.correctedpackageweightField;
            }
            set {
                this.correctedpackageweightField = value;
                this.RaisePropertyChanged("correctedpackageweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-shipment-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedshipmentweightuom {
            get {
                return this.correctedshipmentweightuomField;
            }
            set {
                this.correctedshipmentweightuomField = value;
                this.RaisePropertyChanged("correctedshipmentweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedpackageweightuom {
            get {
                return this.correctedpackageweightuomField;
            }
            set {
                this.correctedpackageweightuomField = value;
                this.RaisePropertyChanged("correctedpackageweightuom");
            }
        }
    }
}
