namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Pup-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Pupscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string destpostalcodeField;
        
        private string employeenumberField;
        
        private PupscangrpSpecialhandlingcdgrp specialhandlingcdgrpField;
        
        private string pickuproutenumberField;
        
        private string trackdateField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string servicetypeField;
        
        private string ursacodeField;
        
        private string astralblprntdflgField;
        
        private string destcountrycodeField;
        
        private string trackgmtpostdateField;
        
        private string consolidationflagField;
        
        private string cosmosdspchnbrField;
        
        private PupscangrpSpecialhandlingcodearray specialhandlingcodearrayField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PupscangrpSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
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
        
        [System.Xml.Serialization.XmlElementAttribute("dest-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destcountrycode {
            get {
                return this.destcountrycodeField;
            }
            set {
                this.destcountrycodeField = value;
                this.RaisePropertyChanged("destcountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtpostdate {
            get {
                return this.trackgmtpostdateField;
            }
            set {
                this.trackgmtpostdateField = value;
                this.RaisePropertyChanged("trackgmtpostdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            get {
                return this.consolidationflagField;
            }
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("cosmos-dspch-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cosmosdspchnbr {
            get {
                return this.cosmosdspchnbrField;
            }
            set {
                this.cosmosdspchnbrField = value;
                this.RaisePropertyChanged("cosmosdspchnbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PupscangrpSpecialhandlingcodearray specialhandlingcodearray {
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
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
