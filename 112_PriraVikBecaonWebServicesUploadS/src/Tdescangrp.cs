namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Tde-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Tdescangrp : object, System.ComponentModel.INotifyPropertyChanged {
        private string employeenumberField;
        private string trackdateField;
        private string tracklocationcodeField;
        private string trackscantimeField;
        private string trackgmtpostdateField;
        private string trackgmtposttimeField;
        private string conveyanceroutenumberField;
        private string flightdateField;
        private string flightoriginField;
        private string flightdestField;
        private string postprogramField;
        private string tdereasoncdField;
        private string tdepkgdelaytmqtyField;
        private string routelegsequencenbrField;
        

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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("flight-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string flightdate {
            get {
                return this.flightdateField;
            }
            set {
                this.flightdateField = value;
                this.RaisePropertyChanged("flightdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("flight-origin", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string flightorigin {
            get {
                return this.flightoriginField;
            }
            set {
                this.flightoriginField = value;
                this.RaisePropertyChanged("flightorigin");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("flight-dest", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string flightdest {
            get {
                return this.flightdestField;
            }
            set {
                this.flightdestField = value;
                this.RaisePropertyChanged("flightdest");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("post-program", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postprogram {
            get {
                return this.postprogramField;
            }
            set {
                this.postprogramField = value;
                this.RaisePropertyChanged("postprogram");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tde-reason-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tdereasoncd {
            get {
                return this.tdereasoncdField;
            }
            set {
                this.tdereasoncdField = value;
                this.RaisePropertyChanged("tdereasoncd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tde-pkg-delay-tm-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tdepkgdelaytmqty {
            get {
                return this.tdepkgdelaytmqtyField;
            }
            set {
                this.tdepkgdelaytmqtyField = value;
                this.RaisePropertyChanged("tdepkgdelaytmqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegsequencenbr {
            get {
                return this.routelegsequencenbrField;
            }
            set {
                this.routelegsequencenbrField = value;
                this.RaisePropertyChanged("routelegsequencenbr");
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
