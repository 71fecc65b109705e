namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Rop-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Ropscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string employeenumberField;
        
        private string trackdateField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string conveyanceroutenumberField;
        
        private string consolidationflagField;
        
        private string estimatedinzulutimestampField;
        
        private string routelegconveyanceidField;
        
        private string routelegarrivallocationField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute("conveyance-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conveyanceroutenumber {
            get {
                return this.conveyanceroutenumberField;
            }
            set {
                this.conveyanceroutenumberField = value;
                this.RaisePropertyChanged("conveyanceroutenumber");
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
        
        [System.Xml.Serialization.XmlElementAttribute("estimated-in-zulu-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estimatedinzulutimestamp {
            get {
                return this.estimatedinzulutimestampField;
            }
            set {
                this.estimatedinzulutimestampField = value;
                this.RaisePropertyChanged("estimatedinzulutimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("route-leg-conveyance-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegconveyanceid {
            get {
                return this.routelegconveyanceidField;
            }
            set {
                this.routelegconveyanceidField = value;
                this.RaisePropertyChanged("routelegconveyanceid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivallocation {
            get {
                return this.routelegarrivallocationField;
            }
            set {
                this.routelegarrivallocationField = value;
                this.RaisePropertyChanged("routelegarrivallocation");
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
