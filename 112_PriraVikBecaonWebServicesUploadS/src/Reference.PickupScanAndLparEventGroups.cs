namespace PriraVik.Becaon.WebServices.UploadScan {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class PupscangrpSpecialhandlingcdgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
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
    public partial class PupscangrpSpecialhandlingcodearray : object, System.ComponentModel.INotifyPropertyChanged {
        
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="POF-lpar-event-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class POFlpareventgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string poflocField;
        
        private string poffaildateField;
        
        private string poffailtimeField;
        
        private string pofempnbrField;
        
        private string pofcauseField;
        
        private string pofcategorycodeField;
        
        private string pofclassField;
        
        private string sharedloccodeField;
        
        private string sharedfaildateField;
        
        private string sharedfailtimeField;
        
        private string sharedemployeenumberField;
        
        private string sharedcausecodeField;
        
        private string sharedcategorycodeField;
        
        private string lparpofsharedrulecdField;
        
        private string poftimestampField;
        
        private string poftimestamptimeField;
        
        private string famissortdelaydateField;
        
        private string famissortdelaytimeqtyField;
        
        private string gnslexclusionflagField;
        
        private string pofshipdateField;
        
        private string pofshiptimeField;
        
        private string pofscanproducttypeField;
        
        private string cagereasoncodeField;
        
        private string pofdestinationlocationField;
        
        private string pofintlproductField;
        
        private string originpostalcodeField;
        
        private string destpostalcodeField;
        
        private string originstatecodeField;
        
        private string destinationstatecodeField;
        
        private string origincitynameField;
        
        private string destinationcitynameField;
        
        private string serviceareaField;
        
        private string commodityField;
        
        private string pofempnbrorgcodeField;
        
        private string finaldispositiontimestampField;
        
        private string finaldispositiontimeField;
        
        private string finaldispositionstatuscodeField;
        
        private string firstattempttimestampField;
        
        private string firstattempttimeField;
        
        private string internationalcommitcalcflagField;
        
        private string thirdpartyaccountnumberField;
        
        private string finaldispositiondateField;
        
        private string firstattemptdateField;
        
        private string poftimestampdateField;
        
        private string siptimestampdateField;
        
        private string siptimestamptimeField;
        
        private string vantimestampdateField;
        
        private string vantimestamptimeField;
        
        private string paymenttypeField;
        
        private string svccommitdateField;
        
        private string svccommittimeField;
        
        private string pofstepcodeField;
        
        private string pofnfdgroupField;
        
        private string pofnfdsectionField;
        
        private string sharedstepcodeField;
        
        private string sortdelayloccodeField;
        
        private string locdatecombosField;
        
        private string poforiginlocationField;
        
        private string siptimestampField;
        
        private string vantimestampField;
        
        private string damagedrtsflagField;
        
        private string sharedemployeenumberorgcodeField;
        
        private string svccommittimestampField;
        
        private string rdlminuteqtyField;
        
        private string gnslservicecdField;
        
        private string alphaservicetypeField;
        
        private string lparpofvanemployeenbrField;
        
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
        [System.Xml.Serialization.XmlElementAttribute("pof-fail-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poffailtime {
            get {
                return this.poffailtimeField;
            }
            set {
                this.poffailtimeField = value;
                this.RaisePropertyChanged("poffailtime");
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
        [System.Xml.Serialization.XmlElementAttribute("shared-fail-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedfailtime {
            get {
                return this.sharedfailtimeField;
            }
            set {
                this.sharedfailtimeField = value;
                this.RaisePropertyChanged("sharedfailtime");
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
        [System.Xml.Serialization.XmlElementAttribute("lpar-pof-shared-rule-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lparpofsharedrulecd {
            get {
                return this.lparpofsharedrulecdField;
            }
            set {
                this.lparpofsharedrulecdField = value;
                this.RaisePropertyChanged("lparpofsharedrulecd");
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
        [System.Xml.Serialization.XmlElementAttribute("pof-timestamp-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poftimestamptime {
            get {
                return this.poftimestamptimeField;
            }
            set {
                this.poftimestamptimeField = value;
                this.RaisePropertyChanged("poftimestamptime");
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
        [System.Xml.Serialization.XmlElementAttribute("pof-ship-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofshiptime {
            get {
                return this.pofshiptimeField;
            }
            set {
                this.pofshiptimeField = value;
                this.RaisePropertyChanged("pofshiptime");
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
        [System.Xml.Serialization.XmlElementAttribute("final-disposition-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldispositiontime {
            get {
                return this.finaldispositiontimeField;
            }
            set {
                this.finaldispositiontimeField = value;
                this.RaisePropertyChanged("finaldispositiontime");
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
        [System.Xml.Serialization.XmlElementAttribute("first-attempt-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstattempttime {
            get {
                return this.firstattempttimeField;
            }
            set {
                this.firstattempttimeField = value;
                this.RaisePropertyChanged("firstattempttime");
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
        [System.Xml.Serialization.XmlElementAttribute("final-disposition-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldispositiondate {
            get {
                return this.finaldispositiondateField;
            }
            set {
                this.finaldispositiondateField = value;
                this.RaisePropertyChanged("finaldispositiondate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-attempt-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstattemptdate {
            get {
                return this.firstattemptdateField;
            }
            set {
                this.firstattemptdateField = value;
                this.RaisePropertyChanged("firstattemptdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-timestamp-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poftimestampdate {
            get {
                return this.poftimestampdateField;
            }
            set {
                this.poftimestampdateField = value;
                this.RaisePropertyChanged("poftimestampdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sip-timestamp-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string siptimestampdate {
            get {
                return this.siptimestampdateField;
            }
            set {
                this.siptimestampdateField = value;
                this.RaisePropertyChanged("siptimestampdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sip-timestamp-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string siptimestamptime {
            get {
                return this.siptimestamptimeField;
            }
            set {
                this.siptimestamptimeField = value;
                this.RaisePropertyChanged("siptimestamptime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("van-timestamp-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vantimestampdate {
            get {
                return this.vantimestampdateField;
            }
            set {
                this.vantimestampdateField = value;
                this.RaisePropertyChanged("vantimestampdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("van-timestamp-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vantimestamptime {
            get {
                return this.vantimestamptimeField;
            }
            set {
                this.vantimestamptimeField = value;
                this.RaisePropertyChanged("vantimestamptime");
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
        [System.Xml.Serialization.XmlElementAttribute("svc-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string svccommitdate {
            get {
                return this.svccommitdateField;
            }
            set {
                this.svccommitdateField = value;
                this.RaisePropertyChanged("svccommitdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("svc-commit-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string svccommittime {
            get {
                return this.svccommittimeField;
            }
            set {
                this.svccommittimeField = value;
                this.RaisePropertyChanged("svccommittime");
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
        [System.Xml.Serialization.XmlElementAttribute("lpar-pof-van-employee-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lparpofvanemployeenbr {
            get {
                return this.lparpofvanemployeenbrField;
            }
            set {
                this.lparpofvanemployeenbrField = value;
                this.RaisePropertyChanged("lparpofvanemployeenbr");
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
