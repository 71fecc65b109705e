namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="LPAR-BEG-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class LPARBEGgrp : object, System.ComponentModel.INotifyPropertyChanged {
        private string firstunsuccessfuldeliveryattemptdateField;
        private string firstunsuccessfuldeliveryattempttimeField;
        private string destlocationcodeField;
        private string destpostalcodeField;
        private string firstunsuccessfuldeliveryattempttimestampField;
        private string originlocationcodeField;
        private string recipientpostalcodeField;
        private string recipientstatecodeField;
        private string shipperstatecodeField;
        private string destcountrycodeField;
        private string origincountrycodeField;
        

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsuccessfuldeliveryattemptdate {
            get {
                return this.firstunsuccessfuldeliveryattemptdateField;
            }
            set {
                this.firstunsuccessfuldeliveryattemptdateField = value;
                this.RaisePropertyChanged("firstunsuccessfuldeliveryattemptdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsuccessfuldeliveryattempttime {
            get {
                return this.firstunsuccessfuldeliveryattempttimeField;
            }
            set {
                this.firstunsuccessfuldeliveryattempttimeField = value;
                this.RaisePropertyChanged("firstunsuccessfuldeliveryattempttime");
            }
        }
        
        /// <remarks/>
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
        [System.Xml.Serialization.XmlElementAttribute("first-unsuccessful-delivery-attempt-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsuccessfuldeliveryattempttimestamp {
            get {
                return this.firstunsuccessfuldeliveryattempttimestampField;
            }
            set {
                this.firstunsuccessfuldeliveryattempttimestampField = value;
                this.RaisePropertyChanged("firstunsuccessfuldeliveryattempttimestamp");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("origin-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string origincountrycode {
            get {
                return this.origincountrycodeField;
            }
            set {
                this.origincountrycodeField = value;
                this.RaisePropertyChanged("origincountrycode");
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
