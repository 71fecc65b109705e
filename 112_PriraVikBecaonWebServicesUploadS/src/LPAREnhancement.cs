namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    public class LPAREnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string airbilltypecodeField;
        
        private LPAREnhancementDangerousgoodsgroup dangerousgoodsgroupField;
        
        private LPAREnhancementPaascan paascanField;
        
        private string expressmanifestflagField;
        
        private string revcountField;
        
        private LPAREnhancementPaymenttypegroup paymenttypegroupField;
        
        private LPAREnhancementRexscan rexscanField;
        
        private LPAREnhancementRevscan revscanField;
        
        private string outboundcountField;
        
        private LPAREnhancementOutboundscan outboundscanField;
        
        private string ropcountField;
        
        private LPAREnhancementRopscan ropscanField;
        
        private string hipcountField;
        
        private LPAREnhancementHipscan hipscanField;
        
        private string hopcountField;
        
        private LPAREnhancementHopscan hopscanField;
        
        private string ripcountField;
        
        private LPAREnhancementRipscan ripscanField;
        
        private string inboundcountField;
        
        private LPAREnhancementInboundscan inboundscanField;
        
        private string podcountField;
        
        private LPAREnhancementPodscan podscanField;
        
        private string pofcountField;
        
        private LPAREnhancementPofevent pofeventField;
        
        private string pupcountField;
        
        private LPAREnhancementPupscan pupscanField;
        
        private string puxcountField;
        
        private LPAREnhancementPuxscan puxscanField;
        
        private string missortcountField;
        
        private LPAREnhancementMissortscan missortscanField;
        
        private string expeditecountField;
        
        private LPAREnhancementExpeditescan expeditescanField;
        
        private string exceptioncountField;
        
        private LPAREnhancementExceptionscan exceptionscanField;
        
        private string eccocountField;
        
        private LPAREnhancementEccoscan eccoscanField;
        
        private LPAREnhancementOdascan odascanField;
        
        private LPAREnhancementHalscan halscanField;
        
        private LPAREnhancementCommonpickup commonpickupField;
        
        private string govbillladingflgField;
        
        private string mpsindicatorField;
        
        private string internationalflagField;
        
        private string codflagField;
        
        private string supplyflagField;
        
        private string nonrevenueflagField;
        
        private string firstexpressflagField;
        
        private string originalairbillsourcecodeField;
        
        private LPAREnhancementLparbeg lparbegField;
        
        private string packagingtypecodeField;
        
        private string sdrflagField;
        
        private string halflagField;
        
        private string resiflagField;
        
        private LPAREnhancementConsscan consscanField;
        
        private string commitcountField;
        
        private string billablestampflagField;
        
        private string overageflagField;
        
        private LPAREnhancementTdescan tdescanField;
        
        private string weightsourcecdField;
        
        private LPAREnhancementCommentscan commentscanField;
        
        private string commitadjustmentscountField;
        
        private string gsaaccountflagField;
        
        private string lpardateField;
        
        private string lpartimeField;
        
        private string lpartimestampField;
        
        private LPAREnhancementOrbitgroup orbitgroupField;
        
        private string lpartypeField;
        
        private string lparprivateField;
        
        private string masterairbillnumberField;
        
        private LPAREnhancementDangdgroup dangdgroupField;
        
        private LPAREnhancementLabelscangroup labelscangroupField;
        
        private string lblcountField;
        
        private LPAREnhancementLparmanifestgroup lparmanifestgroupField;
        
        private LPAREnhancementAssoctrackingnumbermd assoctrackingnumbermdField;
        
        private string acceptancedatetimeField;
        
        private string gnslexclusionflagField;
        
        private string cos2approvedcommitflagField;
        
        private COS2commitparmsgrp cos2commitparmsmdField;
        
        private string shpmtdecvalcurrcdField;
        
        private string conscountField;
        
        private string commentcountField;
        
        private string mbgexclusionreasoncodeField;
        
        private SQIgrp sqigroupField;
        
        private LPAREnhancementCommittracegroup committracegroupField;
        
        private LPAReSQIgrp lparexpresssqigrpField;
        
        private LPAREnhancementEventinfogroup eventinfogroupField;
        
        private LPAREnhancementBusinessentitygrpmd businessentitygrpmdField;
        
        private LPAREnhancementShipmentdeliverygroup shipmentdeliverygroupField;
        
        private LPAREnhancementArrivalscangroup arrivalscangroupField;
        
        private string commiterrordescField;
        
        private string lparpofvanemployeenbrField;
        
        private string arrivalscancountField;
        
        private Commitsentgrp commitsentgroupField;
        
        private string estavailfordelvdtField;
        
        private string spssflagField;
        
        private string interlineflgField;
        
        private string manifestcountField;
        
        private string mechanicaldelayshipmentflgField;
        
        private string paacountField;
        
        private string pickupcountField;
        
        private string pux16paymentamtField;
        
        private string rexcountField;
        
        private string tdecountField;
        
        private LPAREnhancementCommitreceivedgroup commitreceivedgroupField;
        
        private LPAREnhancementPickupgroup pickupgroupField;
        
        private LPAREnhancementMetergroup metergroupField;
        
        private LPAREnhancementDeliveryplangroup deliveryplangroupField;
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dangerous-goods-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementDangerousgoodsgroup dangerousgoodsgroup {
            get {
                return this.dangerousgoodsgroupField;
            }
            set {
                this.dangerousgoodsgroupField = value;
                this.RaisePropertyChanged("dangerousgoodsgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("paa-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPaascan paascan {
            get {
                return this.paascanField;
            }
            set {
                this.paascanField = value;
                this.RaisePropertyChanged("paascan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("express-manifest-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string expressmanifestflag {
            get {
                return this.expressmanifestflagField;
            }
            set {
                this.expressmanifestflagField = value;
                this.RaisePropertyChanged("expressmanifestflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rev-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revcount {
            get {
                return this.revcountField;
            }
            set {
                this.revcountField = value;
                this.RaisePropertyChanged("revcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-type-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPaymenttypegroup paymenttypegroup {
            get {
                return this.paymenttypegroupField;
            }
            set {
                this.paymenttypegroupField = value;
                this.RaisePropertyChanged("paymenttypegroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rex-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementRexscan rexscan {
            get {
                return this.rexscanField;
            }
            set {
                this.rexscanField = value;
                this.RaisePropertyChanged("rexscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rev-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementRevscan revscan {
            get {
                return this.revscanField;
            }
            set {
                this.revscanField = value;
                this.RaisePropertyChanged("revscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("outbound-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string outboundcount {
            get {
                return this.outboundcountField;
            }
            set {
                this.outboundcountField = value;
                this.RaisePropertyChanged("outboundcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("outbound-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementOutboundscan outboundscan {
            get {
                return this.outboundscanField;
            }
            set {
                this.outboundscanField = value;
                this.RaisePropertyChanged("outboundscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rop-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ropcount {
            get {
                return this.ropcountField;
            }
            set {
                this.ropcountField = value;
                this.RaisePropertyChanged("ropcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rop-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementRopscan ropscan {
            get {
                return this.ropscanField;
            }
            set {
                this.ropscanField = value;
                this.RaisePropertyChanged("ropscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hip-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hipcount {
            get {
                return this.hipcountField;
            }
            set {
                this.hipcountField = value;
                this.RaisePropertyChanged("hipcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hip-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementHipscan hipscan {
            get {
                return this.hipscanField;
            }
            set {
                this.hipscanField = value;
                this.RaisePropertyChanged("hipscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hop-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hopcount {
            get {
                return this.hopcountField;
            }
            set {
                this.hopcountField = value;
                this.RaisePropertyChanged("hopcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hop-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementHopscan hopscan {
            get {
                return this.hopscanField;
            }
            set {
                this.hopscanField = value;
                this.RaisePropertyChanged("hopscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rip-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ripcount {
            get {
                return this.ripcountField;
            }
            set {
                this.ripcountField = value;
                this.RaisePropertyChanged("ripcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rip-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementRipscan ripscan {
            get {
                return this.ripscanField;
            }
            set {
                this.ripscanField = value;
                this.RaisePropertyChanged("ripscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("inbound-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string inboundcount {
            get {
                return this.inboundcountField;
            }
            set {
                this.inboundcountField = value;
                this.RaisePropertyChanged("inboundcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("inbound-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementInboundscan inboundscan {
            get {
                return this.inboundscanField;
            }
            set {
                this.inboundscanField = value;
                this.RaisePropertyChanged("inboundscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pod-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string podcount {
            get {
                return this.podcountField;
            }
            set {
                this.podcountField = value;
                this.RaisePropertyChanged("podcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pod-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPodscan podscan {
            get {
                return this.podscanField;
            }
            set {
                this.podscanField = value;
                this.RaisePropertyChanged("podscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofcount {
            get {
                return this.pofcountField;
            }
            set {
                this.pofcountField = value;
                this.RaisePropertyChanged("pofcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pof-event", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPofevent pofevent {
            get {
                return this.pofeventField;
            }
            set {
                this.pofeventField = value;
                this.RaisePropertyChanged("pofevent");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pup-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pupcount {
            get {
                return this.pupcountField;
            }
            set {
                this.pupcountField = value;
                this.RaisePropertyChanged("pupcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pup-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPupscan pupscan {
            get {
                return this.pupscanField;
            }
            set {
                this.pupscanField = value;
                this.RaisePropertyChanged("pupscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pux-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string puxcount {
            get {
                return this.puxcountField;
            }
            set {
                this.puxcountField = value;
                this.RaisePropertyChanged("puxcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pux-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPuxscan puxscan {
            get {
                return this.puxscanField;
            }
            set {
                this.puxscanField = value;
                this.RaisePropertyChanged("puxscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("missort-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string missortcount {
            get {
                return this.missortcountField;
            }
            set {
                this.missortcountField = value;
                this.RaisePropertyChanged("missortcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("missort-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementMissortscan missortscan {
            get {
                return this.missortscanField;
            }
            set {
                this.missortscanField = value;
                this.RaisePropertyChanged("missortscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("expedite-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string expeditecount {
            get {
                return this.expeditecountField;
            }
            set {
                this.expeditecountField = value;
                this.RaisePropertyChanged("expeditecount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("expedite-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementExpeditescan expeditescan {
            get {
                return this.expeditescanField;
            }
            set {
                this.expeditescanField = value;
                this.RaisePropertyChanged("expeditescan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("exception-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exceptioncount {
            get {
                return this.exceptioncountField;
            }
            set {
                this.exceptioncountField = value;
                this.RaisePropertyChanged("exceptioncount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("exception-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementExceptionscan exceptionscan {
            get {
                return this.exceptionscanField;
            }
            set {
                this.exceptionscanField = value;
                this.RaisePropertyChanged("exceptionscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ecco-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eccocount {
            get {
                return this.eccocountField;
            }
            set {
                this.eccocountField = value;
                this.RaisePropertyChanged("eccocount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ecco-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementEccoscan eccoscan {
            get {
                return this.eccoscanField;
            }
            set {
                this.eccoscanField = value;
                this.RaisePropertyChanged("eccoscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("oda-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementOdascan odascan {
            get {
                return this.odascanField;
            }
            set {
                this.odascanField = value;
                this.RaisePropertyChanged("odascan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hal-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementHalscan halscan {
            get {
                return this.halscanField;
            }
            set {
                this.halscanField = value;
                this.RaisePropertyChanged("halscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("common-pickup", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementCommonpickup commonpickup {
            get {
                return this.commonpickupField;
            }
            set {
                this.commonpickupField = value;
                this.RaisePropertyChanged("commonpickup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gov-bill-lading-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string govbillladingflg {
            get {
                return this.govbillladingflgField;
            }
            set {
                this.govbillladingflgField = value;
                this.RaisePropertyChanged("govbillladingflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lannevel-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mpsindicator {
            get {
                return this.mpsindicatorField;
            }
            set {
                this.mpsindicatorField = value;
                this.RaisePropertyChanged("mpsindicator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("international-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string internationalflag {
            get {
                return this.internationalflagField;
            }
            set {
                this.internationalflagField = value;
                this.RaisePropertyChanged("internationalflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codflag {
            get {
                return this.codflagField;
            }
            set {
                this.codflagField = value;
                this.RaisePropertyChanged("codflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("supply-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string supplyflag {
            get {
                return this.supplyflagField;
            }
            set {
                this.supplyflagField = value;
                this.RaisePropertyChanged("supplyflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("non-revenue-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nonrevenueflag {
            get {
                return this.nonrevenueflagField;
            }
            set {
                this.nonrevenueflagField = value;
                this.RaisePropertyChanged("nonrevenueflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-express-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstexpressflag {
            get {
                return this.firstexpressflagField;
            }
            set {
                this.firstexpressflagField = value;
                this.RaisePropertyChanged("firstexpressflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("original-airbill-source-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originalairbillsourcecode {
            get {
                return this.originalairbillsourcecodeField;
            }
            set {
                this.originalairbillsourcecodeField = value;
                this.RaisePropertyChanged("originalairbillsourcecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-beg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementLparbeg lparbeg {
            get {
                return this.lparbegField;
            }
            set {
                this.lparbegField = value;
                this.RaisePropertyChanged("lparbeg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("packaging-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagingtypecode {
            get {
                return this.packagingtypecodeField;
            }
            set {
                this.packagingtypecodeField = value;
                this.RaisePropertyChanged("packagingtypecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sdr-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sdrflag {
            get {
                return this.sdrflagField;
            }
            set {
                this.sdrflagField = value;
                this.RaisePropertyChanged("sdrflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hal-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halflag {
            get {
                return this.halflagField;
            }
            set {
                this.halflagField = value;
                this.RaisePropertyChanged("halflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("resi-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string resiflag {
            get {
                return this.resiflagField;
            }
            set {
                this.resiflagField = value;
                this.RaisePropertyChanged("resiflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cons-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementConsscan consscan {
            get {
                return this.consscanField;
            }
            set {
                this.consscanField = value;
                this.RaisePropertyChanged("consscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commit-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commitcount {
            get {
                return this.commitcountField;
            }
            set {
                this.commitcountField = value;
                this.RaisePropertyChanged("commitcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("billable-stamp-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billablestampflag {
            get {
                return this.billablestampflagField;
            }
            set {
                this.billablestampflagField = value;
                this.RaisePropertyChanged("billablestampflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("overage-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string overageflag {
            get {
                return this.overageflagField;
            }
            set {
                this.overageflagField = value;
                this.RaisePropertyChanged("overageflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tde-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementTdescan tdescan {
            get {
                return this.tdescanField;
            }
            set {
                this.tdescanField = value;
                this.RaisePropertyChanged("tdescan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("weight-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weightsourcecd {
            get {
                return this.weightsourcecdField;
            }
            set {
                this.weightsourcecdField = value;
                this.RaisePropertyChanged("weightsourcecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("comment-scan", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementCommentscan commentscan {
            get {
                return this.commentscanField;
            }
            set {
                this.commentscanField = value;
                this.RaisePropertyChanged("commentscan");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commit-adjustments-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commitadjustmentscount {
            get {
                return this.commitadjustmentscountField;
            }
            set {
                this.commitadjustmentscountField = value;
                this.RaisePropertyChanged("commitadjustmentscount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gsa-account-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gsaaccountflag {
            get {
                return this.gsaaccountflagField;
            }
            set {
                this.gsaaccountflagField = value;
                this.RaisePropertyChanged("gsaaccountflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lpardate {
            get {
                return this.lpardateField;
            }
            set {
                this.lpardateField = value;
                this.RaisePropertyChanged("lpardate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lpartime {
            get {
                return this.lpartimeField;
            }
            set {
                this.lpartimeField = value;
                this.RaisePropertyChanged("lpartime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lpartimestamp {
            get {
                return this.lpartimestampField;
            }
            set {
                this.lpartimestampField = value;
                this.RaisePropertyChanged("lpartimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("orbit-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementOrbitgroup orbitgroup {
            get {
                return this.orbitgroupField;
            }
            set {
                this.orbitgroupField = value;
                this.RaisePropertyChanged("orbitgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lpartype {
            get {
                return this.lpartypeField;
            }
            set {
                this.lpartypeField = value;
                this.RaisePropertyChanged("lpartype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-private", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lparprivate {
            get {
                return this.lparprivateField;
            }
            set {
                this.lparprivateField = value;
                this.RaisePropertyChanged("lparprivate");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dangd-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementDangdgroup dangdgroup {
            get {
                return this.dangdgroupField;
            }
            set {
                this.dangdgroupField = value;
                this.RaisePropertyChanged("dangdgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("label-scan-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementLabelscangroup labelscangroup {
            get {
                return this.labelscangroupField;
            }
            set {
                this.labelscangroupField = value;
                this.RaisePropertyChanged("labelscangroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lbl-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lblcount {
            get {
                return this.lblcountField;
            }
            set {
                this.lblcountField = value;
                this.RaisePropertyChanged("lblcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-manifest-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementLparmanifestgroup lparmanifestgroup {
            get {
                return this.lparmanifestgroupField;
            }
            set {
                this.lparmanifestgroupField = value;
                this.RaisePropertyChanged("lparmanifestgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("assoc-tracking-number-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementAssoctrackingnumbermd assoctrackingnumbermd {
            get {
                return this.assoctrackingnumbermdField;
            }
            set {
                this.assoctrackingnumbermdField = value;
                this.RaisePropertyChanged("assoctrackingnumbermd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("acceptance-date-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string acceptancedatetime {
            get {
                return this.acceptancedatetimeField;
            }
            set {
                this.acceptancedatetimeField = value;
                this.RaisePropertyChanged("acceptancedatetime");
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
        [System.Xml.Serialization.XmlElementAttribute("shpmt-decval-curr-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute("cons-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscount {
            get {
                return this.conscountField;
            }
            set {
                this.conscountField = value;
                this.RaisePropertyChanged("conscount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("comment-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commentcount {
            get {
                return this.commentcountField;
            }
            set {
                this.commentcountField = value;
                this.RaisePropertyChanged("commentcount");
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commit-trace-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementCommittracegroup committracegroup {
            get {
                return this.committracegroupField;
            }
            set {
                this.committracegroupField = value;
                this.RaisePropertyChanged("committracegroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lpar-express-sqi-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAReSQIgrp lparexpresssqigrp {
            get {
                return this.lparexpresssqigrpField;
            }
            set {
                this.lparexpresssqigrpField = value;
                this.RaisePropertyChanged("lparexpresssqigrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("event-info-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementEventinfogroup eventinfogroup {
            get {
                return this.eventinfogroupField;
            }
            set {
                this.eventinfogroupField = value;
                this.RaisePropertyChanged("eventinfogroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("business-entity-grp-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementBusinessentitygrpmd businessentitygrpmd {
            get {
                return this.businessentitygrpmdField;
            }
            set {
                this.businessentitygrpmdField = value;
                this.RaisePropertyChanged("businessentitygrpmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-delivery-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementShipmentdeliverygroup shipmentdeliverygroup {
            get {
                return this.shipmentdeliverygroupField;
            }
            set {
                this.shipmentdeliverygroupField = value;
                this.RaisePropertyChanged("shipmentdeliverygroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("arrival-scan-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementArrivalscangroup arrivalscangroup {
            get {
                return this.arrivalscangroupField;
            }
            set {
                this.arrivalscangroupField = value;
                this.RaisePropertyChanged("arrivalscangroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commit-error-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commiterrordesc {
            get {
                return this.commiterrordescField;
            }
            set {
                this.commiterrordescField = value;
                this.RaisePropertyChanged("commiterrordesc");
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("arrival-scan-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string arrivalscancount {
            get {
                return this.arrivalscancountField;
            }
            set {
                this.arrivalscancountField = value;
                this.RaisePropertyChanged("arrivalscancount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commit-sent-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Commitsentgrp commitsentgroup {
            get {
                return this.commitsentgroupField;
            }
            set {
                this.commitsentgroupField = value;
                this.RaisePropertyChanged("commitsentgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("est-avail-for-delv-dt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estavailfordelvdt {
            get {
                return this.estavailfordelvdtField;
            }
            set {
                this.estavailfordelvdtField = value;
                this.RaisePropertyChanged("estavailfordelvdt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("spss-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string spssflag {
            get {
                return this.spssflagField;
            }
            set {
                this.spssflagField = value;
                this.RaisePropertyChanged("spssflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("interline-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string interlineflg {
            get {
                return this.interlineflgField;
            }
            set {
                this.interlineflgField = value;
                this.RaisePropertyChanged("interlineflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("manifest-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string manifestcount {
            get {
                return this.manifestcountField;
            }
            set {
                this.manifestcountField = value;
                this.RaisePropertyChanged("manifestcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mechanical-delay-shipment-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mechanicaldelayshipmentflg {
            get {
                return this.mechanicaldelayshipmentflgField;
            }
            set {
                this.mechanicaldelayshipmentflgField = value;
                this.RaisePropertyChanged("mechanicaldelayshipmentflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("paa-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paacount {
            get {
                return this.paacountField;
            }
            set {
                this.paacountField = value;
                this.RaisePropertyChanged("paacount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickupcount {
            get {
                return this.pickupcountField;
            }
            set {
                this.pickupcountField = value;
                this.RaisePropertyChanged("pickupcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pux16-payment-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pux16paymentamt {
            get {
                return this.pux16paymentamtField;
            }
            set {
                this.pux16paymentamtField = value;
                this.RaisePropertyChanged("pux16paymentamt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rex-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rexcount {
            get {
                return this.rexcountField;
            }
            set {
                this.rexcountField = value;
                this.RaisePropertyChanged("rexcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tde-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tdecount {
            get {
                return this.tdecountField;
            }
            set {
                this.tdecountField = value;
                this.RaisePropertyChanged("tdecount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commit-received-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementCommitreceivedgroup commitreceivedgroup {
            get {
                return this.commitreceivedgroupField;
            }
            set {
                this.commitreceivedgroupField = value;
                this.RaisePropertyChanged("commitreceivedgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementPickupgroup pickupgroup {
            get {
                return this.pickupgroupField;
            }
            set {
                this.pickupgroupField = value;
                this.RaisePropertyChanged("pickupgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("meter-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementMetergroup metergroup {
            get {
                return this.metergroupField;
            }
            set {
                this.metergroupField = value;
                this.RaisePropertyChanged("metergroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-plan-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancementDeliveryplangroup deliveryplangroup {
            get {
                return this.deliveryplangroupField;
            }
            set {
                this.deliveryplangroupField = value;
                this.RaisePropertyChanged("deliveryplangroup");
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
