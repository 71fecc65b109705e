namespace PriraVik.Becaon.WebServices.UploadScan {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class RoutingEnhancementPackagerouteleg : object, System.ComponentModel.INotifyPropertyChanged {
        
        private RoutingEnhancement_Routeleg[] routelegField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Route-leg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public RoutingEnhancement_Routeleg[] Routeleg {
            get {
                return this.routelegField;
            }
            set {
                this.routelegField = value;
                this.RaisePropertyChanged("Routeleg");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="USPS-revenue-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class USPSrevenuegrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string uspsbarcodedateField;
        
        private string uspscontentidnumberField;
        
        private string uspscubicfeetField;
        
        private string uspsdestrampField;
        
        private string uspsdestzipField;
        
        private string uspsfuelchargeField;
        
        private string uspshandlingchargeField;
        
        private string uspsnonfuelchargeField;
        
        private string uspsoriginrampField;
        
        private string uspsoriginzipField;
        
        private string uspsrateduldcodeField;
        
        private string uspsroundedweightField;
        
        private string uspsuldnumberField;
        
        private string uspsursaprefixField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-barcode-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsbarcodedate {
            get {
                return this.uspsbarcodedateField;
            }
            set {
                this.uspsbarcodedateField = value;
                this.RaisePropertyChanged("uspsbarcodedate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-content-id-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspscontentidnumber {
            get {
                return this.uspscontentidnumberField;
            }
            set {
                this.uspscontentidnumberField = value;
                this.RaisePropertyChanged("uspscontentidnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-cubic-feet", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspscubicfeet {
            get {
                return this.uspscubicfeetField;
            }
            set {
                this.uspscubicfeetField = value;
                this.RaisePropertyChanged("uspscubicfeet");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-dest-ramp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsdestramp {
            get {
                return this.uspsdestrampField;
            }
            set {
                this.uspsdestrampField = value;
                this.RaisePropertyChanged("uspsdestramp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-dest-zip", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsdestzip {
            get {
                return this.uspsdestzipField;
            }
            set {
                this.uspsdestzipField = value;
                this.RaisePropertyChanged("uspsdestzip");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-fuel-charge", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsfuelcharge {
            get {
                return this.uspsfuelchargeField;
            }
            set {
                this.uspsfuelchargeField = value;
                this.RaisePropertyChanged("uspsfuelcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-handling-charge", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspshandlingcharge {
            get {
                return this.uspshandlingchargeField;
            }
            set {
                this.uspshandlingchargeField = value;
                this.RaisePropertyChanged("uspshandlingcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-non-fuel-charge", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsnonfuelcharge {
            get {
                return this.uspsnonfuelchargeField;
            }
            set {
                this.uspsnonfuelchargeField = value;
                this.RaisePropertyChanged("uspsnonfuelcharge");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-origin-ramp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsoriginramp {
            get {
                return this.uspsoriginrampField;
            }
            set {
                this.uspsoriginrampField = value;
                this.RaisePropertyChanged("uspsoriginramp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-origin-zip", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsoriginzip {
            get {
                return this.uspsoriginzipField;
            }
            set {
                this.uspsoriginzipField = value;
                this.RaisePropertyChanged("uspsoriginzip");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-rated-uld-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsrateduldcode {
            get {
                return this.uspsrateduldcodeField;
            }
            set {
                this.uspsrateduldcodeField = value;
                this.RaisePropertyChanged("uspsrateduldcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-rounded-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsroundedweight {
            get {
                return this.uspsroundedweightField;
            }
            set {
                this.uspsroundedweightField = value;
                this.RaisePropertyChanged("uspsroundedweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-uld-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsuldnumber {
            get {
                return this.uspsuldnumberField;
            }
            set {
                this.uspsuldnumberField = value;
                this.RaisePropertyChanged("uspsuldnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-ursa-prefix", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsursaprefix {
            get {
                return this.uspsursaprefixField;
            }
            set {
                this.uspsursaprefixField = value;
                this.RaisePropertyChanged("uspsursaprefix");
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
