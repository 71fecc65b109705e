namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Pod-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Podscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string deliveredaddressdescField;
        
        private string deliverylocationcodeField;
        
        private string deliveryroutenumberField;
        
        private string employeenumberField;
        
        private string receivedbynameField;
        
        private string trackdateField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string edrsigrecnbrField;
        
        private string edrlinenbrField;
        
        private string trackgmtpostdateField;
        
        private string trackgmtposttimeField;
        
        private string finaldeliveryclassField;
        
        private string consolidationflagField;
        
        private string podrjqerrorflgField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtposttime {
            get {
                return this.trackgmtposttimeField;
            }
            set {
                this.trackgmtposttimeField = value;
                this.RaisePropertyChanged("trackgmtposttime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("final-delivery-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldeliveryclass {
            get {
                return this.finaldeliveryclassField;
            }
            set {
                this.finaldeliveryclassField = value;
                this.RaisePropertyChanged("finaldeliveryclass");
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
        
        [System.Xml.Serialization.XmlElementAttribute("pod-rjq-error-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string podrjqerrorflg {
            get {
                return this.podrjqerrorflgField;
            }
            set {
                this.podrjqerrorflgField = value;
                this.RaisePropertyChanged("podrjqerrorflg");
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
