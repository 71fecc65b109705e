namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Pickup-exception-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Pickupexceptionscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string commitmentcodeField;
        
        private string destpostalcodeField;
        
        private string employeenumberField;
        
        private PickupexceptionscangrpSpecialhandlingcdgrp specialhandlingcdgrpField;
        
        private string paymentamountField;
        
        private string pickuproutenumberField;
        
        private string trackdateField;
        
        private string trackexceptioncodeField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string servicetypeField;
        
        private string ursacodeField;
        
        private string astralblprntdflgField;
        
        private string paymenttypeField;
        
        private string destcountrycodeField;
        
        private string trackgmtpostdateField;
        
        private string consolidationflagField;
        
        private string interlinecodeField;
        
        private string pickupstoptypeField;
        
        private string packagingtypeField;
        
        private string baseservicecdField;
        
        private PickupexceptionscangrpSpecialhandlingcodearray specialhandlingcodearrayField;
        
        [System.Xml.Serialization.XmlElementAttribute("commitment-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commitmentcode {
            get {
                return this.commitmentcodeField;
            }
            set {
                this.commitmentcodeField = value;
                this.RaisePropertyChanged("commitmentcode");
            }
        }
        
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
        public PickupexceptionscangrpSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("payment-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamount {
            get {
                return this.paymentamountField;
            }
            set {
                this.paymentamountField = value;
                this.RaisePropertyChanged("paymentamount");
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
        
        [System.Xml.Serialization.XmlElementAttribute("pickup-stop-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickupstoptype {
            get {
                return this.pickupstoptypeField;
            }
            set {
                this.pickupstoptypeField = value;
                this.RaisePropertyChanged("pickupstoptype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagingtype {
            get {
                return this.packagingtypeField;
            }
            set {
                this.packagingtypeField = value;
                this.RaisePropertyChanged("packagingtype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baseservicecd {
            get {
                return this.baseservicecdField;
            }
            set {
                this.baseservicecdField = value;
                this.RaisePropertyChanged("baseservicecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PickupexceptionscangrpSpecialhandlingcodearray specialhandlingcodearray {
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
namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class PickupexceptionscangrpSpecialhandlingcdgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class PickupexceptionscangrpSpecialhandlingcodearray : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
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
}
