namespace PriraVik.Becaon.WebServices.UploadScan {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    public class POFEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string prevformcodeField;
        
        private string rdlminuteqtyField;
        
        private string finalpofflagField;
        
        private string prevpoftmstampField;
        
        private string vanemployeenumberField;
        
        private string destpostalcodeField;
        
        private string employeenumberField;
        
        private string trackexceptioncodeField;
        
        private string paymenttypeField;
        
        private string customeraccountnumberField;
        
        private string sequencenbrField;
        
        private string poflocField;
        
        private string poffaildateField;
        
        private string pofempnbrField;
        
        private string pofcauseField;
        
        private string pofcategorycodeField;
        
        private string famissortdelaydateField;
        
        private string famissortdelaytimeqtyField;
        
        private string destinationcitynameField;
        
        private string destinationstatecodeField;
        
        private string shipperreleaseflagField;
        
        private string commodityField;
        
        private string serviceareaField;
        
        private string originpostalcodeField;
        
        private string thirdpartyaccountnumberField;
        
        private string dmhpkgcreatetmstpField;
        
        private string pofclassField;
        
        private string pofprevscanloccodeField;
        
        private string pofnextscanloccodeField;
        
        private string pofstepcodeField;
        
        private string pofstepcodegroupField;
        
        private string pofstepcodesectionField;
        
        private string pofstepcoderuleField;
        
        private string pofnfdgroupField;
        
        private string pofnfdsectionField;
        
        private string sharedcategorycodeField;
        
        private string sharedcausecodeField;
        
        private string sharedprevscanloccodeField;
        
        private string sharedloccodeField;
        
        private string sharednextscanloccodeField;
        
        private string sharedemployeenumberField;
        
        private string sharedstepcodeField;
        
        private string sharedgroupField;
        
        private string sharedsectionField;
        
        private string sharedruleField;
        
        private string sharedfaildateField;
        
        private string cagereasoncodeField;
        
        private string sortdelayloccodeField;
        
        private string pofshipdateField;
        
        private string poftimestampField;
        
        private string finaldispositiontimestampField;
        
        private string firstattempttimestampField;
        
        private string locdatecombosField;
        
        private string prevlocdatecombosField;
        
        private string prevoriginlocationField;
        
        private string prevdestinationlocationField;
        
        private string prevshipdateField;
        
        private string prevcommitmentField;
        
        private string prevproducttypeField;
        
        private string prevpofclassField;
        
        private string prevcategoryField;
        
        private string prevcauseField;
        
        private string sharedprevcategoryField;
        
        private string sharedprevcauseField;
        
        private string prevlocationField;
        
        private string prevdateField;
        
        private string sharedprevlocationField;
        
        private string sharedprevdateField;
        
        private string prevspecialhandling1Field;
        
        private string prevspecialhandling2Field;
        
        private string prevspecialhandling3Field;
        
        private string prevspecialhandling4Field;
        
        private string poforiginlocationField;
        
        private string pofdestinationlocationField;
        
        private string pofintlproductField;
        
        private string siptimestampField;
        
        private string vantimestampField;
        
        private string damagedrtsflagField;
        
        private string gnslexclusionflagField;
        
        private string paymentmethodcodeField;
        
        private string paymentpayorcodeField;
        
        private string pofempnbrorgcodeField;
        
        private string origincitynameField;
        
        private string originstatecodeField;
        
        private string prevfinaldispositiontimestampField;
        
        private string statmenucdField;
        
        private string internationalcommitcalcflagField;
        
        private string pofscanproducttypeField;
        
        private string sharedemployeenumberorgcodeField;
        
        private string origindisastercodeField;
        
        private string destdisastercodeField;
        
        private string pofdelaycodeusedField;
        
        private string finaldispositionstatuscodeField;
        
        private string siplocationField;
        
        private string vanlocationField;
        
        private POFEnhancementPreviousspecialhandlingcdarray previousspecialhandlingcdarrayField;
        
        private string gnslservicecdField;
        
        private string prevalphaservicetypeField;
        
        private string alphaservicetypeField;
        
        private string mbgexclusionreasoncodeField;
        
        private SQIgrp sqigroupField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-form-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevformcode {
            get {
                return this.prevformcodeField;
            }
            set {
                this.prevformcodeField = value;
                this.RaisePropertyChanged("prevformcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rdl-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rdlminuteqty {
            get {
                return this.rdlminuteqtyField;
            }
            set {
                this.rdlminuteqtyField = value;
                this.RaisePropertyChanged("rdlminuteqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("final-pof-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finalpofflag {
            get {
                return this.finalpofflagField;
            }
            set {
                this.finalpofflagField = value;
                this.RaisePropertyChanged("finalpofflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-pof-tmstamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevpoftmstamp {
            get {
                return this.prevpoftmstampField;
            }
            set {
                this.prevpoftmstampField = value;
                this.RaisePropertyChanged("prevpoftmstamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("van-employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vanemployeenumber {
            get {
                return this.vanemployeenumberField;
            }
            set {
                this.vanemployeenumberField = value;
                this.RaisePropertyChanged("vanemployeenumber");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sequencenbr {
            get {
                return this.sequencenbrField;
            }
            set {
                this.sequencenbrField = value;
                this.RaisePropertyChanged("sequencenbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-loc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofloc {
            get {
                return this.poflocField;
            }
            set {
                this.poflocField = value;
                this.RaisePropertyChanged("pofloc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-fail-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poffaildate {
            get {
                return this.poffaildateField;
            }
            set {
                this.poffaildateField = value;
                this.RaisePropertyChanged("poffaildate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-emp-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofempnbr {
            get {
                return this.pofempnbrField;
            }
            set {
                this.pofempnbrField = value;
                this.RaisePropertyChanged("pofempnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofcause {
            get {
                return this.pofcauseField;
            }
            set {
                this.pofcauseField = value;
                this.RaisePropertyChanged("pofcause");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-category-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofcategorycode {
            get {
                return this.pofcategorycodeField;
            }
            set {
                this.pofcategorycodeField = value;
                this.RaisePropertyChanged("pofcategorycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("famis-sort-delay-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famissortdelaydate {
            get {
                return this.famissortdelaydateField;
            }
            set {
                this.famissortdelaydateField = value;
                this.RaisePropertyChanged("famissortdelaydate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("famis-sort-delay-time-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famissortdelaytimeqty {
            get {
                return this.famissortdelaytimeqtyField;
            }
            set {
                this.famissortdelaytimeqtyField = value;
                this.RaisePropertyChanged("famissortdelaytimeqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("destination-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destinationcityname {
            get {
                return this.destinationcitynameField;
            }
            set {
                this.destinationcitynameField = value;
                this.RaisePropertyChanged("destinationcityname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("destination-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destinationstatecode {
            get {
                return this.destinationstatecodeField;
            }
            set {
                this.destinationstatecodeField = value;
                this.RaisePropertyChanged("destinationstatecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipper-release-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperreleaseflag {
            get {
                return this.shipperreleaseflagField;
            }
            set {
                this.shipperreleaseflagField = value;
                this.RaisePropertyChanged("shipperreleaseflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commodity {
            get {
                return this.commodityField;
            }
            set {
                this.commodityField = value;
                this.RaisePropertyChanged("commodity");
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
        [System.Xml.Serialization.XmlElementAttribute("origin-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originpostalcode {
            get {
                return this.originpostalcodeField;
            }
            set {
                this.originpostalcodeField = value;
                this.RaisePropertyChanged("originpostalcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("third-party-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string thirdpartyaccountnumber {
            get {
                return this.thirdpartyaccountnumberField;
            }
            set {
                this.thirdpartyaccountnumberField = value;
                this.RaisePropertyChanged("thirdpartyaccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dmh-pkg-create-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dmhpkgcreatetmstp {
            get {
                return this.dmhpkgcreatetmstpField;
            }
            set {
                this.dmhpkgcreatetmstpField = value;
                this.RaisePropertyChanged("dmhpkgcreatetmstp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofclass {
            get {
                return this.pofclassField;
            }
            set {
                this.pofclassField = value;
                this.RaisePropertyChanged("pofclass");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-prev-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofprevscanloccode {
            get {
                return this.pofprevscanloccodeField;
            }
            set {
                this.pofprevscanloccodeField = value;
                this.RaisePropertyChanged("pofprevscanloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-next-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofnextscanloccode {
            get {
                return this.pofnextscanloccodeField;
            }
            set {
                this.pofnextscanloccodeField = value;
                this.RaisePropertyChanged("pofnextscanloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-step-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofstepcode {
            get {
                return this.pofstepcodeField;
            }
            set {
                this.pofstepcodeField = value;
                this.RaisePropertyChanged("pofstepcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-step-code-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofstepcodegroup {
            get {
                return this.pofstepcodegroupField;
            }
            set {
                this.pofstepcodegroupField = value;
                this.RaisePropertyChanged("pofstepcodegroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-step-code-section", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofstepcodesection {
            get {
                return this.pofstepcodesectionField;
            }
            set {
                this.pofstepcodesectionField = value;
                this.RaisePropertyChanged("pofstepcodesection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-step-code-rule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofstepcoderule {
            get {
                return this.pofstepcoderuleField;
            }
            set {
                this.pofstepcoderuleField = value;
                this.RaisePropertyChanged("pofstepcoderule");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-nfd-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofnfdgroup {
            get {
                return this.pofnfdgroupField;
            }
            set {
                this.pofnfdgroupField = value;
                this.RaisePropertyChanged("pofnfdgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-nfd-section", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofnfdsection {
            get {
                return this.pofnfdsectionField;
            }
            set {
                this.pofnfdsectionField = value;
                this.RaisePropertyChanged("pofnfdsection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-category-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedcategorycode {
            get {
                return this.sharedcategorycodeField;
            }
            set {
                this.sharedcategorycodeField = value;
                this.RaisePropertyChanged("sharedcategorycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-cause-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedcausecode {
            get {
                return this.sharedcausecodeField;
            }
            set {
                this.sharedcausecodeField = value;
                this.RaisePropertyChanged("sharedcausecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevscanloccode {
            get {
                return this.sharedprevscanloccodeField;
            }
            set {
                this.sharedprevscanloccodeField = value;
                this.RaisePropertyChanged("sharedprevscanloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedloccode {
            get {
                return this.sharedloccodeField;
            }
            set {
                this.sharedloccodeField = value;
                this.RaisePropertyChanged("sharedloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-next-scan-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharednextscanloccode {
            get {
                return this.sharednextscanloccodeField;
            }
            set {
                this.sharednextscanloccodeField = value;
                this.RaisePropertyChanged("sharednextscanloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedemployeenumber {
            get {
                return this.sharedemployeenumberField;
            }
            set {
                this.sharedemployeenumberField = value;
                this.RaisePropertyChanged("sharedemployeenumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-step-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedstepcode {
            get {
                return this.sharedstepcodeField;
            }
            set {
                this.sharedstepcodeField = value;
                this.RaisePropertyChanged("sharedstepcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedgroup {
            get {
                return this.sharedgroupField;
            }
            set {
                this.sharedgroupField = value;
                this.RaisePropertyChanged("sharedgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-section", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedsection {
            get {
                return this.sharedsectionField;
            }
            set {
                this.sharedsectionField = value;
                this.RaisePropertyChanged("sharedsection");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-rule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedrule {
            get {
                return this.sharedruleField;
            }
            set {
                this.sharedruleField = value;
                this.RaisePropertyChanged("sharedrule");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-fail-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedfaildate {
            get {
                return this.sharedfaildateField;
            }
            set {
                this.sharedfaildateField = value;
                this.RaisePropertyChanged("sharedfaildate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cage-reason-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cagereasoncode {
            get {
                return this.cagereasoncodeField;
            }
            set {
                this.cagereasoncodeField = value;
                this.RaisePropertyChanged("cagereasoncode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sort-delay-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sortdelayloccode {
            get {
                return this.sortdelayloccodeField;
            }
            set {
                this.sortdelayloccodeField = value;
                this.RaisePropertyChanged("sortdelayloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofshipdate {
            get {
                return this.pofshipdateField;
            }
            set {
                this.pofshipdateField = value;
                this.RaisePropertyChanged("pofshipdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poftimestamp {
            get {
                return this.poftimestampField;
            }
            set {
                this.poftimestampField = value;
                this.RaisePropertyChanged("poftimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("final-disposition-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldispositiontimestamp {
            get {
                return this.finaldispositiontimestampField;
            }
            set {
                this.finaldispositiontimestampField = value;
                this.RaisePropertyChanged("finaldispositiontimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-attempt-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstattempttimestamp {
            get {
                return this.firstattempttimestampField;
            }
            set {
                this.firstattempttimestampField = value;
                this.RaisePropertyChanged("firstattempttimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("loc-date-combos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string locdatecombos {
            get {
                return this.locdatecombosField;
            }
            set {
                this.locdatecombosField = value;
                this.RaisePropertyChanged("locdatecombos");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-loc-date-combos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevlocdatecombos {
            get {
                return this.prevlocdatecombosField;
            }
            set {
                this.prevlocdatecombosField = value;
                this.RaisePropertyChanged("prevlocdatecombos");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-origin-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevoriginlocation {
            get {
                return this.prevoriginlocationField;
            }
            set {
                this.prevoriginlocationField = value;
                this.RaisePropertyChanged("prevoriginlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-destination-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevdestinationlocation {
            get {
                return this.prevdestinationlocationField;
            }
            set {
                this.prevdestinationlocationField = value;
                this.RaisePropertyChanged("prevdestinationlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevshipdate {
            get {
                return this.prevshipdateField;
            }
            set {
                this.prevshipdateField = value;
                this.RaisePropertyChanged("prevshipdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-commitment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcommitment {
            get {
                return this.prevcommitmentField;
            }
            set {
                this.prevcommitmentField = value;
                this.RaisePropertyChanged("prevcommitment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-product-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevproducttype {
            get {
                return this.prevproducttypeField;
            }
            set {
                this.prevproducttypeField = value;
                this.RaisePropertyChanged("prevproducttype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-pof-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevpofclass {
            get {
                return this.prevpofclassField;
            }
            set {
                this.prevpofclassField = value;
                this.RaisePropertyChanged("prevpofclass");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcategory {
            get {
                return this.prevcategoryField;
            }
            set {
                this.prevcategoryField = value;
                this.RaisePropertyChanged("prevcategory");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcause {
            get {
                return this.prevcauseField;
            }
            set {
                this.prevcauseField = value;
                this.RaisePropertyChanged("prevcause");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevcategory {
            get {
                return this.sharedprevcategoryField;
            }
            set {
                this.sharedprevcategoryField = value;
                this.RaisePropertyChanged("sharedprevcategory");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevcause {
            get {
                return this.sharedprevcauseField;
            }
            set {
                this.sharedprevcauseField = value;
                this.RaisePropertyChanged("sharedprevcause");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevlocation {
            get {
                return this.prevlocationField;
            }
            set {
                this.prevlocationField = value;
                this.RaisePropertyChanged("prevlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevdate {
            get {
                return this.prevdateField;
            }
            set {
                this.prevdateField = value;
                this.RaisePropertyChanged("prevdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevlocation {
            get {
                return this.sharedprevlocationField;
            }
            set {
                this.sharedprevlocationField = value;
                this.RaisePropertyChanged("sharedprevlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevdate {
            get {
                return this.sharedprevdateField;
            }
            set {
                this.sharedprevdateField = value;
                this.RaisePropertyChanged("sharedprevdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling1 {
            get {
                return this.prevspecialhandling1Field;
            }
            set {
                this.prevspecialhandling1Field = value;
                this.RaisePropertyChanged("prevspecialhandling1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling2 {
            get {
                return this.prevspecialhandling2Field;
            }
            set {
                this.prevspecialhandling2Field = value;
                this.RaisePropertyChanged("prevspecialhandling2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-3", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling3 {
            get {
                return this.prevspecialhandling3Field;
            }
            set {
                this.prevspecialhandling3Field = value;
                this.RaisePropertyChanged("prevspecialhandling3");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-4", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling4 {
            get {
                return this.prevspecialhandling4Field;
            }
            set {
                this.prevspecialhandling4Field = value;
                this.RaisePropertyChanged("prevspecialhandling4");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-origin-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poforiginlocation {
            get {
                return this.poforiginlocationField;
            }
            set {
                this.poforiginlocationField = value;
                this.RaisePropertyChanged("poforiginlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-destination-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofdestinationlocation {
            get {
                return this.pofdestinationlocationField;
            }
            set {
                this.pofdestinationlocationField = value;
                this.RaisePropertyChanged("pofdestinationlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-intl-product", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofintlproduct {
            get {
                return this.pofintlproductField;
            }
            set {
                this.pofintlproductField = value;
                this.RaisePropertyChanged("pofintlproduct");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sip-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string siptimestamp {
            get {
                return this.siptimestampField;
            }
            set {
                this.siptimestampField = value;
                this.RaisePropertyChanged("siptimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("van-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vantimestamp {
            get {
                return this.vantimestampField;
            }
            set {
                this.vantimestampField = value;
                this.RaisePropertyChanged("vantimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("damaged-rts-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damagedrtsflag {
            get {
                return this.damagedrtsflagField;
            }
            set {
                this.damagedrtsflagField = value;
                this.RaisePropertyChanged("damagedrtsflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gnsl-exclusion-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gnslexclusionflag {
            get {
                return this.gnslexclusionflagField;
            }
            set {
                this.gnslexclusionflagField = value;
                this.RaisePropertyChanged("gnslexclusionflag");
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
        [System.Xml.Serialization.XmlElementAttribute("pof-emp-nbr-org-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofempnbrorgcode {
            get {
                return this.pofempnbrorgcodeField;
            }
            set {
                this.pofempnbrorgcodeField = value;
                this.RaisePropertyChanged("pofempnbrorgcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("origin-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string origincityname {
            get {
                return this.origincitynameField;
            }
            set {
                this.origincitynameField = value;
                this.RaisePropertyChanged("origincityname");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("international-commit-calc-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string internationalcommitcalcflag {
            get {
                return this.internationalcommitcalcflagField;
            }
            set {
                this.internationalcommitcalcflagField = value;
                this.RaisePropertyChanged("internationalcommitcalcflag");
            }
        }
        
        /// <remarks/>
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
        [System.Xml.Serialization.XmlElementAttribute("sip-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string siplocation {
            get {
                return this.siplocationField;
            }
            set {
                this.siplocationField = value;
                this.RaisePropertyChanged("siplocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("van-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vanlocation {
            get {
                return this.vanlocationField;
            }
            set {
                this.vanlocationField = value;
                this.RaisePropertyChanged("vanlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("previous-special-handling-cd-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public POFEnhancementPreviousspecialhandlingcdarray previousspecialhandlingcdarray {
            get {
                return this.previousspecialhandlingcdarrayField;
            }
            set {
                this.previousspecialhandlingcdarrayField = value;
                this.RaisePropertyChanged("previousspecialhandlingcdarray");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gnsl-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gnslservicecd {
            get {
                return this.gnslservicecdField;
            }
            set {
                this.gnslservicecdField = value;
                this.RaisePropertyChanged("gnslservicecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-alpha-service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevalphaservicetype {
            get {
                return this.prevalphaservicetypeField;
            }
            set {
                this.prevalphaservicetypeField = value;
                this.RaisePropertyChanged("prevalphaservicetype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("alpha-service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string alphaservicetype {
            get {
                return this.alphaservicetypeField;
            }
            set {
                this.alphaservicetypeField = value;
                this.RaisePropertyChanged("alphaservicetype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mbg-exclusion-reason-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mbgexclusionreasoncode {
            get {
                return this.mbgexclusionreasoncodeField;
            }
            set {
                this.mbgexclusionreasoncodeField = value;
                this.RaisePropertyChanged("mbgexclusionreasoncode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sqi-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SQIgrp sqigroup {
            get {
                return this.sqigroupField;
            }
            set {
                this.sqigroupField = value;
                this.RaisePropertyChanged("sqigroup");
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
