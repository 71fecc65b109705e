namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="General-pickup-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Generalpickupscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        private string destpostalcodeField;
        private string tracklocationcodeField;
        private string servicetypeField;
        private string dropboxnbrField;
        private string shipmentweightField;
        private string interlinecodeField;
        private string dropboxflagField;
        private string serviceareaField;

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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropbox-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxnbr {
            get {
                return this.dropboxnbrField;
            }
            set {
                this.dropboxnbrField = value;
                this.RaisePropertyChanged("dropboxnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentweight {
            get {
                return this.shipmentweightField;
            }
            set {
                this.shipmentweightField = value;
                this.RaisePropertyChanged("shipmentweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("interline-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string interlinecode {
            get {
                return this.interlinecodeField;
            }
            set {
                this.interlinecodeField = value;
                this.RaisePropertyChanged("interlinecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dropbox-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxflag {
            get {
                return this.dropboxflagField;
            }
            set {
                this.dropboxflagField = value;
                this.RaisePropertyChanged("dropboxflag");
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
